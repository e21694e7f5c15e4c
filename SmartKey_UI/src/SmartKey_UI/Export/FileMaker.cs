using System.IO;

namespace SmartKey_UI.Export
{
    /// <summary>
    /// Copies the converter's output folder into a fresh target folder.
    /// </summary>
    internal class FileMaker
    {
        private string source;
        private string target;

        public FileMaker(string source, string target)
        {
            this.source = source;
            this.target = target;
        }

        /// <summary>
        /// The target is emptied first, so only this run's files are in it. With removeSource the
        /// converter's output folder is deleted once copied; otherwise it is left as it is.
        /// </summary>
        public void Build(bool removeSource)
        {
            ExportUtil.CreateDirectory(this.target);
            ExportUtil.CopyFiles(Directory.GetFiles(this.source), this.target);

            if (removeSource)
            {
                ExportUtil.DeleteDirecotry(this.source);
            }
        }
    }
}
