/*
 * Verifies .LCT files through the base adapter with FileType.LCTType, whatever fileType the caller
 * passes; conversion and validation are inherited from the base adapter unchanged.
 */
using LilliputManager.Adapters.Base;
using LilliputManager.Diagnostic;

namespace LilliputManager.Adapters
{
    public class LCTAdapter : BaseAdapter
    {
        public const string LCTExtension = ".LCT";

        public override int VerifyFile(DiagnosticsBag diagnosticsBag, ushort pcoType, byte core, string filePath, FileType fileType = FileType.Generic)
        {
            return base.VerifyFile(diagnosticsBag, pcoType, core, filePath, FileType.LCTType);
        }
    }
}
