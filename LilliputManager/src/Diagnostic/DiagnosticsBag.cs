/*
 * Collects the diagnostic items recorded for one file, in insertion order, each tagged with a
 * severity. The Add methods append to a private list, the severity getters filter that list with
 * FindAll, and enumeration walks the same list, which is how DiagnosticsContainer.Save writes the
 * descriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LilliputManager.Diagnostic
{
    public class DiagnosticsBag : IEnumerable<DiagnosticItem>
    {
        public List<DiagnosticItem> DiagnosticList { get; set; }
        List<DiagnosticItem> _diagnosticList = new List<DiagnosticItem>();

        /// <summary>
        /// Returns null rather than an empty list when the bag holds no items, but returns an empty
        /// list when items exist and none match. Callers such as DiagnosticsContainer check for
        /// null before counting.
        /// </summary>
        List<DiagnosticItem> GetDiagnosticItemListByType(DiganosticType type)
        {
            if (_diagnosticList == null || _diagnosticList.Count == 0)
            {
                return null;
            }

            return _diagnosticList.FindAll(item => item.Type == type);
        }

        public List<DiagnosticItem> GetErrors()
        {
            return GetDiagnosticItemListByType(DiganosticType.Error);
        }

        public List<DiagnosticItem> GetWarnings()
        {
            return GetDiagnosticItemListByType(DiganosticType.Warning);
        }

        public List<DiagnosticItem> GetMessages()
        {
            return GetDiagnosticItemListByType(DiganosticType.Message);
        }

        public void AddError(DiagnosticCode code)
        {
            _diagnosticList.Add(new DiagnosticItem(DiganosticType.Error, code));
        }

        public void AddWarning(DiagnosticCode code, params object[] args)
        {
            _diagnosticList.Add(new DiagnosticItem(DiganosticType.Warning, code, args));
        }

        public void AddMessage(DiagnosticCode code)
        {
            _diagnosticList.Add(new DiagnosticItem(DiganosticType.Message, code));
        }

        public IEnumerator<DiagnosticItem> GetEnumerator()
        {
            return _diagnosticList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _diagnosticList.GetEnumerator();
        }
    }
}
