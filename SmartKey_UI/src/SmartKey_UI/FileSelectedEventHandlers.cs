/*
 * Delegate types for file-selected notifications, each with the sender and its own argument type.
 */
#region Using directives

using System.Windows.Forms;

#endregion

namespace SmartKey_UI
{
	public delegate void FileSelectedEventHandler(object sender, FileSelectedEventArgs e);
	public delegate void FwFileSelectedEventHandler(object sender, FwFileSelectedEventArgs e);
}
