using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LilliputManager.Diagnostic;
using LilliputManager.Translate;
using NotificationForm;

namespace LilliputManager.Adapters.Base
{
    /// <summary>
    /// Shared base for file adapters: runs the external converter and maps its exit codes onto
    /// diagnostic messages, warnings and errors.
    /// </summary>
    public abstract class BaseAdapter
    {
        public const string LILLIPUTEXE_PATH = "Converter\\lilliput.exe";

        protected string[] sourcePaths;
        protected string destinationPath;
        protected ushort pcoType;
        protected byte coreType;

        public virtual void Initialize(string[] sourcePaths, string destinationPath, ushort pcoType, byte coreType)
        {
            this.sourcePaths = sourcePaths;
            this.destinationPath = destinationPath;
            this.pcoType = pcoType;
            this.coreType = coreType;
        }

        /// <summary>
        /// validate file
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="diagnosticsBag"></param>
        /// <returns>diagnostic code of the validation result</returns>
        public virtual int Validate(string filePath, DiagnosticsBag diagnosticsBag)
        {
            // Adapters that do not override the validation accept every file.
            return (int)DiagnosticCode.SuccessfulValidation;
        }

        /// <summary>
        /// Verify file
        /// </summary>
        /// <param name="diagnosticsBag">diagnosticBag containing itemCode</param>
        /// <param name="pcoType">type of pco</param>
        /// <param name="coreType">core value</param>
        /// <param name="filePath">file to verify</param>
        /// <param name="fileType">type of file to verify</param>
        /// <returns>diagnostic code of the verification result</returns>
        public virtual int VerifyFile(DiagnosticsBag diagnosticsBag, ushort pcoType, byte coreType, string filePath, FileType fileType = FileType.Generic)
        {
            var result = CheckFile(filePath, fileType, pcoType, coreType);
            // Any nonzero checker result counts as a failed verification.
            var verifyResult = result == 0 ? (int)DiagnosticCode.SuccessfulVerify : (int)DiagnosticCode.ErrCrcCompare;
            AssociateLilliputResultToDiagnosticItem(verifyResult, diagnosticsBag);
            return verifyResult;
        }

        public virtual ushort CheckFile(string filePath, FileType fileType, ushort pcoType, byte coreType)
        {
            return SmartkeyDllWrapper.Verifyfile(filePath, (ushort)fileType, pcoType, coreType);
        }

        /// <summary>
        /// Convert file
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="diagnosticsBag"></param>
        public virtual int Convert(string sourcePath, DiagnosticsBag diagnosticsBag)
        {
            var result = CallLilliputSingleFile(sourcePath, destinationPath);
            AssociateLilliputResultToDiagnosticItem(result, diagnosticsBag);
            return result;
        }

        /// <summary>
        /// Exit code ranges: 1 to 99 are messages, 100 and above are warnings, and negative values
        /// are errors. A result of 0 matches none of these and adds nothing to the bag.
        /// </summary>
        public static readonly int START_ERROR_RANGE = 0;
        public static readonly int END_ERROR_RANGE = Int32.MinValue;

        public static readonly int START_MESSAGE_RANGE = 0;
        public static readonly int END_MESSAGE_RANGE = 100;

        public static readonly int START_WARNING_RANGE = 100;
        public static readonly int END_WARNING_RANGE = Int32.MaxValue;

        public virtual Notification GetNotificationItem(string token, string action, int errorCode)
        {
            var name = LilliputUtil.GetShortName(token);
            var message = string.Format(TranslateManager.GetString("ResultMessageText"), action, name);
            // The three success codes produce info items without an error code; a file already little
            // endian, a copied unknown file and a .dev reset give info items with their code; every code
            // not listed here becomes an error.
            if (errorCode == (int)DiagnosticCode.SuccessfulConversion ||
                errorCode == (int)DiagnosticCode.SuccessfulValidation ||
                errorCode == (int)DiagnosticCode.SuccessfulVerify)
            {
                var discription = GetDescription(errorCode, string.Empty, true);
                return Notification.CreateInfoItemWithToken(token, message, description: discription);
            }
            else if (errorCode == (int)DiagnosticCode.GenericWarning ||
                errorCode == (int)DiagnosticCode.WarningPossiblePcoCorruption)
            {
                var discription = GetDescription(errorCode, TranslateManager.GetString("WarningText"));
                return Notification.CreateWarnItemWithToken(token, message, errorCode, discription);
            }
            else if (errorCode == (int)DiagnosticCode.FileAlreadyLittleEndian ||
                errorCode == (int)DiagnosticCode.FileExtensionUnknownButCopied ||
                errorCode == (int)DiagnosticCode.DevResetTo0VV2Missing)
            {
                var discription = GetDescription(errorCode, TranslateManager.GetString("InfoText"));
                return Notification.CreateInfoItemWithToken(token, message, errorCode, discription);
            }
            else
            {
                var discription = GetDescription(errorCode, TranslateManager.GetString("ErrorText"));
                return Notification.CreateErrorItemWithToken(token, message, errorCode, discription);
            }
        }

        /// <summary>
        /// add new item to diagnosticBag
        /// </summary>
        /// <param name="result"></param>
        /// <param name="diagnosticsBag"></param>
        /// <returns>true if lilliput result is associated successfully, otherwise false</returns>
        protected bool AssociateLilliputResultToDiagnosticItem(int result, DiagnosticsBag diagnosticsBag)
        {
            try
            {
                if (result > START_MESSAGE_RANGE && result < END_MESSAGE_RANGE)
                    diagnosticsBag.AddMessage((DiagnosticCode)result);
                else if (result >= START_WARNING_RANGE && result <= END_WARNING_RANGE)
                    diagnosticsBag.AddWarning((DiagnosticCode)result);
                else if (result >= END_ERROR_RANGE && result < START_ERROR_RANGE)
                    diagnosticsBag.AddError((DiagnosticCode)result);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        protected int SafeCopyFile (string sourcePath, string destinationPath, DiagnosticsBag diagnosticsBag)
        {
            try
            {
                var destination = Path.Combine(destinationPath, Path.GetFileName(sourcePath));
                File.Copy(sourcePath, destination, true);
                diagnosticsBag.AddMessage(DiagnosticCode.FileExtensionUnknownButCopied);
                return (int)DiagnosticCode.FileExtensionUnknownButCopied;
            }
            catch (Exception)
            {
                diagnosticsBag.AddError(DiagnosticCode.ErrorDuringFileCopy);
                return (int)DiagnosticCode.ErrorDuringFileCopy;
            }
        }

        /// <summary>
        /// Call lilliputExe to convert or verify a single file
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="destinationPath"></param>
        /// <param name="vv2Path"></param>
        protected int CallLilliputSingleFile(string sourcePath, string destinationPath, string vv2Path = null)
        {
            // A missing source returns a code without starting the process.
            if (!File.Exists(sourcePath))
                return (int)DiagnosticCode.CanNotFoundSourceFile;

            string sourceExt = Path.GetExtension(sourcePath);

            // The converter type comes from the source extension without the dot, for example
            // "file.iup" gives "iup".
            return CallLilliuputInternal(sourceExt.Replace(".", ""),
                                         sourcePath,
                                         destinationPath,
                                         vv2Path);
        }

        /// <summary>
        /// Call lilliputExe from converter folder
        /// </summary>
        /// <param name="type">type of conversion (iup, ram, rom)</param>
        /// <param name="sourcePath">file path to convert</param>
        /// <returns>int value associated to the conversion (i.e. success, failed, etc..)</returns>
        private int CallLilliuputInternal(string type, string sourcePath, string destinationPath, string vv2Path = null)
        {
            try
            {
                //lilliput adapter run lilliput as external exe, input parameters converter folder, type of generation and path to source folder
                string path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), LILLIPUTEXE_PATH);
                if (!File.Exists(path))
                {
                    return (int)DiagnosticCode.LilliputExecutableMissing;
                }

                var args = string.Empty;
                var name = Path.GetFileName(sourcePath);
                var destination = Path.Combine(destinationPath, name);

                // The -v argument is passed only for dev files when a vv2 path is given.
                if (type.ToLowerInvariant() == "dev" && !string.IsNullOrEmpty(vv2Path))
                {
                    args = string.Format("-t:\"{0}\" -s:\"{1}\" -d:\"{2}\" -l:1 -v:\"{3}\"",
                        type.ToLowerInvariant(),
                        sourcePath,
                        destination,
                        vv2Path);
                }
                else
                {
                    args = string.Format("-t:\"{0}\" -s:\"{1}\" -d:\"{2}\" -l:1", type.ToLowerInvariant(), sourcePath, destination);
                }

                using (Process p = new Process())
                {
                    p.StartInfo.Arguments = args;
                    p.StartInfo.FileName = path;
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.UseShellExecute = false;
                    p.Start();

                    // The converter is polled every 50 ms up to LilliputUtil.Timeout; once time runs
                    // out it is killed and reported as UnexpectedError, the same code used when
                    // starting it throws.
                    var exited = Task.Wait(() => { return p.HasExited; }, 50, LilliputUtil.Timeout);
                    if (exited)
                    {
                        return p.ExitCode;
                    }
                    else
                    {
                        // convert time was expired so process id killed
                        p.Kill();
                        return (int)DiagnosticCode.UnexpectedError;
                    }
                }
            }
            catch (Exception)
            {
                return (int)DiagnosticCode.UnexpectedError;
            }
        }

        /// <summary>
        /// Success descriptions have no prefix and may be empty; other descriptions get the action
        /// prefix, or a generic unknown-code text.
        /// </summary>
        private string GetDescription(int errorCode, string action, bool isSucess = false)
        {
            var description = string.Empty;
            if (isSucess)
            {
                DiagnosticCodeTranslateMessageManager.TryGetMessage((DiagnosticCode)errorCode, out description);
                return description;
            }
            
            if (DiagnosticCodeTranslateMessageManager.TryGetMessage((DiagnosticCode)errorCode, out description))
                description = string.Format("{0}: {1}", action, description);
            else
                description = string.Format("{0}: {1}", TranslateManager.GetString("ErrorText"), TranslateManager.GetString("UnkownReturnCodeText"));
            return description;
        }
    }
}
