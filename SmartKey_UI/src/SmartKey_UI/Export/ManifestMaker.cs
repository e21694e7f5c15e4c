/*
 * Writes an INI-style manifest named Manifest.dsc that describes an export: a fixed version and a
 * timestamp, the export kind and controller settings, and the names of the files to include. The
 * export control decides both the Setting keys and the output folder. AutoRunControl adds transfer
 * details, and any other control is read as a ZipFileControl. SaveManifest can be called at any
 * time after construction and reads the file list as it is at that moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using IniParser;
using IniParser.Model;
namespace SmartKey_UI.Export
{
    public class ManifestMaker
    {
        private const string MANIFEST_FILENAME = "Manifest.dsc";
        private const string SECTION_INFO = "Information";
        private const string SECTION_SETTING = "Setting";
        private const string SECTION_FILES = "Files";
        private string targetFolder;
        private string pCOType;
        private string pCOModel;
        private List<string> files;
        private ExportUserControlBase exportControl;
        /// <summary>
        /// The file list is kept by reference, so entries added to it before SaveManifest still
        /// appear in the manifest.
        /// </summary>
        public ManifestMaker(string targetFolder, string pCOType, string pCOModel, List<string> files, ExportUserControlBase exportControl)
        {
            this.targetFolder = targetFolder;
            this.pCOType = pCOType;
            this.pCOModel = pCOModel;     
            this.files = files;
            this.exportControl = exportControl;
        }

        public void SaveManifest()
        {
            FileIniDataParser parser = new FileIniDataParser();
            IniData data = new IniData();
            string folder = targetFolder;

            // Remove default spacer
            data.Configuration.AssigmentSpacer = string.Empty;

            // Information section
            data.Sections.AddSection(SECTION_INFO);
            // Version is always written as 1.0.0; Time is local time as day-month-year with a
            // 24-hour clock.
            data[SECTION_INFO].AddKey("Version", new Version(1, 0, 0).ToString());
            data[SECTION_INFO].AddKey("Time", DateTime.Now.ToString("dd-MM-yyyy HH:mm"));

            // Setting section
            data.Sections.AddSection(SECTION_SETTING);
            data[SECTION_SETTING].AddKey("Export", exportControl is AutoRunControl ? "Autorun" : "Zip File");
            data[SECTION_SETTING].AddKey("pCOType", pCOType);
            data[SECTION_SETTING].AddKey("pCOModel", pCOModel);
            if (exportControl is AutoRunControl)
            {
                AutoRunControl control = exportControl as AutoRunControl;
                data[SECTION_SETTING].AddKey("Mode", control.TransferMode.ToString());
                data[SECTION_SETTING].AddKey("Function", control.Function.ToString());
                data[SECTION_SETTING].AddKey("Description",control.Descritpion);
                data[SECTION_SETTING].AddKey("Folder Name", control.Folder);
                // For autorun, the manifest goes into the named subfolder. That folder is not
                // created here, and the stored target folder stays as given.
                folder = Path.Combine(targetFolder, control.Folder);
            }
            else
            {
                // Any export control other than AutoRunControl must be a ZipFileControl, otherwise
                // the cast yields null and this line throws.
                data[SECTION_SETTING].AddKey("Mode",(exportControl as ZipFileControl).UseFor.ToString());
            }

            // Files section
            data.Sections.AddSection(SECTION_FILES);
            int i;
            for (i = 0; i < files.Count;i++) 
            {
                // Keys are the zero-based indices and values drop the directory, so
                // ["C:\out\a.bin", "b.iup"] becomes 0=a.bin and 1=b.iup, with no spaces around the
                // equals sign.
                data[SECTION_FILES].AddKey(i.ToString(), Path.GetFileName(files[i]));
            }
            
            // Write file to disk
            parser.WriteFile(Path.Combine(folder, MANIFEST_FILENAME), data, Encoding.UTF8);
        }
    }
}
