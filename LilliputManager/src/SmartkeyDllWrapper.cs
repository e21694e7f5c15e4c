using System;
using System.Runtime.InteropServices;

namespace LilliputManager
{
    public class SmartkeyDllWrapper
    {
        /*
         *  extern 'C' unsigned short KEY_Verify_file(const TCHAR *file_path, const unsigned short file_type, const unsigned short pco_type, const unsigned char core_type)
            extern 'C' unsigned short DLL_GetResult(	unsigned short	*result_Code,
		                                                    unsigned short	*progress_global,
		                                                    unsigned short	*action		)
         */
        public const string DLLNAME=@"SmartKey_dll.dll";
        [DllImport(DLLNAME, EntryPoint = "KEY_Verify_file")]
        private static extern ushort KEY_Verify_file(IntPtr file_path, ushort file_type, ushort pco_type, byte core_type);

        [DllImport(DLLNAME, EntryPoint = "DLL_GetResult")]
        private static extern ushort DLL_GetResult(ref ushort result_code,ref ushort progress_global, ref ushort action);

        public static ushort Verifyfile(string file_path, ushort file_type, ushort pco_type, byte core_type)
        {
            // The native entry point is given the path as a BSTR pointer, freed in the finally
            // block even when the call throws.
            IntPtr path = Marshal.StringToBSTR(file_path);
            try
            {
                return KEY_Verify_file(path, file_type, pco_type, core_type);
            }
            finally
            {
                Marshal.FreeBSTR(path);
            }
        }

        /// <summary>
        /// Passes the native result code, overall progress and current action back through the ref
        /// arguments.
        /// </summary>
        public static ushort DLLGetResult(ref ushort result_Code, ref ushort progress_global, ref ushort action)
        {
            return DLL_GetResult(ref result_Code, ref progress_global, ref action);
        }
    }
}
