/*
 * Maps each source path to its DiagnosticsBag, counts the items of all bags by severity, and can
 * write them to a text file. The DiagnosticsMap getter creates the map lazily, so callers never
 * see null. ClearDiagnosticsMap drops the map, and the next access starts a new empty one.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LilliputManager.Diagnostic
{
    public class DiagnosticsContainer
    {
        Dictionary<string, DiagnosticsBag> _diagnosticsMap;
        public Dictionary<string, DiagnosticsBag> DiagnosticsMap
        {
            get
            {
                if (_diagnosticsMap == null)
                {
                    _diagnosticsMap = new Dictionary<string, DiagnosticsBag>();
                }
                return _diagnosticsMap;
            }
        }

        public void ClearDiagnosticsMap()
        {
            if (_diagnosticsMap == null)
            {
                return;
            }

            _diagnosticsMap.Clear();
            _diagnosticsMap = null;
        }

        /// <summary>
        /// Sums error counts over all bags; a bag whose GetErrors returns null, meaning it is
        /// empty, adds 0. The warning and message counters below follow the same pattern.
        /// </summary>
        public int GetDiagnosticsMapErrors()
        {
            var errorsNum = 0;
            foreach (var diagnosticsBagMapItem in DiagnosticsMap)
            {
                var errors = diagnosticsBagMapItem.Value.GetErrors();
                int errorsInBag = 0;
                if (errors != null)
                {
                    errorsInBag = errors.Count;
                }
                errorsNum += errorsInBag;
            }
            return errorsNum;
        }

        /// <summary>
        /// True when any bag holds at least one error; the sum is never negative, so &lt;= 0 means
        /// exactly zero.
        /// </summary>
        public bool DiagnosticsMapHasErrors()
        {
            if (GetDiagnosticsMapErrors() <= 0)
            {
                return false;
            }

            return true;
        }

        public int GetDiagnosticsMapWarnings()
        {
            int warningsNum = 0;
            foreach (var diagnosticsBagMapItem in DiagnosticsMap)
            {
                var warnings = diagnosticsBagMapItem.Value.GetWarnings();
                int warningsInBag = 0;
                if (warnings != null)
                {
                    warningsInBag = warnings.Count;
                }
                warningsNum += warningsInBag;
            }
            return warningsNum;
        }

        public bool DiagnosticsMapHasWarnings()
        {
            if (GetDiagnosticsMapWarnings() <= 0)
            {
                return false;
            }

            return true;
        }

        public int GetDiagnosticsMapMessages()
        {
            int messagesNum = 0;
            foreach (var diagnosticsBagMapItem in DiagnosticsMap)
            {
                var messages = diagnosticsBagMapItem.Value.GetMessages();
                int messagesInBag = 0;
                if (messages != null)
                {
                    messagesInBag = messages.Count;
                }
                messagesNum += messagesInBag;
            }
            return messagesNum;
        }

        public bool DiagnosticsMapHasMessages()
        {
            if (GetDiagnosticsMapMessages() <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rewrites the file from scratch: it deletes any existing file, then appends one line per
        /// item. Bags come in dictionary enumeration order and items in insertion order within a
        /// bag. With no items at all, nothing is appended, so the file ends up absent rather than
        /// empty.
        /// </summary>
        public void Save(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            foreach (var item in DiagnosticsMap)
            {
                var diagnosticsBag = item.Value;
                foreach (var diagnosticItem in diagnosticsBag)
                {
                    File.AppendAllText(path, diagnosticItem.GetDescription());
                    File.AppendAllText(path, Environment.NewLine);
                }
            }
        }
    }
}
