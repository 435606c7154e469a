/*
 * xUnit tests that drive the PM_CopyData window against a private copy of PM.xml and check its
 * grid, its labels and the file it writes. A Windows Forms timer closes and counts every window
 * titled with the shared message caption. Because of this, message boxes raised while loading or
 * clicking neither block a test nor go unnoticed.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.PM;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Tests
{
	public class PM_CopyDataTests : IDisposable
	{
		private int messages;
		/// <summary>
		/// A Windows Forms timer ticks through the message loop, so it still fires while a modal
		/// message box is pumping messages.
		/// </summary>
		private Timer closer = new Timer();

		// Opens the window on the data file given; a timer closes and counts the messages it shows.
		private PM_CopyData Open(string dataFile)
		{
			// DataFile is static, so it must be set before the window is built, and it stays set
			// for later tests.
			ZENLEREXWebService.DataFile = dataFile;
			closer.Interval = 50;
			closer.Tick += delegate
			{
				// A snapshot is taken because closing a form inside the loop would change the
				// collection being enumerated.
				foreach (Form form in new ArrayList(Application.OpenForms))
				{
					if (form.Text == StaticVariable.MessageBoxTitle)
					{
						form.Close();
						messages++;
					}
				}
			};
			closer.Start();
			PM_CopyData window = new PM_CopyData();
			window.Show();
			return window;
		}

		public void Dispose()
		{
			closer.Stop();
		}

		private static string FreshData()
		{
			string file = Path.GetTempFileName();
			// GetTempFileName already creates an empty file, so the copy must overwrite it; each
			// test then edits its own copy.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PM.xml"), file, true);
			return file;
		}

		private static void Click(PM_CopyData window, string button)
		{
			((Button)window.FindControl(button)).PerformClick();
		}

		[Fact]
		public void OpeningListsTheCategoriesAndThePeriod()
		{
			PM_CopyData window = Open(FreshData());
			GridInput grid = (GridInput)window.FindControl("Grid");
			Assert.Equal(0, messages);
			Assert.Equal(3, grid.Rows.Count);
			Assert.Equal("03", grid[3, "SortCode"]);
			Assert.Equal(false, grid[1, "Select"]);
			Assert.Equal("会计期间:2026年12月", window.FindControl("YearPeriod").Text);
		}

		[Fact]
		public void AllSelectTicksEveryRowAndAllClearUnticksThem()
		{
			PM_CopyData window = Open(FreshData());
			GridInput grid = (GridInput)window.FindControl("Grid");
			Click(window, "AllSelectButton");
			for (int row = 1; row <= 3; row++)
			{
				Assert.Equal(true, grid[row, "Select"]);
			}
			Click(window, "AllClearButton");
			for (int row = 1; row <= 3; row++)
			{
				Assert.Equal(false, grid[row, "Select"]);
			}
		}

		[Fact]
		public void OpeningWithoutTheDataFileShowsTheServersMessage()
		{
			PM_CopyData window = Open(Path.Combine(Path.GetTempPath(), "missing-PM.xml"));
			Assert.Equal(1, messages);
			Assert.Equal(0, ((GridInput)window.FindControl("Grid")).Rows.Count);
		}

		private static int CountRows(string dataFile, string sortCode, string period)
		{
			DataSet pm = new DataSet();
			pm.ReadXml(dataFile);
			int count = 0;
			foreach (DataRow row in pm.Tables["Data"].Rows)
			{
				if (row["SortCode"].ToString() == sortCode && row["Kjyear"].ToString() == "2026" && row["Period"].ToString() == period)
				{
					count++;
				}
			}
			return count;
		}

		[Fact]
		public void CopyCopiesTheTickedCategoriesIntoTheCurrentPeriod()
		{
			string dataFile = FreshData();
			PM_CopyData window = Open(dataFile);
			GridInput grid = (GridInput)window.FindControl("Grid");
			// The indexer converts 1 to true for the bool Select column.
			grid[1, "Select"] = 1;
			grid[2, "Select"] = 1;
			Click(window, "OkButton");
			// The source period 11 holds 2 rows of category 01, and after two copies period 12
			// holds exactly 2, so a repeated copy replaces rather than adds.
			Click(window, "OkButton");
			Assert.Equal(2, messages);
			Assert.Equal(2, CountRows(dataFile, "01", "12"));
			Assert.Equal(1, CountRows(dataFile, "02", "12"));
			Assert.Equal(0, CountRows(dataFile, "03", "12"));
			Assert.Equal(2, CountRows(dataFile, "01", "11"));
		}

		[Fact]
		public void CopyWithNothingTickedSendsNothing()
		{
			string dataFile = FreshData();
			string before = File.ReadAllText(dataFile);
			PM_CopyData window = Open(dataFile);
			Click(window, "OkButton");
			Assert.Equal(1, messages);
			// Nothing may be written, so the file text must match exactly.
			Assert.Equal(before, File.ReadAllText(dataFile));
		}

		[Fact]
		public void GetStringValueFindsOnlyWholeItems()
		{
			Assert.Equal("B", CommonFunction.GetStringValue("B", "A,B", ','));
			Assert.Equal(string.Empty, CommonFunction.GetStringValue("C", "A,B", ','));
			// Matching is by whole item, so A is not found inside AB.
			Assert.Equal(string.Empty, CommonFunction.GetStringValue("A", "AB,C", ','));
		}
	}
}
