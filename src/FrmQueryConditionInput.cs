/*
 * Builds its input controls at load time from the Styles XML file named by
 * InputControlsStylesCode, and lets callers fetch them by name. Controls are added before
 * base.OnLoad raises Load, so Load handlers can already find them.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
	public class FrmQueryConditionInput : Form
	{
		protected XPButton OkButton;
		protected XPButton DefaultButton;
		/// <summary>
		/// 输入控件样式：Styles 下同名 xml 所列的控件在窗体加载时创建。
		/// </summary>
		public string InputControlsStylesCode;
		public bool StateExplain;

		public FrmQueryConditionInput()
		{
			this.OkButton = new XPButton();
			this.DefaultButton = new XPButton();
			this.OkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.DefaultButton);
		}

		protected override void OnLoad(EventArgs e)
		{
			// A 400x300 client area puts OK at (312, 269), and the anchor keeps that gap when the
			// form is resized.
			this.OkButton.Location = new Point(this.ClientSize.Width - 88, this.ClientSize.Height - 31);
			DataSet style = new DataSet();
			style.ReadXml(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Styles"), InputControlsStylesCode + ".xml"));
			foreach (DataRow row in style.Tables["Control"].Rows)
			{
				// The type is looked up in Windows Forms first, then among these user controls; a
				// name found in neither leaves type null and CreateInstance throws.
				Type type = typeof(Form).Assembly.GetType("System.Windows.Forms." + row["Type"]);
				if (type == null)
				{
					type = typeof(XPButton).Assembly.GetType("ZENLEREX.Win.UserControl." + row["Type"]);
				}
				Control control = (Control)Activator.CreateInstance(type);
				control.Name = row["Name"].ToString();
				control.Bounds = new Rectangle(int.Parse(row["X"].ToString()), int.Parse(row["Y"].ToString()), int.Parse(row["Width"].ToString()), int.Parse(row["Height"].ToString()));
				this.Controls.Add(control);
			}
			base.OnLoad(e);
		}

		public Control FindControl(string name)
		{
			// Searches nested containers too, and returns the first match or null when there is
			// none.
			Control[] found = this.Controls.Find(name, true);
			return found.Length == 0 ? null : found[0];
		}
	}
}
