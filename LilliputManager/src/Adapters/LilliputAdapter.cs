/*
 * Runs batch operations over a list of source files, picking an adapter for each file by its
 * upper-cased extension and falling back to the Default adapter for any other extension. For each
 * file, a batch method posts a start notification to the shared progress bar and fetches or
 * creates the file's diagnostics bag. It then initializes the adapter with the whole batch, runs
 * one operation, and stores the bag back in the container keyed by source path. Last, it updates
 * the progress bar with a percent scaled between StartPercent and EndPercent. Adapter instances
 * are created once in the constructor and shared by every file, which is why Initialize is called
 * before each operation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LilliputManager.Adapters.Base;
using LilliputManager.Diagnostic;
using LilliputManager.Translate;

namespace LilliputManager.Adapters
{
    public class LilliputAdapter
    {
        /// <summary>
        /// Keyed by upper-case extension with its leading dot, matching what the batch methods
        /// compute with Path.GetExtension(...).ToUpperInvariant(); the "Default" key holds the
        /// fallback adapter.
        /// </summary>
        Dictionary<string, BaseAdapter> _adapters;
        /// <summary>
        /// Format strings for the notification Status field; each is formatted with the file's
        /// upper-case extension.
        /// </summary>
        Dictionary<NotificationForm.ActionMode, string> _formats;
        #region CTor
        public LilliputAdapter()
        {
            _adapters = new Dictionary<string, BaseAdapter>()
            {
                {BLBAdapter.BLBExtension, new BLBAdapter()},
                {DEVAdapter.DEVExtension, new DEVAdapter()},
                {GRPAdapter.GRPExtension, new GRPAdapter()},
                {GRTAdapter.GRTExtension, new GRTAdapter()},
                {IUPAdapter.IUPExtension, new IUPAdapter()},
                {PVTAdapter.PVTExtension, new PVTAdapter()},
                {LCTAdapter.LCTExtension, new LCTAdapter()},
                {BINAdapter.BINExtension,new BINAdapter() },
                {"Default",new DefaultAdapter() }
            };

            // Status format strings per action mode; ConvertAndVerify has no entry, so indexing
            // this map with ConvertAndVerify would throw KeyNotFoundException.
            _formats = new Dictionary<NotificationForm.ActionMode, string>()
            {
                { NotificationForm.ActionMode.Validate,TranslateManager.GetString("ValidatingFormatText") },
                { NotificationForm.ActionMode.Convert,TranslateManager.GetString("PreparingFormatText") },
                { NotificationForm.ActionMode.Verify,TranslateManager.GetString("VerifyingFormatText") }
            };
        }
        #endregion
        #region Property
        /// <summary>
        /// Bounds of the progress range a batch covers, read by GetPercent, so the caller sets them
        /// before starting a batch. Both default to 0, and then every file reports 0 percent.
        /// </summary>
        public int StartPercent { private get; set; }
        public int EndPercent { private get; set; }
        #endregion
        #region Methods
        /// <summary>
        /// Converts every file and returns 1 whatever the per-file results are; failures show only
        /// in the diagnostics container and the notifications. An empty sourcePaths posts nothing
        /// and still returns 1.
        /// </summary>
        public int CallLilliputEachFiles(ushort pcoType, byte coreType, string[] sourcePaths, string destinationPath, DiagnosticsContainer diagnosticsContainer)
        {
            int progressBarValue = 0;
            int totalActions = sourcePaths.Length;

            var progressbar = DialogService.ProgressBar;
            foreach (var sourcePath in sourcePaths)
            {
                var title = LilliputUtil.AttachAction(sourcePath, NotificationForm.ActionMode.Convert);
                var notification = NotificationForm.Notification.CreateTraceItemWithToken(title, string.Format(TranslateManager.GetString("PreparingFileText"), LilliputUtil.GetShortName(title)));
                SetExtendedParameter(notification, sourcePath, NotificationForm.ActionMode.Convert);
                progressbar.Message(notification);

                var diagnosticsBag = GetDiagnosticsBag(diagnosticsContainer, sourcePath);
                var extension = Path.GetExtension(sourcePath).ToUpperInvariant();

                var adapter = GetAdapter(extension);
                // Initialize receives the full sourcePaths array so an adapter can look at sibling
                // files, as DEVAdapter does to find the .VV2.
                adapter.Initialize(sourcePaths, destinationPath, pcoType, coreType);
                var conversionResult = adapter.Convert(sourcePath, diagnosticsBag);
                // The bag is written back because GetDiagnosticsBag may have created a new one
                // that is not in the map yet.
                AddOrUpdateDiagnosticsBag(diagnosticsContainer, sourcePath, diagnosticsBag);

                progressBarValue++;
                notification = adapter.GetNotificationItem(title, TranslateManager.GetString("PreparingText"), conversionResult);
                var percent = GetPercent(progressBarValue, totalActions);
                progressbar.Update(notification, percent);
            }

            return 1;
        }

        /// <summary>
        /// Same flow as CallLilliputEachFiles but calling Validate. Clearing DEVAdapter.Action
        /// first means the DEV reset question is asked at most once per validation batch, not once
        /// per application run.
        /// </summary>
        public int ValidateForEachFiles(ushort pcoType, byte coreType, string[] sourcePaths, string destinationPath, DiagnosticsContainer diagnosticsContainer)
        {
            int progressBarValue = 0;
            int totalActions = sourcePaths.Length;

            var progressbar = DialogService.ProgressBar;
            //Reset ask once
            DEVAdapter.Action = DevHandleAction.Unknown;

            foreach (var sourcePath in sourcePaths)
            {
                var title = LilliputUtil.AttachAction(sourcePath, NotificationForm.ActionMode.Validate);
                var notification = NotificationForm.Notification.CreateTraceItemWithToken(title, string.Format(TranslateManager.GetString("ValidatingFileText"), LilliputUtil.GetShortName(title)));
                SetExtendedParameter(notification, sourcePath, NotificationForm.ActionMode.Validate);
                progressbar.Message(notification);

                var diagnosticsBag = GetDiagnosticsBag(diagnosticsContainer, sourcePath);
                var extension = Path.GetExtension(sourcePath).ToUpperInvariant();

                var adapter = GetAdapter(extension);
                adapter.Initialize(sourcePaths, destinationPath, pcoType, coreType);
                var conversionResult = adapter.Validate(sourcePath, diagnosticsBag);
                AddOrUpdateDiagnosticsBag(diagnosticsContainer, sourcePath, diagnosticsBag);

                progressBarValue++;
                notification = adapter.GetNotificationItem(title, TranslateManager.GetString("ValidatedText"), conversionResult);
                var percent = GetPercent(progressBarValue, totalActions);
                progressbar.Update(notification, percent);
            }

            return 1;
        }

        /// <summary>
        /// Verifies each file at its source path, not a converted copy, and returns 1 regardless of
        /// results. The counter is incremented after the result notification is built, unlike the
        /// other loops, but the percent comes out the same.
        /// </summary>
        public int VerifyFiles(ushort pcoType, byte coreType, string[] sourcePaths, string destinationPath, DiagnosticsContainer diagnosticsContainer)
        {
            int progressBarValue = 0;
            int totalActions = sourcePaths.Length;

            var progressbar = DialogService.ProgressBar;
            foreach (var sourcePath in sourcePaths)
            {
                var title = LilliputUtil.AttachAction(sourcePath, NotificationForm.ActionMode.Verify);
                var notification = NotificationForm.Notification.CreateTraceItemWithToken(title, string.Format(TranslateManager.GetString("VerifyingFileText"), LilliputUtil.GetShortName(title)));
                SetExtendedParameter(notification, sourcePath, NotificationForm.ActionMode.Verify);
                progressbar.Message(notification);

                var diagnosticsBag = GetDiagnosticsBag(diagnosticsContainer, sourcePath);

                var extension = Path.GetExtension(sourcePath).ToUpperInvariant();

                var adapter = GetAdapter(extension);
                adapter.Initialize(sourcePaths, destinationPath, pcoType, coreType);
                var conversionResult = adapter.VerifyFile(diagnosticsBag, pcoType, coreType, sourcePath);
                AddOrUpdateDiagnosticsBag(diagnosticsContainer, sourcePath, diagnosticsBag);

                notification = adapter.GetNotificationItem(title, TranslateManager.GetString("VerifiedText"), conversionResult);
                progressBarValue++;
                var percent = GetPercent(progressBarValue, totalActions);
                progressbar.Update(notification, percent);
            }

            return 1;
        }

        /// <summary>
        /// Converts each file and, only when ConvertSuccess accepts the result, verifies the
        /// converted copy at destinationPath plus the source file name. Both steps share one
        /// diagnostics bag and one progress step, so the verify update repeats the percent already
        /// shown after conversion.
        /// </summary>
        public void CallLilliputAndVerifyFiles(ushort pcoType, byte coreType, string[] sourcePaths, string destinationPath, DiagnosticsContainer diagnosticsContainer)
        {
            int progressBarValue = 0;
            int totalActions = sourcePaths.Length;

            var progressbar = DialogService.ProgressBar;
            foreach (var sourcePath in sourcePaths)
            {
                var title = LilliputUtil.AttachAction(sourcePath, NotificationForm.ActionMode.Convert);
                var fileName = Path.GetFileName(sourcePath);
                var notification = NotificationForm.Notification.CreateTraceItemWithToken(title, string.Format(TranslateManager.GetString("PreparingFileText"), LilliputUtil.GetShortName(title)));
                // ConvertAndVerify keeps SetExtendedParameter from setting a status, because
                // _formats has no ConvertAndVerify key; the status is set explicitly on the next
                // line instead.
                SetExtendedParameter(notification, sourcePath, NotificationForm.ActionMode.ConvertAndVerify);
                notification.Set(NotificationForm.Notification.Status, string.Format(_formats[NotificationForm.ActionMode.Convert], LilliputUtil.GetExtensionUpper(fileName)));
                progressbar.Message(notification);

                var diagnosticsBag = GetDiagnosticsBag(diagnosticsContainer, sourcePath);
                var extension = Path.GetExtension(sourcePath).ToUpperInvariant();

                var adapter = GetAdapter(extension);
                adapter.Initialize(sourcePaths, destinationPath, pcoType, coreType);
                var resCall = adapter.Convert(sourcePath, diagnosticsBag);
                AddOrUpdateDiagnosticsBag(diagnosticsContainer, sourcePath, diagnosticsBag);

                progressBarValue++;
                notification = adapter.GetNotificationItem(title, TranslateManager.GetString("PreparingText"), resCall);
                var percent = GetPercent(progressBarValue, totalActions);
                progressbar.Update(notification, percent);

                if (ConvertSuccess(resCall))
                {
                    // Example: source C:\proj\a.BLB with destination D:\out gives D:\out\a.BLB.
                    var destinationPathCombined = Path.Combine(destinationPath, Path.GetFileName(sourcePath));
                    title = LilliputUtil.AttachAction(sourcePath, NotificationForm.ActionMode.Verify);
                    notification = NotificationForm.Notification.CreateTraceItemWithToken(title, string.Format(TranslateManager.GetString("VerifyingFileText"), LilliputUtil.GetShortName(title)));
                    SetExtendedParameter(notification, sourcePath, NotificationForm.ActionMode.ConvertAndVerify);
                    notification.Set(NotificationForm.Notification.Status, string.Format(_formats[NotificationForm.ActionMode.Verify], LilliputUtil.GetExtensionUpper(fileName)));
                    progressbar.Message(notification);
                    resCall = adapter.VerifyFile(diagnosticsBag, pcoType, coreType, destinationPathCombined);
                    AddOrUpdateDiagnosticsBag(diagnosticsContainer, sourcePath, diagnosticsBag);
                    notification = adapter.GetNotificationItem(title, TranslateManager.GetString("VerifiedText"), resCall);
                    progressbar.Update(notification, percent);
                }
            }
        }

        /// <summary>
        /// Accepts the success codes SuccessfulConversion and FileExtensionUnknownButCopied, plus
        /// the two 100-range codes FileAlreadyLittleEndian and DevResetTo0VV2Missing. Any other
        /// code skips verification. Because DevResetTo0VV2Missing is accepted, a .DEV converted
        /// without a .VV2 is still verified.
        /// </summary>
        bool ConvertSuccess(int errorCode)
        {
            switch (errorCode)
            {
                case (int)DiagnosticCode.SuccessfulConversion:
                case (int)DiagnosticCode.FileExtensionUnknownButCopied:
                case (int)DiagnosticCode.FileAlreadyLittleEndian:
                case (int)DiagnosticCode.DevResetTo0VV2Missing:
                    return true;
            }

            return false;
        }
        /// <summary>
        /// The lookup is exact, so callers pass the upper-cased extension with its leading dot; a
        /// file with no extension gives an empty string and gets the Default adapter.
        /// </summary>
        BaseAdapter GetAdapter(string extension)
        {
            if (_adapters.ContainsKey(extension))
            {
                return _adapters[extension];
            }
            return _adapters["Default"];
        }
        /// <summary>
        /// Adds the bag under sourcePath or replaces the one already there. Keys are the exact
        /// source path strings, so two spellings of the same path get separate bags.
        /// </summary>
        void AddOrUpdateDiagnosticsBag(DiagnosticsContainer diagnosticsContainer, string sourcePath, DiagnosticsBag currentDiagnosticBag)
        {
            if (!diagnosticsContainer.DiagnosticsMap.ContainsKey(sourcePath))
            {
                diagnosticsContainer.DiagnosticsMap.Add(sourcePath, currentDiagnosticBag);
                return;
            }
            diagnosticsContainer.DiagnosticsMap[sourcePath] = currentDiagnosticBag;
        }
        
        /// <summary>
        /// Returns the existing bag for sourcePath, so diagnostics from earlier steps on the same
        /// file accumulate. A new bag is not added to the map here; AddOrUpdateDiagnosticsBag does
        /// that.
        /// </summary>
        DiagnosticsBag GetDiagnosticsBag(DiagnosticsContainer diagnosticsContainer, string sourcePath)
        {
            DiagnosticsBag diagnosticsBag;
            if (!diagnosticsContainer.DiagnosticsMap.TryGetValue(sourcePath, out diagnosticsBag))
            {
                diagnosticsBag = new DiagnosticsBag();
            }
            return diagnosticsBag;
        }

        /// <summary>
        /// Maps the completed count to a percent between StartPercent and EndPercent, truncated
        /// toward zero by the int cast; the last item returns EndPercent directly. Example: Start
        /// 20, End 80, index 1 of 3 gives 20 + 1/3 * 60 = 40, and index 3 of 3 gives 80.
        /// </summary>
        int GetPercent(int index, int count)
        {
            if (index == count)
            {
                return EndPercent;
            }

            return (int)(StartPercent + ((double)index / count * (EndPercent - StartPercent)));
        }
        /// <summary>
        /// Fills Project with the parent folder name, File with the file name prefixed by "..\",
        /// and FilePath with the full path, then marks the notification for the UI. Example:
        /// C:\Work\Proj\app.BLB gives project Proj and file ..\app.BLB.
        /// </summary>
        void SetExtendedParameter(NotificationForm.Notification notification, string sourcePath, NotificationForm.ActionMode action)
        {
            string project = Directory.GetParent(sourcePath).Name;
            string file = Path.GetFileName(sourcePath);
            notification.Set(NotificationForm.Notification.Project, project);
            notification.Set(NotificationForm.Notification.File, "..\\" + file);
            notification.Set(NotificationForm.Notification.Action, action);
            notification.Set(NotificationForm.Notification.UI, true);
            notification.Set(NotificationForm.Notification.FilePath, sourcePath);

            string status;
            // Only Validate, Convert and Verify have format strings in _formats.
            if (action != NotificationForm.ActionMode.ConvertAndVerify)
            {
                status = string.Format(_formats[action], LilliputUtil.GetExtensionUpper(file));
                notification.Set(NotificationForm.Notification.Status, status);
            }
        }
        #endregion
    }
}
