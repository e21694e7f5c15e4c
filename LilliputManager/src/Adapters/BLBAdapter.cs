/*
 * Verifies .BLB files through the base adapter, always passing the BLB file type whatever fileType
 * the caller gives; conversion and validation are inherited from the base adapter unchanged.
 */
using LilliputManager.Adapters.Base;
using LilliputManager.Diagnostic;

namespace LilliputManager.Adapters
{
    public class BLBAdapter : BaseAdapter
    {
        public const string BLBExtension = ".BLB";

        public override int VerifyFile(DiagnosticsBag diagnosticsBag, ushort pcoType, byte core, string filePath, FileType fileType = FileType.Generic)
        {
            return base.VerifyFile(diagnosticsBag, pcoType, core, filePath, FileType.BLBType);
        }
    }
}
