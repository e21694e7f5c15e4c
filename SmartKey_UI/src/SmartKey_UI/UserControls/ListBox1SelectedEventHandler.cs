/*
 * Delegate type for handlers receiving ListBox1SelectedEventArgs with the sender.
 */
#region Using directives

using System.Windows.Forms;

#endregion

namespace SmartKey_UI.UserControls
{
	public delegate void ListBox1SelectedEventHandler(object sender, ListBox1SelectedEventArgs e);
}
