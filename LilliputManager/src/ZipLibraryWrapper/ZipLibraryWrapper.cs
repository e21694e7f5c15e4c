using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace OneTool.CommonLibraries.ZipLibraryWrapper
{
    /// <summary>
    /// Zips and unzips folders through SharpZipLib.
    /// </summary>
    public class ZipLibraryWrapper
    {
        /// <summary>
        /// Extracts every entry of zipFile into folder, creating the folder.
        /// </summary>
        public void UnZip(string zipFile, string folder)
        {
            Directory.CreateDirectory(folder);
            new FastZip().ExtractZip(zipFile, folder, null);
        }

        /// <summary>
        /// Writes zipFile with the given files; the names are relative to folder.
        /// </summary>
        public void Zip(string zipFile, string folder, string[] fileNames)
        {
            using (ZipFile zip = ZipFile.Create(zipFile))
            {
                zip.BeginUpdate();
                foreach (string fileName in fileNames)
                {
                    zip.Add(Path.Combine(folder, fileName), fileName);
                }
                zip.CommitUpdate();
            }
        }
    }
}
