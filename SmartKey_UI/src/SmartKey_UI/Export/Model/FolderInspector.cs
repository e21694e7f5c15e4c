/*
 * Indexes the files at the top level of a folder by lower-cased extension and answers queries for
 * groups of those files. Load must run first: it stores the folder path and fills the extension
 * map that GetFiles, GetFile, GetBinFiles and GetBiosFile read. GetOemInfoFiles and GetOemIniFiles
 * instead scan the folder on disk at each call. GetOemInfoFiles converts every .ooi XML file into
 * an .ini file through the nested OOIFileParser.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using IniParser;
using IniParser.Model;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Checksum;
using System.Globalization;

namespace SmartKey_UI.Export.Model
{
    class FolderInspector
    {
        public static readonly string BinExtension = ".bin";
        public static readonly string BlbExtension = ".blb";
        public static readonly string BlxExtension = ".blx";
        public static readonly string IupExtension = ".iup";
        public static readonly string GrpExtension = ".grp";
        public static readonly string GrtExtension = ".grt";
        public static readonly string DevExtension = ".dev";
        public static readonly string PvtExtension = ".pvt";
        public static readonly string LctExtension = ".lct";
        public static readonly string VV2Extension = ".vv2";
        public static readonly string OoiExtension = ".ooi";

        /// <summary>
        /// Maps a lower-cased extension with its dot (".bin") to the bare file names Load found
        /// with it; a file with no extension goes under the empty key.
        /// </summary>
        private Dictionary<string, List<string>> fileDictionary;
        private string path;

        public FolderInspector()
        {
            fileDictionary = new Dictionary<string, List<string>>();
        }

        public void Load(string path)
        {
            this.path = path;

            fileDictionary.Clear();

            foreach (string filePath in Directory.GetFiles(path))
            {
                // Lower-casing makes "A.BIN" and "b.bin" share one ".bin" key, so lookups must
                // pass lower-case extensions, as the constants here are.
                string extension = Path.GetExtension(filePath).ToLower();
                string fileName = Path.GetFileName(filePath);

                List<string> fileList = null;

                if (!fileDictionary.ContainsKey(extension))
                {
                    fileList = new List<string>();
                    fileDictionary.Add(extension, fileList);
                }
                else
                {
                    fileList = fileDictionary[extension];
                }

                if (!fileList.Contains(fileName))
                {
                    fileList.Add(fileName);
                }
            }
        }

        /// <summary>
        /// Returns the .bin files that IsBiosFile rejects, then the first .blb and the first .blx
        /// file if present; GetBiosFile picks from the same .bin list the opposite way.
        /// </summary>
        public List<string> GetBinFiles()
        {
            List<string> result = new List<string>();

            List<string> files = GetFiles(BinExtension);

            if (files.Count != 0)
            {
                foreach (string file in files)
                {
                    string binFile = Path.Combine(this.path, file);

                    if (!LilliputManager.LilliputUtil.IsBiosFile(binFile))
                    {
                        result.Add(file);
                    }
                }
            }

            var blbFile = GetFile(BlbExtension);
            if (!string.IsNullOrEmpty(blbFile))
            {
                result.Add(blbFile);
            }

            var biosIntegratedImageFile = GetFile(BlxExtension);
            if (!string.IsNullOrEmpty(biosIntegratedImageFile))
            {
                result.Add(biosIntegratedImageFile);
            }
            return result;
        }

        public List<string> GetIupFiles()
        {
            return GetFiles(IupExtension);
        }

        public string GetGrpFile()
        {
            return GetFile(GrpExtension);
        }

        public List<string> GetDevFiles()
        {
            return GetFiles(DevExtension);
        }

        public List<string> GetPvtFiles()
        {
            return GetFiles(PvtExtension);
        }

        public List<string> GetLctFiles()
        {
            return GetFiles(LctExtension);
        }

        /// <summary>
        /// Each call rescans the folder and converts every .ooi file found, so those files are
        /// renamed away and a second call finds only .ooi files added since. Each entry is the new
        /// .ini name, or an empty string for a file with neither OemId nor MachineCode. Any parse
        /// or validation exception propagates and stops the loop, leaving earlier files already
        /// converted.
        /// </summary>
        public List<string> GetOemInfoFiles()
        {
            var ooiFilePaths = Directory.GetFiles(path, "*" + OoiExtension, SearchOption.TopDirectoryOnly);
            if (ooiFilePaths.Length <= 0)
            {
                return new List<string>();
            }

            var ooiFileNames = new List<string>();

            for (int i = 0; i < ooiFilePaths.Length; i++)
            {
                var ooiFilePath = ooiFilePaths[i];

                var ooiFileParser = new OOIFileParser(ooiFilePath);
                var ooiFile = ooiFileParser.Parse();

                ooiFileNames.Add(ooiFile);
            }

            return ooiFileNames;
        }

        public List<string> GetOemIniFiles()
        {
            // Reads the disk rather than the map, so .ini files produced by GetOemInfoFiles after
            // Load are included.
            var iniFilePaths = Directory.GetFiles(path, "*" + OOIFileParser.IniFileExtension, SearchOption.TopDirectoryOnly);
            if (iniFilePaths.Length <= 0)
            {
                return new List<string>();
            }

            var iniFileNames = new List<string>();

            for (int i = 0; i < iniFilePaths.Length; i++)
            {
                var iniFileName = Path.GetFileName(iniFilePaths[i]);
                iniFileNames.Add(iniFileName);
            }

            return iniFileNames;
        }

        /// <summary>
        /// Returns the first name Load recorded for the extension, in the order Directory.GetFiles
        /// gave, or an empty string when there is none.
        /// </summary>
        public string GetFile(string extension)
        {
            List<string> files = GetFiles(extension);

            if (files.Count == 0)
            {
                return string.Empty;
            }

            return files[0];
        }

        /// <summary>
        /// Returns the first .bin file that IsBiosFile accepts, or an empty string when none does
        /// or no .bin file exists.
        /// </summary>
        public string GetBiosFile()
        {
            string result = null;
            List<string> files = GetFiles(BinExtension);

            if (files.Count != 0)
            {
                foreach (string file in files)
                {
                    string binFile = Path.Combine(this.path, file);

                    if (LilliputManager.LilliputUtil.IsBiosFile(binFile))
                    {
                        result = file;
                        break;
                    }
                }
            }

            if (result == null)
            {
                return string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Returns the stored list itself when the extension is known, so changes made by a caller
        /// alter what later calls see; an unknown extension gets a fresh empty list.
        /// </summary>
        public List<string> GetFiles(string extension)
        {
            if (!fileDictionary.ContainsKey(extension))
            {
                return new List<string>();
            }

            return fileDictionary[extension];
        }
        
        /// <summary>
        /// Converts one .ooi XML file into INI form in place: it validates the document, writes an
        /// OEMINFO section over the same file, then renames the file with the .ini extension.
        /// </summary>
        private class OOIFileParser
        {
            private static readonly string CrcAttributeName = "Crc";
            private static readonly string RootPath = "/ApplicationData";
            private static readonly string TenantXPath = "/ApplicationData/Tenant";
            private static readonly string OVOemIdXPath = "/ApplicationData/OverrideOEMData/OemId";
            private static readonly string OVMacCodeXPath = "/ApplicationData/OverrideOEMData/MachineCode";

            private static readonly string OemInfoSection = "OEMINFO";
            private static readonly string OVOemIdKey = "OV_OEM_ID";
            private static readonly string OVMacCodeKey = "OV_MAC_CODE";
            public static readonly string IniFileExtension = ".ini";

            private string ooiFilePath;

            public OOIFileParser(string ooiFilePath)
            {
                this.ooiFilePath = ooiFilePath;
            }

            public string Parse()
            {
                try
                {
                    var doc = new XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the XML are not
                    // fetched.
                    doc.XmlResolver = null;
                    doc.Load(ooiFilePath);

                    var root = doc.SelectSingleNode(RootPath);
                    var tenantNode = doc.SelectSingleNode(TenantXPath);
                    var oemIdNode = doc.SelectSingleNode(OVOemIdXPath);
                    var macCodeNode = doc.SelectSingleNode(OVMacCodeXPath);

                    // Only a missing ApplicationData root counts as a bad file; Tenant, OemId and
                    // MachineCode are each optional.
                    if (root == null)
                    {
                        throw new Exception("OOI_Bad_File");
                    }

                    string tenant = tenantNode == null ? string.Empty : tenantNode.InnerText;
                    string oemId = oemIdNode == null ? null : oemIdNode.InnerText;
                    string macCode = macCodeNode == null ? null : macCodeNode.InnerText;

                    // With neither override present the file is left untouched, keeping its .ooi
                    // name, and an empty string is returned.
                    if (oemId == null && macCode == null)
                    {
                        return string.Empty;
                    }

                    // The CRC is checked only when the root carries a Crc attribute; a file
                    // without that attribute skips the check.
                    if (root.Attributes[CrcAttributeName] != null)
                    {
                        var valid = VerifyOemCrc(oemId, macCode, tenant, root.Attributes[CrcAttributeName].Value);
                        if (!valid)
                        {
                            throw new Exception("OOI_Crc_Err");
                        }
                    }

                    // An empty OemId passes; a non-empty one must be a GUID in 8-4-4-4-12 hex
                    // form, checked before the dashes are removed below.
                    if (!string.IsNullOrEmpty(oemId) && !IsValidGuid(oemId))
                    {
                        throw new Exception("OEMID_Err");
                    }

                    var parser = new FileIniDataParser();
                    var iniData = new IniData();
                    // An empty spacer writes keys as KEY=value, with no spaces around the equals
                    // sign.
                    iniData.Configuration.AssigmentSpacer = string.Empty;
                    iniData.Sections.AddSection(OemInfoSection);

                    if (oemId != null)
                    {
                        // Dashes are dropped, so a 36-character GUID is stored as 32 hex
                        // characters.
                        iniData[OemInfoSection].AddKey(OVOemIdKey, oemId.Replace("-", ""));
                    }

                    if (macCode != null)
                    {
                        iniData[OemInfoSection].AddKey(OVMacCodeKey, macCode);
                    }

                    // The INI content overwrites the .ooi file before the rename; if a file with
                    // the .ini name already exists, File.Move throws after that overwrite has
                    // happened.
                    parser.WriteFile(ooiFilePath, iniData, Encoding.ASCII);

                    var iniFilePath = Path.ChangeExtension(ooiFilePath, IniFileExtension);
                    File.Move(ooiFilePath, iniFilePath);

                    return Path.GetFileName(iniFilePath);
                }
                catch (Exception exp)
                {
                    throw exp;
                }
            }

            private bool IsValidGuid(string strGuid)
            {
                var regex = new Regex(@"^[A-F0-9]{8}(-[A-F0-9]{4}){3}-[A-F0-9]{12}$", RegexOptions.IgnoreCase);
                return regex.IsMatch(strGuid);
            }

            /// <summary>
            /// Feeds the ASCII bytes of tenant, then machine code, then OEM id into one CRC-32,
            /// skipping empty parts. It compares the result with crcValue read as hex; a value that
            /// does not parse as hex fails the check.
            /// </summary>
            private bool VerifyOemCrc(string oemId, string macCode, string tenant, string crcValue)
            {
                var crc = new Crc32();
                if (!string.IsNullOrEmpty(tenant))
                {
                    crc.Update(Encoding.ASCII.GetBytes(tenant));
                }

                if (!string.IsNullOrEmpty(macCode))
                {
                    crc.Update(Encoding.ASCII.GetBytes(macCode));
                }

                if (!string.IsNullOrEmpty(oemId))
                {
                    crc.Update(Encoding.ASCII.GetBytes(oemId));
                }

                long actual;
                return long.TryParse(crcValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out actual) 
                    && actual == crc.Value;
            }
        }
    }
}
