using System.Collections.Generic;

namespace SmartKey_UI.Export.Model
{
    /// <summary>
    /// Builds the instruction file for a transfer mode: Upload gives an UploadAutoRunText with
    /// every section that was set, Download a DownloadAutoRunText with its function only.
    /// </summary>
    public class AutoRunTextBuilder
    {
        /// <summary>
        /// Files of one section are written on one line, separated by this text.
        /// </summary>
        private static readonly string FileSeparator = ",";

        private TransferMode mode;
        private UploadAutoRunText upload = new UploadAutoRunText();

        public AutoRunTextBuilder(TransferMode mode)
        {
            this.mode = mode;
        }

        public AutoRunTextBuilder SetFunction(Function function)
        {
            this.upload.Function = function.ToString();
            return this;
        }

        public AutoRunTextBuilder SetFolder(string folder)
        {
            this.upload.Folder = folder;
            return this;
        }

        public AutoRunTextBuilder SetDescription(string description)
        {
            this.upload.Description = description;
            return this;
        }

        public AutoRunTextBuilder SetBios(string bios)
        {
            this.upload.Bios = bios;
            return this;
        }

        public AutoRunTextBuilder SetIup(List<string> files)
        {
            this.upload.Iup = Join(files);
            return this;
        }

        public AutoRunTextBuilder SetBin(List<string> files)
        {
            this.upload.Bin = Join(files);
            return this;
        }

        public AutoRunTextBuilder SetDev(List<string> files)
        {
            this.upload.Dev = Join(files);
            return this;
        }

        public AutoRunTextBuilder SetGrp(string grp)
        {
            this.upload.Grp = grp;
            return this;
        }

        public AutoRunTextBuilder SetPvt(List<string> files)
        {
            this.upload.Pvt = Join(files);
            return this;
        }

        public AutoRunTextBuilder SetLct(List<string> files)
        {
            this.upload.Lct = Join(files);
            return this;
        }

        /// <summary>
        /// GetOemInfoFiles can hold empty names (an .ooi file without override values); they are
        /// left out.
        /// </summary>
        public AutoRunTextBuilder SetOemInfo(List<string> files)
        {
            this.upload.OemInfo = Join(files.FindAll(delegate(string f) { return !string.IsNullOrEmpty(f); }));
            return this;
        }

        public AutoRunText Build()
        {
            if (this.mode == TransferMode.Download)
            {
                return new DownloadAutoRunText() { Function = this.upload.Function };
            }

            return this.upload;
        }

        private static string Join(List<string> files)
        {
            return string.Join(FileSeparator, files.ToArray());
        }
    }
}
