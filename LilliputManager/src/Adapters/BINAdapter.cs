/*
 * Lets a .BIN file that passes a BIOS-type check be copied or verified directly, as long as the
 * core type it was accepted under matches the adapter's configured core. Any other .BIN goes
 * through the base adapter's conversion, and its verification uses the BLB file type. Convert and
 * VerifyFile both call BinIsBIOS first. BinIsBIOS probes the file with the generic core type and
 * then with the little-endian core type.
 */
using LilliputManager.Adapters.Base;
using LilliputManager.Diagnostic;

namespace LilliputManager.Adapters
{
    public class BINAdapter : BaseAdapter
    {
        public const string BINExtension = ".BIN";

        public override int Convert(string sourcePath, DiagnosticsBag diagnosticsBag)
        {
            byte checkedCoreType = 0;
            if (BinIsBIOS(sourcePath, out checkedCoreType))
            {
                if (checkedCoreType != this.coreType)
                {
                    diagnosticsBag.AddError(DiagnosticCode.BIOSFileTypeAndHeaderNotMatch);
                    return (int)DiagnosticCode.BIOSFileTypeAndHeaderNotMatch;
                }
                return SafeCopyFile(sourcePath, destinationPath, diagnosticsBag);
            }
            return base.Convert(sourcePath, diagnosticsBag);
        }

        public override int VerifyFile(DiagnosticsBag diagnosticsBag, ushort pcoType, byte core, string filePath, FileType fileType = FileType.Generic)
        {
            byte checkedCoreType = 0;
            if (BinIsBIOS(filePath, out checkedCoreType))
            {
                if (checkedCoreType != this.coreType)
                {
                    diagnosticsBag.AddError(DiagnosticCode.BIOSFileTypeAndHeaderNotMatch);
                    return (int)DiagnosticCode.BIOSFileTypeAndHeaderNotMatch;
                }
                return (int)DiagnosticCode.SuccessfulVerify;
            }
            return base.VerifyFile(diagnosticsBag, pcoType, core, filePath, FileType.BLBType);
        }

        /// <summary>
        /// Returns true when CheckFile reports 0 for either probe, and checkedCoreType holds the
        /// core type of the probe that succeeded. If both probes fail it returns false, with
        /// checkedCoreType left at LittleEndian. Example: a file rejected as generic but accepted
        /// as little-endian yields true with LittleEndian.
        /// </summary>
        bool BinIsBIOS(string filePath, out byte checkedCoreType)
        {
            checkedCoreType = (byte)CoreType.Generic;
            int res = CheckFile(filePath, FileType.BIOSType, 0, (byte)CoreType.Generic);
            if (res != 0)
            {
                checkedCoreType = (byte)CoreType.LittleEndian;
                res = CheckFile(filePath, FileType.BIOSType, 0, (byte)CoreType.LittleEndian);
            }
            if (res != 0)
            {
                return false;
            }
            return true;
        }
    }
}
