/*
 * Drives validation, conversion and verification of a batch of files and reports each run in a
 * shared progress dialog. A derived constructor must call Initialize, which prepares a temporary
 * folder for the calling context and one LilliputManager that writes into it. Each action puts the
 * dialog into its mode, posts trace messages, runs the manager and returns true when no errors
 * were recorded. CloseController comes last: it collects the dialog's notifications, then either
 * writes a text report when errors exist or copies the outputs to the destination folder and
 * removes the temporary folder.
 */
using LilliputManager.Adapters;
using LilliputManager.Diagnostic;
using NotificationForm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LilliputManager.Translate;
using System.Globalization;

namespace LilliputManager
{
    public abstract class LilliputControllerBase
    {
        #region PATHS

        public static readonly string AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        public static readonly string APPDATA_SERVICE_PATH = Path.Combine(AppData, @"PRIBERO\1tool_XY\Service");
        public static readonly string APPDATA_ONETOOL_PATH = Path.Combine(APPDATA_SERVICE_PATH, "OneTool");
        public static readonly string APPDATA_PCOMANAGER_PATH = Path.Combine(APPDATA_SERVICE_PATH, @"pCOManager");
        public static readonly string APPDATA_SMARTKEY_PATH = Path.Combine(APPDATA_SERVICE_PATH, "SmartKey");
        public static readonly string ONETOOL_REPORT_PATH = Path.Combine(AppData, @"PRIBERO\1tool_XY\OneTool_Report.txt");
        public static readonly string PCOMANAGER_REPORT_PATH = Path.Combine(AppData, @"PRIBERO\1tool_XY\pCOManager_Report.txt");
        public static readonly string SMARTKEY_REPORT_PATH = Path.Combine(AppData, @"PRIBERO\1tool_XY\SmartKey_Report.txt");

        #endregion
        
        /// <summary>
        /// These are the caller's real source files and final folder. The manager writes into the
        /// temporary folder, and files reach _destinationFolder only in CloseController.
        /// </summary>
        private readonly string[] _sourceFilePaths;
        private readonly string _destinationFolder;
        /// <summary>
        /// Holds the progress dialog's notifications once ReleaseProgressBarDialog has run.
        /// SaveReport writes the report from this list.
        /// </summary>
        private List<Notification> _messages;
        
        /// <summary>
        /// Maps a "pcoType_coreType" key to a display name for trace items. It is filled by
        /// InitializePcoNameMap, which derived classes can override.
        /// </summary>
        protected Dictionary<string, string> _pcoNameMap;
        protected ushort _pcoType;
        protected byte _coreType;

        /// <summary>
        /// Set the current language of the notification form
        /// </summary>
        public static string CultureInfo
        {
            // The value is write-only. The dialog's language is set first, and its resulting
            // culture is then copied to TranslateManager, so both use the same one.
            set 
            {
                ProgressBarDialog.SetLanguage(value);
                TranslateManager.CultureInfo = ProgressBarDialog.CultureInfo;
            }
        }

        public abstract CallingContext Context { get; }

        public List<LilliputManager> LilliputManagers
        {
            get { return _lilliputManagers; }
            private set { _lilliputManagers = value; }
        }

        public Form ParentForm { private get; set; }

        private List<LilliputManager> _lilliputManagers = new List<LilliputManager>();

        /// <summary>
        /// These labels are translated when the controller is constructed, so a language set later
        /// does not change them. FormatNotification uses them for report lines.
        /// </summary>
        private Dictionary<ActionMode, string> _actions = new Dictionary<ActionMode, string>()
                                                              {
                                                                  { ActionMode.Validate, TranslateManager.GetString("ValidateActionText") },
                                                                  { ActionMode.Convert, TranslateManager.GetString("ConvertActionText") },
                                                                  { ActionMode.Verify, TranslateManager.GetString("VerifyActionText") },
                                                                  { ActionMode.ConvertAndVerify, TranslateManager.GetString("ConvertAndVerifyActionText") }
                                                              };

        /// <summary>
        /// Lilliput controller constructor
        /// </summary>
        /// <param name="sourceFiles">filepath array to convert files from</param>
        /// <param name="destinationFolder">folder to convert files into</param>
        public LilliputControllerBase(string[] sourceFiles, string destinationFolder, ushort pcoType = LMConstants.KIT_pco_type_multi_blb, byte coreType = (byte)CoreType.Generic)
        {
            _sourceFilePaths = sourceFiles;
            _destinationFolder = destinationFolder;
            _pcoType = pcoType;
            _coreType = coreType;
            
            _messages = new List<Notification>();
        }

        /// <summary>
        /// Initialize lilliput controller by calling all relevant methods
        /// </summary>
        protected virtual void Initialize()
        {
            // The order matters. Any old temporary folder is removed before the manager is pointed
            // at it and the folder is recreated. Percent ranges need the manager to exist, and
            // trace items need the name map.
            var temporaryFolder = GetTemporaryFolderByContext();

            DeleteTemporaryFolder(temporaryFolder);
            AddManager(_sourceFilePaths, temporaryFolder);
            CreateTemporaryFolder(temporaryFolder);
            SetPercentInterval();
            InitializePcoNameMap();
        }

        /// <summary>
        /// Validate files
        /// </summary>
        public bool Validate()
        {
            try
            {
                // The first action creates and opens the progress dialog. Later actions only
                // switch its mode.
                SetActionMode(ActionMode.Validate);
                var traceItem = GetTraceItem(TranslateManager.GetString("StartingToValidateFilesText"), ActionMode.Validate);
                DialogService.ProgressBar.Message(traceItem);

                // Initialize adds a single manager, so count is normally 1 and the per-step
                // messages, numbered from 0, are skipped.
                int count = LilliputManagers.Count;
                for (int i = 0; i < LilliputManagers.Count; i++)
                {
                    if (count != 1)
                    {
                        traceItem = GetTraceItem(
                            string.Format(TranslateManager.GetString("ValidateFilesStepText"), i),
                            ActionMode.Validate);
                        DialogService.ProgressBar.Message(traceItem);
                    }
                    LilliputManagers[i].DoValidation(); //viene verificato se un singolo file è valido
                }
                return !ManagerDiagnosticsHasErrors();
            }
            catch
            {
                DialogService.ProgressBar.Close(true);
                return false;
            }
        }

        /// <summary>
        /// Convert files
        /// </summary>
        public bool Convert()
        {
            try
            {
                SetActionMode(ActionMode.Convert);
                var traceItem = GetTraceItem(TranslateManager.GetString("StartingToConvertFilesText"), ActionMode.Convert);
                DialogService.ProgressBar.Message(traceItem);

                int count = LilliputManagers.Count;
                for (int i = 0; i < LilliputManagers.Count; i++)
                {
                    if (count != 1)
                    {
                        traceItem = GetTraceItem(
                            string.Format(TranslateManager.GetString("ConvertFilesStepText"), i),
                            ActionMode.Convert);
                        DialogService.ProgressBar.Message(traceItem);
                    }
                    LilliputManagers[i].DoConversion();
                }
                return !ManagerDiagnosticsHasErrors();
            }
            catch
            {
                DialogService.ProgressBar.Close(true);
                return false;
            }
        }

        /// <summary>
        /// Verify files
        /// </summary>
        public bool Verify()
        {
            try
            {
                SetActionMode(ActionMode.Verify);
                var traceItem = GetTraceItem(
                    TranslateManager.GetString("StartingToVerifyFileText"),
                    ActionMode.Verify);
                DialogService.ProgressBar.Message(traceItem);

                int count = LilliputManagers.Count;
                for (int i = 0; i < LilliputManagers.Count; i++)
                {
                    if (count != 1)
                    {
                        traceItem = GetTraceItem(
                            string.Format(TranslateManager.GetString("VerifyFilesStepText"), i),
                            ActionMode.Verify);
                        DialogService.ProgressBar.Message(traceItem);
                    }
                    LilliputManagers[i].DoVerifyFiles();
                }
                return !ManagerDiagnosticsHasErrors();
            }
            catch
            {
                DialogService.ProgressBar.Close(true);
                return false;
            }
        }

        /// <summary>
        /// Convert and verify files
        /// </summary>
        public bool ConvertAndVerifyFiles()
        {
            try
            {
                SetActionMode(ActionMode.ConvertAndVerify);
                var traceItem = GetTraceItem(
                    TranslateManager.GetString("StartingToConvertAndVerifyText"),
                    ActionMode.ConvertAndVerify);
                DialogService.ProgressBar.Message(traceItem);

                int count = LilliputManagers.Count;
                for (int i = 0; i < LilliputManagers.Count; i++)
                {
                    if (count != 1)
                    {
                        traceItem = GetTraceItem(
                            string.Format(TranslateManager.GetString("ConvertAndVerifyFilesStepText"), i),
                            ActionMode.ConvertAndVerify);
                        DialogService.ProgressBar.Message(traceItem);
                    }
                LilliputManagers[i].DoConversionAndVerification();
                }
                return !ManagerDiagnosticsHasErrors();
            }
            catch
            {
                DialogService.ProgressBar.Close(true);
                return false;
            }
        }

        /// <summary>
        /// Close lilliput controller
        /// </summary>
        public virtual bool CloseController()
        {
            // dispose progressBarDialog
            ReleaseProgressBarDialog();

            // The dialog must be released before this point, because the report is built from the
            // notifications that the release copies into _messages. When errors exist, the
            // temporary folder is left in place and nothing is copied.
            if (ManagerDiagnosticsHasErrors())
            {
                // save report
                SaveReport(GetReportPathByContext());
                return true;
            }

            var temporaryFolder = GetTemporaryFolderByContext();

            // If copying fails, the temporary folder is kept and false is returned.
            if (!CopyFilesFromTemporaryFolderToDestinationFolder(temporaryFolder))
                return false;

            DeleteTemporaryFolder(temporaryFolder);

            return true;
        }

        protected void SetActionMode(ActionMode action)
        {
            // Creates the dialog only when none exists yet.
            if (DialogService.ProgressBar == null)
                CreateProgressBarDialog();
            DialogService.ProgressBar.SetActionMode(action);
        }

        protected virtual void InitializePcoNameMap()
        {
            _pcoNameMap = new Dictionary<string, string>()
                              {
                                  {"12_2", "pCO5+_HS"},
                                  {"13_2", "pCO_OEM+_HS"}
                              };
        }

        /// <summary>
        /// LilliputUtil is reset before each new dialog. The same LogFormat routine that writes the
        /// saved report is also subscribed to the dialog's LogFormat event.
        /// </summary>
        protected void CreateProgressBarDialog()
        {
            LilliputUtil.Reset();
            DialogService.CreateProgressBar(ParentForm);
            DialogService.ProgressBar.LogFormat += LogFormat;
            DialogService.ProgressBar.Open();
        }

        /// <summary>
        /// This assumes a dialog exists, which is true once any action has run SetActionMode.
        /// </summary>
        protected void ReleaseProgressBarDialog()
        {
            DialogService.ProgressBar.Close();
            DialogService.ProgressBar.LogFormat -= LogFormat;
            DialogService.ReleaseProgressBar(this._messages);
        }

        protected void SaveReport(string filePath)
        {
            // Normal attributes are set first so that a read-only report can still be deleted.
            // AppendAllText then writes to a new file.
            if (File.Exists(filePath))
            {
                FileInfo file = new FileInfo(filePath);
                file.Attributes = FileAttributes.Normal;
                file.Delete();
            }
            var text = LogFormat(this._messages);
            File.AppendAllText(filePath, text);
        }

        /// <summary>
        /// Sections are written in a fixed order: Validate, Convert, Verify, then ConvertAndVerify.
        /// Each section holds only the notifications tagged with that action.
        /// </summary>
        protected string LogFormat(List<Notification> items)
        {
            var builder = new StringBuilder();
            builder.AppendFormat("Log File {0}\r\n\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            this.FormatNotification(items, ActionMode.Validate, builder);
            this.FormatNotification(items, ActionMode.Convert, builder);
            this.FormatNotification(items, ActionMode.Verify, builder);
            this.FormatNotification(items, ActionMode.ConvertAndVerify, builder);

            return builder.ToString();
        }

        private void FormatNotification(List<Notification> items, ActionMode indicator, StringBuilder builder)
        {
            // Only notifications whose Action parameter matches the indicator are included. Items
            // without that parameter never appear in the report.
            var collection = items.FindAll(o => o.Parameters.ContainsKey(Notification.Action) && (ActionMode)o.Parameters[Notification.Action] == indicator);
            if (collection.Count != 0)
            {
                int index = 0;
                foreach (var item in collection)
                {
                    // The first matching item is the "Starting to …" trace from GetTraceItem, and
                    // it becomes the section header.
                    if (index == 0)
                        builder.AppendFormat("{0}\t\r\n\r\n", item.Message);
                    else
                    {
                        if (item.Type == NotificationType.Trace)
                            builder.AppendFormat("{0}\t\r\n\r\n", item.Message);
                        else
                        {
                            ActionMode type = indicator;
                            // In a combined run, each item's own step is read from its token, so
                            // it is labelled and coded as a convert or a verify.
                            if (indicator == ActionMode.ConvertAndVerify)
                                type = this.GetIndicator(item.Token);
                            var path = LilliputUtil.DetachAction(item.Token);
                            string extension = LilliputUtil.GetExtensionUpper(path);
                            builder.AppendLine(string.Format("{0} {1}: {2}", _actions[type], extension, path));
                            // An item without an error code is treated as the success code for its
                            // step.
                            int code = (item.ErrorCode != null) ? (int)item.ErrorCode : this.GetDiagnosticCode(type);
                            var discription = string.Empty;
                            if (!DiagnosticCodeTranslateMessageManager.TryGetMessage((DiagnosticCode)code, out discription))
                                discription = TranslateManager.GetString("UnkownReturnCodeText");
                            builder.AppendFormat("{0}:\t{1}\r\n\r\n", code, discription);
                        }
                    }
                    index++;
                }
                // The section ends with "failed" if any of its items is an error, and with
                // "success" otherwise.
                var failed = collection.FindAll(o => o.Type == NotificationType.Error).Count != 0;
                builder.AppendFormat("{0} {1}\r\n\r\n", _actions[indicator], failed ? "failed" : "success");
            }
        }

        /// <summary>
        /// Each context has its own folder under the application data folder. An unknown context
        /// returns null.
        /// </summary>
        protected string GetTemporaryFolderByContext()
        {
            switch (this.Context)
            { 
                case CallingContext.Onetool:
                    return LilliputControllerBase.APPDATA_ONETOOL_PATH;
                case CallingContext.SmartKeyProgrammer:
                    return LilliputControllerBase.APPDATA_SMARTKEY_PATH;
                case CallingContext.pCOManager:
                    return LilliputControllerBase.APPDATA_PCOMANAGER_PATH;
                default:
                    return null;
            }
        }

        protected virtual string GetReportPathByContext()
        {
            switch (this.Context)
            {
                case CallingContext.Onetool:
                    return LilliputControllerBase.ONETOOL_REPORT_PATH;
                case CallingContext.SmartKeyProgrammer:
                    return LilliputControllerBase.SMARTKEY_REPORT_PATH;
                case CallingContext.pCOManager:
                    return LilliputControllerBase.PCOMANAGER_REPORT_PATH;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The new manager writes into destinationPath, which Initialize sets to the temporary
        /// folder.
        /// </summary>
        protected bool AddManager(string[] sourcePaths, string destinationPath)
        {
            this._lilliputManagers.Add(new LilliputManager(sourcePaths, destinationPath, _pcoType, _coreType));
            return true;
        }

        protected virtual bool ManagerDiagnosticsHasErrors()
        {
            foreach (var item in this.LilliputManagers)
            {
                if (item == null || item.DiagnosticsContainer == null)
                {
                    return false;
                }
                if (item.DiagnosticsContainer.DiagnosticsMapHasErrors())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only top-level files are copied, and existing files are overwritten. Files ending in
        /// .log or .vv2 stay behind. The first exception stops the copy and returns false.
        /// </summary>
        protected virtual bool CopyFilesFromTemporaryFolderToDestinationFolder(string temporaryFolder)
        {
            try
            {
                if (!Directory.Exists(temporaryFolder))
                    return false;

                var files = Directory.GetFiles(temporaryFolder);
                for (int i = 0; i < files.Length; i++)
                {
                    var name = Path.GetFileName(files[i]);
                    var extension = Path.GetExtension(files[i]);

                    if (extension.ToLowerInvariant() == ".log" || extension.ToLowerInvariant() == ".vv2")
                        continue;

                    var destination = Path.Combine(_destinationFolder, name);

                    File.Copy(files[i], destination, true);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected virtual void CreateTemporaryFolder(string temporaryFolder)
        {
            //If the directory does not already exist
            if (!Directory.Exists(temporaryFolder))
            {
                Directory.CreateDirectory(temporaryFolder);
            }
        }

        /// <summary>
        /// Deletes the folder recursively, including everything inside it.
        /// </summary>
        protected virtual void DeleteTemporaryFolder(string temporaryFolder)
        {
            //if the directory exists
            if (Directory.Exists(temporaryFolder))
            {
                Directory.Delete(temporaryFolder, true);
            }
        }

        /// <summary>
        /// Splits the range 0–100 evenly among the managers, and the last range is stretched to end
        /// at 100. For example, with 3 managers: 1–33, 34–66, 67–100. With one manager the range is
        /// 1–100.
        /// </summary>
        protected void SetPercentInterval()
        {
            var filesLength = _lilliputManagers.Count;
            double interval = 100d / filesLength;
            for (int i = 0; i < filesLength; i++)
            {
                var intervalStart = (int)((i)*interval + 1);
                var intervalEnd = (int)((i + 1) * interval);

                if (i == filesLength - 1)
                {
                    intervalEnd = 100;
                }

                _lilliputManagers[i].SetPercentInterval(intervalStart, intervalEnd);
            }
        }

        /// <summary>
        /// ConvertAndVerify, or any other unlisted mode, keeps the default SuccessfulConversion
        /// code.
        /// </summary>
        private int GetDiagnosticCode(ActionMode indicator)
        {
            int code = (int)DiagnosticCode.SuccessfulConversion;
            switch (indicator)
            {
                case ActionMode.Validate:
                    code = (int)DiagnosticCode.SuccessfulValidation;
                    break;
                case ActionMode.Convert:
                    code = (int)DiagnosticCode.SuccessfulConversion;
                    break;
                case ActionMode.Verify:
                    code = (int)DiagnosticCode.SuccessfulVerify;
                    break;
            }
            return code;
        }

        /// <summary>
        /// Reads the step name before the first '|' in the token. For example, "Convert|…" gives
        /// Convert. If parsing fails, Verify is returned.
        /// </summary>
        private ActionMode GetIndicator(string token)
        {
            try
            {
                var value = token.Split('|')[0];
                return (ActionMode)Enum.Parse(typeof (ActionMode), value);
            }
            catch
            {
                return ActionMode.Verify;
            }
        }

        /// <summary>
        /// Trace items carry the action, so FormatNotification can group them, and the pco display
        /// name from the name map.
        /// </summary>
        private Notification GetTraceItem(string message, ActionMode action)
        {
            var item = Notification.CreateTraceItem(message);
            item.Set(Notification.Action, action);
            item.Set(Notification.UI, false);
            item.Set(Notification.Pco, GetPcoName(_pcoType, _coreType));
            return item;
        }

        private string GetPcoName(ushort pcoType, byte coreType)
        {
            // For example, pcoType 12 with coreType 2 gives the key "12_2". A combination with no
            // entry gives an empty name.
            var key = string.Format("{0}_{1}", pcoType, coreType);
            if (_pcoNameMap.ContainsKey(key))
                return _pcoNameMap[key];
            return string.Empty;
        }
    }
}
