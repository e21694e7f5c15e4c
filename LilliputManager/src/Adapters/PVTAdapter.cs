/*
 * Verifies PVT files through the base verification, always passing FileType.PVTType whatever file
 * type the caller gives.
 */
using LilliputManager.Adapters.Base;
using LilliputManager.Diagnostic;

namespace LilliputManager.Adapters
{
    public class PVTAdapter : BaseAdapter
    {
        public const string PVTExtension = ".PVT";

        public override int VerifyFile(DiagnosticsBag diagnosticsBag, ushort pcoType, byte core, string filePath, FileType fileType = FileType.Generic)
        {
            return base.VerifyFile(diagnosticsBag, pcoType, core, filePath, FileType.PVTType);
        }
    }
}
