/*
 * Verifies .GRP files through the base adapter with FileType.GRTType, whatever fileType the caller
 * passes; conversion and validation are inherited from the base adapter unchanged.
 */
using LilliputManager.Adapters.Base;
using LilliputManager.Diagnostic;

namespace LilliputManager.Adapters
{
    public class GRPAdapter : BaseAdapter
    {
        public const string GRPExtension = ".GRP";

        public override int VerifyFile(DiagnosticsBag diagnosticsBag, ushort pcoType, byte core, string filePath, FileType fileType = FileType.Generic)
        {
            return base.VerifyFile(diagnosticsBag, pcoType, core, filePath, FileType.GRTType);
        }
    }
}
