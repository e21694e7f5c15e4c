/*
 * Carries a selected file name to event handlers; the name is fixed in the constructor and exposed
 * read-only.
 */
using System;
namespace SmartKey_UI
{
    public class FwFileSelectedEventArgs : EventArgs
    {
        #region data
        private string fileName;
        #endregion

        public FwFileSelectedEventArgs(string fileName)
        {
            this.fileName = fileName;
        }

        public string FileName
        {
            get { return fileName; }
        }
    }
}
