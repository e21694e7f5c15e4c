/*
 * Carries a file name to event handlers, which may set Cancel or change ShowWarning; Cancel starts
 * false and ShowWarning starts with the caller's value.
 */
using System;

namespace SmartKey_UI.UserControls
{
    public class AddingFileEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
        public bool ShowWarning { get; set; }
        public string FileName { get; private set; }

        public AddingFileEventArgs(string fileName, bool showWarning)
        {
            FileName = fileName;
            Cancel = false;
            ShowWarning = showWarning;
        }
    }
}
