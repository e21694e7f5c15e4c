/*
 * Event data carrying a file name that is set once in the constructor and exposed read-only.
 */
using System;

namespace SmartKey_UI
{
    using System.ComponentModel.Design;

    public class FileSelectedEventArgs : EventArgs
    {
        private string fileName;

        public FileSelectedEventArgs(string fileName)
        {
            this.fileName = fileName;
        }

        public string FileName { get { return fileName; } }
    }
}
