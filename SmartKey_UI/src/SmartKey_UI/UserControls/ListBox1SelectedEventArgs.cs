/*
 * Carries a file name to event handlers; the name is set once in the constructor and is read-only
 * afterwards.
 */
using System;

namespace SmartKey_UI.UserControls
{
    public class ListBox1SelectedEventArgs : EventArgs
    {
        private string fileName;

        public ListBox1SelectedEventArgs(string fileName)
        {
            this.fileName = fileName;
        }

        public string FileName
        {
            get
            {
                return this.fileName;
            }
        }
    }
}
