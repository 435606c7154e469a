/*
 * Button subclass that adds no members, so it behaves like Button.
 */
using System.Windows.Forms;

namespace ZENLEREX.Win.UserControl
{
	public class XPButton : Button
	{
	}
}
