/*
 * Verifies files as the IUP type: whatever file type a caller passes is replaced by
 * FileType.IUPType before the base verification runs.
 */
using LilliputManager.Diagnostic;
using LilliputManager.Adapters.Base;

namespace LilliputManager.Adapters
{
    public class IUPAdapter : BaseAdapter
    {
        public const string IUPExtension = ".IUP";

        public override int VerifyFile(DiagnosticsBag diagnosticsBag, ushort pcoType, byte core, string filePath, FileType fileType = FileType.Generic)
        {
            return base.VerifyFile(diagnosticsBag, pcoType, core, filePath, FileType.IUPType);
        }
    }
}
