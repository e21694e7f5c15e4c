/*
 * Holds one batch of source paths, with its destination and pco and core types, and passes each
 * action to its own LilliputAdapter. The adapter records the results in this manager's
 * DiagnosticsContainer. The controller reads that container afterwards to decide whether errors
 * occurred.
 */
using LilliputManager.Diagnostic;
using LilliputManager.Adapters;

namespace LilliputManager 
{
    /// <summary>
    /// LilliputManager execute a lot collection of files, manage it, call independently from the type of converter
    /// </summary>
    public class LilliputManager
    {
        /// <summary>
        /// Get or set path files to converter 
        /// </summary>
        public string[] SourcePaths { get; set; }

        /// <summary>
        /// Get or set destination path
        /// </summary>
        public string DestinationPath { get; set; }
        
        LilliputAdapter _lilliputAdapter;

        DiagnosticsContainer _diagnosticsContainer;
        /// <summary>
        /// The container is created on first read, so this getter never returns null. Results from
        /// every action run by this manager collect in the same container.
        /// </summary>
        public DiagnosticsContainer DiagnosticsContainer
        {
            get
            {
                if (_diagnosticsContainer == null)
                    _diagnosticsContainer = new DiagnosticsContainer();

                return _diagnosticsContainer;
            }
            private set
            {
                _diagnosticsContainer = value;
            }
        } 
        
        ushort _pcoType;
        byte _coreType;

        public LilliputManager(string[] sourcePaths, string destinationPath, ushort pcoType, byte coreType)
        {
            SourcePaths = sourcePaths;
            DestinationPath = destinationPath;
            _pcoType = pcoType;
            _coreType = coreType;
            _lilliputAdapter = new LilliputAdapter();
        }

        public bool DoValidation()
        {
            return DoValidationInternal();
        }

        /// <summary>
        /// Returns true only when the container holds no errors after validation. Errors recorded
        /// by earlier actions on this manager also count.
        /// </summary>
        bool DoValidationInternal()
        {
            _lilliputAdapter.ValidateForEachFiles(_pcoType, _coreType, SourcePaths, DestinationPath, DiagnosticsContainer);
            if (DiagnosticsContainer.DiagnosticsMapHasErrors())
            { return false; }
            return true;
        }
        
        public bool DoConversion()
        {
            return DoConversionInternal();
        }

        bool DoConversionInternal()
        {
            _lilliputAdapter.CallLilliputEachFiles(_pcoType, _coreType, SourcePaths, DestinationPath, DiagnosticsContainer);
            if (DiagnosticsContainer.DiagnosticsMapHasErrors())
            { return false; }
            return true;
        }

        /// <summary>
        /// Converts and then verifies in a single adapter call, recording both results in the same
        /// container.
        /// </summary>
        public bool DoConversionAndVerification()
        {
            _lilliputAdapter.CallLilliputAndVerifyFiles(_pcoType, _coreType, SourcePaths, DestinationPath, DiagnosticsContainer);
            return DiagnosticsContainer.DiagnosticsMapHasErrors();
        }

        public bool DoVerifyFiles()
        {
            _lilliputAdapter.VerifyFiles(_pcoType, _coreType, SourcePaths, DestinationPath, DiagnosticsContainer);
            return DiagnosticsContainer.DiagnosticsMapHasErrors();
        }

        /// <summary>
        /// Gives the adapter the percent range for this manager's share of the progress bar, as
        /// computed by the controller's SetPercentInterval.
        /// </summary>
        public void SetPercentInterval(int start, int end)
        {
            _lilliputAdapter.StartPercent = start;
            _lilliputAdapter.EndPercent = end;
        }
    }
}
