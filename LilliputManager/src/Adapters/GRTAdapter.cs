/*
 * Handles GRT archives by unpacking them into a working folder under destinationPath, finding the
 * .grp file at its top level and acting on that file. Convert runs the native single-file
 * conversion on the .grp into a subfolder. It then copies the result over the extracted .grp and
 * repacks the top-level files into an archive of the same name in destinationPath. Validate only
 * checks that a .grp is present, and VerifyFile hands the extracted .grp to the base verification
 * as the GRT type. Validate and VerifyFile delete the working folder in finally blocks.
 */
using System;
using System.IO;
using LilliputManager.Adapters.Base;
using LilliputManager.Diagnostic;
using OneTool.CommonLibraries.ZipLibraryWrapper;

namespace LilliputManager.Adapters
{
    public class GRTAdapter : BaseAdapter
    {
        public const string GRTExtension = ".GRT";

        /// <summary>
        /// Fixed name under destinationPath, so every unpack by this adapter reuses and replaces
        /// the same folder.
        /// </summary>
        public const string GRTTemporaryFolderName = "GRT_Unzipped";

        /// <summary>
        /// Subfolder of the working folder that receives the native conversion output, kept apart
        /// from the extracted .grp it is converted from.
        /// </summary>
        public const string GRPConvertTemporaryFolderName = "GRP_Converted";

        /// <summary>
        /// Converts the .grp inside the archive and writes a new archive with the same file name
        /// into the destination folder; returns the native result, or GrpMissing when no .grp is
        /// found.
        /// </summary>
        public override int Convert(string sourcePath, DiagnosticsBag diagnosticsBag)
        {
            string temporaryFolder = String.Empty;
            // temporaryFolder is assigned before unzipping starts, so it names the working folder
            // whether or not a .grp path comes back.
            var grpFilePath = this.UnzipFileAndGetGRPPath(sourcePath, diagnosticsBag, out temporaryFolder);
            if (String.IsNullOrEmpty(grpFilePath))
            {
                diagnosticsBag.AddError(DiagnosticCode.GrpMissing);
                return (int)DiagnosticCode.GrpMissing;
            }

            //Take the file inside the grp folder to Lilliput Loader it
            string convertedGrpFileFolder = Path.Combine(temporaryFolder, GRPConvertTemporaryFolderName);
            Directory.CreateDirectory(convertedGrpFileFolder);

            // The output goes to its own subfolder so that the extracted input .grp is not among
            // the files searched for below.
            int toolResult = this.CallLilliputSingleFile(grpFilePath, convertedGrpFileFolder);
            this.AssociateLilliputResultToDiagnosticItem(toolResult, diagnosticsBag);

            // A negative native result skips repacking and is returned as is; zero or a positive
            // value counts as success.
            if (toolResult >= 0)
            {
                string[] files = Directory.GetFiles(convertedGrpFileFolder, "*.grp");
                // Exactly one converted .grp is expected; none or several reach the throw below.
                if (files.Length == 1)
                {
                    // Copy new file over original one
                    File.Copy(files[0], grpFilePath, true);

                    // Clear created folders
                    this.ClearTemporaryFolder(convertedGrpFileFolder);

                    // Zip into the GRT file of the destination folder
                    this.ZipFileProcess(temporaryFolder, Path.Combine(this.destinationPath, Path.GetFileName(sourcePath)), diagnosticsBag);

                    // Clean up
                    if (!String.IsNullOrEmpty(temporaryFolder) && Directory.Exists(temporaryFolder))
                    {
                        // ZipFileProcess already deletes the working folder after a successful
                        // zip, so this check only acts when zipping failed and the folder is still
                        // there.
                        Directory.Delete(temporaryFolder, true);
                    }
                }
                else
                {
                    throw new InvalidProgramException("Impossible to have more than 1 grp file inside the converted folder.");
                }
            }

            return toolResult;
        }


        /// <summary>
        /// Only checks that the archive holds a .grp; the native library is not called and
        /// SuccessfulValidation is the success value.
        /// </summary>
        public override int Validate(string filePath, DiagnosticsBag diagnosticsBag)
        {
            string temporaryFolder = String.Empty;

            try
            {
                var grpFilePath = this.UnzipFileAndGetGRPPath(filePath, diagnosticsBag, out temporaryFolder);
                {
                    if (String.IsNullOrEmpty(grpFilePath))
                    {
                        diagnosticsBag.AddError(DiagnosticCode.GrpMissing);
                        return (int)DiagnosticCode.GrpMissing;
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including the early GrpMissing return and any exception
                // from unzipping.
                if (!String.IsNullOrEmpty(temporaryFolder) && Directory.Exists(temporaryFolder))
                {
                    Directory.Delete(temporaryFolder, true);
                }
            }

            // Reached only when a .grp was found; the file's content is not inspected.
            return (int)DiagnosticCode.SuccessfulValidation;
        }


        /// <summary>
        /// The fileType argument is ignored: the extracted .grp is always verified as
        /// FileType.GRTType.
        /// </summary>
        public override int VerifyFile(DiagnosticsBag diagnosticsBag, ushort pcoType, byte core, string filePath, FileType fileType = FileType.Generic)
        {
            string temporaryFolder = String.Empty;
            try
            {
                var grpFilePath = this.UnzipFileAndGetGRPPath(filePath, diagnosticsBag, out temporaryFolder);
                {
                    if (String.IsNullOrEmpty(grpFilePath))
                    {
                        diagnosticsBag.AddError(DiagnosticCode.GrpMissing);
                        return (int)DiagnosticCode.GrpMissing;
                    }
                }

                // The base call finishes before the finally block deletes the working folder, so
                // the .grp still exists while it is verified.
                return base.VerifyFile(diagnosticsBag, pcoType, core, grpFilePath, FileType.GRTType);
            }
            finally
            {
                if (!String.IsNullOrEmpty(temporaryFolder) && Directory.Exists(temporaryFolder))
                {
                    Directory.Delete(temporaryFolder, true);
                }
            }
        }

        /// <summary>
        /// Returns the first top-level file of the unpacked archive whose extension is .grp in any
        /// case, or null when unzipping failed or there is no such file; subfolders are not
        /// searched.
        /// </summary>
        private string UnzipFileAndGetGRPPath(string filePath, DiagnosticsBag diagnosticsBag, out string temporaryFolder)
        {
            bool resOperation = this.UnzipProcess(filePath, diagnosticsBag, out temporaryFolder);
            if (resOperation)
            {
                var files = Directory.GetFiles(temporaryFolder);
                foreach (var file in files)
                {
                    var ext = Path.GetExtension(file).ToUpperInvariant();
                    if (ext.Equals(".grp", StringComparison.OrdinalIgnoreCase))
                    {
                        return file;
                    }
                }
            }

            return null;
        }

        private bool UnzipProcess(string filePath, DiagnosticsBag diagnosticsBag, out string temporaryFolder)
        {
            temporaryFolder = this.GenerateTemporaryFolder();
            return this.UnzipFile(filePath, temporaryFolder, diagnosticsBag);
        }

        /// <summary>
        /// Deletes the source folder only after a successful zip and only when clearSourceFolder is
        /// true; on failure the folder is left in place and false is returned, with ZipFileError
        /// already in the bag.
        /// </summary>
        private bool ZipFileProcess(string sourceFolderPath, string fullFilePath, DiagnosticsBag diagnosticsBag, bool clearSourceFolder = true)
        {
            bool zipResult = this.ZipFile(sourceFolderPath, fullFilePath, diagnosticsBag);
            if (!zipResult)
            {
                return false;
            }

            if (clearSourceFolder)
            {
                this.ClearTemporaryFolder(sourceFolderPath);
            }

            return true;
        }

        private string GenerateTemporaryFolder()
        {
            // When the folder already exists, leftovers from an earlier call with the same
            // destination are removed.
            string temporaryFolder = Path.Combine(this.destinationPath, GRTTemporaryFolderName);
            if (Directory.Exists(temporaryFolder))
            {
                this.ClearTemporaryFolder(temporaryFolder);
            }
            else
            {
                Directory.CreateDirectory(temporaryFolder);
            }

            return temporaryFolder;
        }

        /// <summary>
        /// Returns true in both branches; a missing folder is not an error, and exceptions from
        /// Directory.Delete propagate to the caller.
        /// </summary>
        public bool ClearTemporaryFolder(string temporaryFolder)
        {
            if (!Directory.Exists(temporaryFolder))
            {
                return true;
            }

            Directory.Delete(temporaryFolder, true);
            return true;
        }

        private bool UnzipFile(string filePath, string temporaryFolder, DiagnosticsBag diagnosticsBag)
        {
            try
            {
                // Unzip the grt file in a temporary folder
                var zipLib = new ZipLibraryWrapper();
                zipLib.UnZip(filePath, temporaryFolder);
            }
            catch (Exception)
            {
                // Any exception from the zip library becomes an UnzipFileError entry and false,
                // instead of propagating.
                diagnosticsBag.AddError(DiagnosticCode.UnzipFileError);
                return false;
            }

            return true;
        }

        private bool ZipFile(string sourceFolderPath, string fullFilePath, DiagnosticsBag diagnosticsBag)
        {
            try
            {
                var zipLib = new OneTool.CommonLibraries.ZipLibraryWrapper.ZipLibraryWrapper();
                // Only top-level files are archived, so subfolders such as the conversion output
                // folder never end up in the archive.
                string[] fileNameList = Directory.GetFiles(sourceFolderPath, "*.*", SearchOption.TopDirectoryOnly);

                for (int i = 0; i < fileNameList.Length; i++)
                {
                    // Names are made relative to sourceFolderPath, which is passed to Zip
                    // alongside them.
                    fileNameList[i] = Path.GetFileName(fileNameList[i]);
                }

                zipLib.Zip(fullFilePath, sourceFolderPath, fileNameList);
            }
            catch (Exception)
            {
                // Any failure while listing or zipping becomes a ZipFileError entry and false.
                diagnosticsBag.AddError(DiagnosticCode.ZipFileError);
                return false;
            }

            return true;
        }
    }
}
