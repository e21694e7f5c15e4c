/*
 * Handles .DEV files, which are converted together with a companion .VV2 file found among the
 * batch's source paths. Validation passes at once when the core is little-endian and CheckFile
 * accepts the file as DEV type. Otherwise it looks for a .VV2 in the batch. When none exists, it
 * asks the user whether to reset, and stores the answer in the static Action so that later .DEV
 * files reuse it. Convert passes the .VV2 path, which may be null, to CallLilliputSingleFile.
 */
using System.IO;
using System.Text;
using LilliputManager.Adapters.Base;
using LilliputManager.Diagnostic;
using LilliputManager.Translate;

namespace LilliputManager.Adapters
{
    public class DEVAdapter : BaseAdapter
    {
        public const string DEVExtension = ".DEV";
        public const string VV2Extension = ".VV2";

        /// <summary>
        /// Shared by every DEVAdapter instance; Unknown means the user has not been asked yet.
        /// LilliputAdapter.ValidateForEachFiles sets it back to Unknown at the start of each
        /// validation batch.
        /// </summary>
        public static DevHandleAction Action = DevHandleAction.Unknown;

        public override int Validate(string filePath, DiagnosticsBag diagnosticsBag)
        {
            if (coreType == (byte)CoreType.LittleEndian)
            {
                var errorCode = CheckFile(filePath, FileType.DEVType, pcoType, coreType);
                if (errorCode == 0)
                {
                    return (int)DiagnosticCode.SuccessfulValidation;
                }
            }

            var vv2Path = GetVV2Path(sourcePaths, diagnosticsBag);

            if (string.IsNullOrEmpty(vv2Path))
            {
                if (Action == DevHandleAction.Unknown)
                {
                    var result = DialogService.Show(TranslateManager.GetString("DevResetToDefaultText"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        Action = DevHandleAction.Reset;
                    }
                    else
                    {
                        Action = DevHandleAction.Mssing;
                    }
                }

                if (Action == DevHandleAction.Mssing)
                {
                    diagnosticsBag.AddError(DiagnosticCode.VV2Missing);
                    return (int)DiagnosticCode.VV2Missing;
                }

                // When the user chose reset, the missing .VV2 is recorded only as a message. The
                // returned code is one that ConvertSuccess in LilliputAdapter counts as success.
                diagnosticsBag.AddMessage(DiagnosticCode.DevResetTo0VV2Missing);
                return (int)DiagnosticCode.DevResetTo0VV2Missing;
            }

            return (int)DiagnosticCode.SuccessfulValidation;
        }

        /// <summary>
        /// For DEV, use VV2
        /// </summary>
        public override int Convert(string sourcePath, DiagnosticsBag diagnosticsBag)
        {
            var vv2Path = GetVV2Path(sourcePaths, diagnosticsBag);
            var resCall = CallLilliputSingleFile(sourcePath, destinationPath, vv2Path);
            AssociateLilliputResultToDiagnosticItem(resCall, diagnosticsBag);
            return resCall;
        }

        public override int VerifyFile(DiagnosticsBag diagnosticsBag, ushort pcoType, byte core, string filePath, FileType fileType = FileType.Generic)
        {
            return base.VerifyFile(diagnosticsBag, pcoType, core, filePath, FileType.DEVType);
        }

        string GetVV2Path(string[] sourcePaths, DiagnosticsBag diagnosticsBag)
        {
            foreach (var path in sourcePaths)
            {
                var extension = Path.GetExtension(path).ToUpperInvariant();
                if (extension == VV2Extension)
                {
                    return path;
                }
            }
            return null;
        }
    }
}
