/*
 * Fallback for extensions with no dedicated adapter: Convert copies the source file to the
 * destination path with SafeCopyFile, and VerifyFile reports success without looking at the file.
 */
using System;
using LilliputManager.Adapters.Base;
using LilliputManager.Diagnostic;

namespace LilliputManager.Adapters
{
    public class DefaultAdapter:BaseAdapter
    {
        public override int Convert(string sourcePath, DiagnosticsBag diagnosticsBag)
        {
            return SafeCopyFile(sourcePath, destinationPath, diagnosticsBag);
        }

        public override int VerifyFile(DiagnosticsBag diagnosticsBag, ushort pcoType, byte core, string filePath, FileType fileType = FileType.Generic)
        {
            return (int)DiagnosticCode.SuccessfulVerify;
        }
    }
}
