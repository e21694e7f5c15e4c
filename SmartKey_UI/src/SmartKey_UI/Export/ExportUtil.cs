/*
 * Wipes and recreates a folder under the system temp path, then runs a Lilliput SmartKey
 * controller over the selected files into it. It returns the folder path on success or an empty
 * string on failure. Little-endian targets are validated and converted, while other targets are
 * copied in as they are and only verified.
 */
using System;
using System.IO;
using SmartKey_UI.Export.Model;

namespace SmartKey_UI.Export
{
    using LilliputManager;
    using System.Windows.Forms;

    ///<summary>
    /// Utilities for the export function.
    ///</summary>
    internal abstract class ExportUtil
    {
        public static void CreateDirectory(string dir)
        {
            if (Directory.Exists(dir))
            {
                // Existing contents are removed first, so the caller always gets an empty folder
                // and earlier output is lost.
                DeleteDirecotry(dir);
            }
            Directory.CreateDirectory(dir);
        }

        public static void DeleteDirecotry(string dir)
        {
            foreach (string file in Directory.GetFiles(dir))
            {
                FileInfo fi = new FileInfo(file);
                // The read-only flag is cleared first, since deleting such a file would otherwise
                // fail; subfolders get the same treatment through the recursion below.
                fi.Attributes &= ~FileAttributes.ReadOnly;
                fi.Delete();
            }

            foreach (string subDir in Directory.GetDirectories(dir))
            {
                DeleteDirecotry(subDir);
            }

            Directory.Delete(dir, true);
        }

        public static void CopyFiles(string[] files, string dir)
        {
            foreach (string file in files)
            {
                // Files matching FolderInspector.VV2Extension, compared case-insensitively, are
                // left out; any other file overwrites a same-named file in dir.
                if (Path.GetExtension(file).ToLowerInvariant() == FolderInspector.VV2Extension)
                {
                    continue;
                }

                var filename = Path.GetFileName(file);
                var newfile = Path.Combine(dir, filename);
                File.Copy(file, newfile, true);
            }
        }

        public static string InvokeLilliput(bool isLittleEndian, ushort pcoType, string[] selectedFiles, LilliputFor lilliputFor, Form parent = null, string language = "EN")
        {
            // The culture is set on the shared controller base before any controller is built.
            LilliputControllerBase.CultureInfo = language;
            //Create Dir where files are saved
            string exportDirPath = Path.Combine(Path.GetTempPath(), String.Format("LilliputForSmartKey\\{0}", lilliputFor));
            CreateDirectory(exportDirPath);

            bool result = false;

            // The controller takes the core type as a byte: LittleEndian when little-endian,
            // otherwise Generic.
            byte whichEndian = (byte)(isLittleEndian ? CoreType.LittleEndian : CoreType.Generic);
            if (isLittleEndian)
            {
                LilliputControllerSmartKey lcsk = new LilliputControllerSmartKey(selectedFiles, exportDirPath, pcoType, whichEndian)
                 {
                     ParentForm = parent
                 };
                //CRC check then convert then CRC check again, so ok is okay.
                result = lcsk.Validate() && lcsk.ConvertAndVerifyFiles();
                // The controller is closed whether or not validation and conversion passed, and a
                // failed close also makes the export fail.
                bool closed = lcsk.CloseController();
                result = result && closed;
            }
            else
            {
                CopyFiles(selectedFiles, exportDirPath);
                //CRC check only, no conversion.
                LilliputControllerSmartKey lcsk = new LilliputControllerSmartKey(selectedFiles, exportDirPath, pcoType, whichEndian)
                {
                    ParentForm = parent
                };
                result = lcsk.Verify();
                // Only Verify decides the outcome here; the close result is not folded in.
                lcsk.CloseController();
            }

            if (!result)
            {
                return string.Empty;
            }

            return exportDirPath;
        }
    }
}
