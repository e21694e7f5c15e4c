/*
 * Prepares a Lilliput run for a OneTool project. It builds a working copy of the project's
 * Bin\Target layout under APPDATA_ONETOOL_PATH and registers managers for the supported files in
 * the project binaries folder and for every file in the plan folders listed by a PTH file.
 * Initialize runs from the constructor and fixes the folder layout before any manager is added. On
 * close, CloseController either saves a report when diagnostics hold errors, or copies the working
 * Bin\Target over the source Bin\Target and deletes the working solution folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using LilliputManager.Diagnostic;
using LilliputManager.Translate;

namespace LilliputManager
{
    public class LilliputControllerOneTool : LilliputControllerBase
    {
        public static readonly string PTH_EXTENSION = "*.PTH";
        /// <summary>
        /// Search patterns for the project binaries folder only; files there with other extensions
        /// get no manager, and plan folders are not filtered by these patterns.
        /// </summary>
        public static readonly string[] SUPPORTED_EXTENSION = new string[] { "*.blb", "*.iup", "*.dev", "*.grp", "*.grt", "*.pvt", "*.lct", "*.vv2" };

        private readonly string _solutionName;
        private readonly string _projectName;

        public string SourceProjectBinariesFolderPath { get; private set; }
        public string SolutionTemporaryFolder { get; private set; }
        public string BinTargetTemporaryFolder { get; private set; }
        public string ApplicationBinTemporaryFolder { get; private set; }
        /// <summary>
        /// True only after a single PTH file was found and gave at least one plan folder;
        /// PlanFolderPaths is set only in that case.
        /// </summary>
        public bool ExistPlanFolders { get; private set; }
        public string PthFilePath { get; private set; }
        public string[] PlanFolderPaths { get; private set; }

        /// <param name="sourceProjectBinariesFolderPath">
        /// Source project binaries folder
        /// Example: APP_DATA_PATH\Header_Onetool_New\SoluzioneProva\Bin\Target\ProvaDebug
        /// </param>
        public LilliputControllerOneTool(string sourceProjectBinariesFolderPath,
            string solutionName,
            string projectName,
            string pcoType,
            byte coreType)
            : base(
                Directory.GetFiles(sourceProjectBinariesFolderPath),
                sourceProjectBinariesFolderPath,
                LilliputUtil.GetPCOTypeValue(pcoType),
                coreType)
        {
            if (string.IsNullOrEmpty(sourceProjectBinariesFolderPath))
            {
                throw new ArgumentNullException("SourceProjectBinariesFolderPath must not be empty or null.");
            }

            this.SourceProjectBinariesFolderPath = sourceProjectBinariesFolderPath;
            this._solutionName = solutionName;
            this._projectName = projectName;

            // Initialize is called last because it reads the folder path and the solution and
            // project names set just above.
            this.Initialize();
        }

        /// <summary>
        /// Concatenates the results for each pattern in pattern order; a file matching several
        /// patterns would appear once per matching pattern.
        /// </summary>
        public static string[] GetFiles(string path, string[] patterns, SearchOption opt)
        {
            List<string> res = new List<string>();
            foreach (string pat in patterns)
            {
                res.AddRange(Directory.GetFiles(path, pat, opt));
            }

            return res.ToArray();
        }

        public override CallingContext Context
        {
            get { return CallingContext.Onetool; }
        }

        /// <summary>
        /// With errors, only a report is saved and the working folders stay. Otherwise the working
        /// Bin\Target is copied back and, only if that copy succeeds, the solution working folder
        /// is deleted. False is returned only when the copy fails.
        /// </summary>
        public override bool CloseController()
        {
            this.ReleaseProgressBarDialog();
            bool copyATIResult = true;
            if (this.ManagerDiagnosticsHasErrors())
            {
                this.SaveReport(this.GetReportPathByContext());
            }
            else
            {
                copyATIResult = this.CopyFilesFromTemporaryFolderToDestinationFolder(this.BinTargetTemporaryFolder);
                if (!copyATIResult)
                {
                    return false;
                }
                this.DeleteTemporaryFolder(this.SolutionTemporaryFolder);
            }

            return true;
        }

        protected override void Initialize()
        {
            this.SetTemporaryPaths();
            // Deleting the whole solution working folder first keeps files from an earlier run out
            // of the later copy back.
            this.DeleteTemporaryFolder(this.SolutionTemporaryFolder);
            this.CreateTemporaryFolder(this.ApplicationBinTemporaryFolder);

            //Init this._managers with *.blb *.iup..etc
            string[] matches = GetFiles(this.SourceProjectBinariesFolderPath, SUPPORTED_EXTENSION, SearchOption.TopDirectoryOnly);
            this.AddManager(matches, ApplicationBinTemporaryFolder);

            //Check PTH file
            this.ExistPlanFolders = this.ManagePTHFile();

            if (this.ExistPlanFolders)
            {
                for (int i = 0; i < this.PlanFolderPaths.Length; i++)
                {
                    //Create Folder for plan
                    string targetPlanTemporaryFolder = Path.Combine(this.BinTargetTemporaryFolder, this.PlanFolderPaths[i]);
                    this.CreateTemporaryFolder(targetPlanTemporaryFolder);

                    //Obtain source plan1 folder path
                    string sourcePlanFolderPath = Path.Combine(Directory.GetParent(this.SourceProjectBinariesFolderPath).FullName, this.PlanFolderPaths[i]);

                    //Init this.managers with *.blb *.iup..etc
                    this.AddManager(Directory.GetFiles(sourcePlanFolderPath), targetPlanTemporaryFolder);
                }
            }
            
            // Both calls come after every manager has been added, plan folders included.
            this.SetPercentInterval();
            this.InitializePcoNameMap();
        }

        private void SetTemporaryPaths()
        {
            // With solution "S" and project "P" the paths are APPDATA_ONETOOL_PATH\S, then
            // ...\S\Bin\Target and ...\S\Bin\Target\P. This mirrors the source layout, so the copy
            // back in CloseController lands each file in the matching source folder.
            this.SolutionTemporaryFolder = String.Format("{0}\\{1}", APPDATA_ONETOOL_PATH, this._solutionName);
            this.BinTargetTemporaryFolder = String.Format("{0}\\{1}", this.SolutionTemporaryFolder, "Bin\\Target");
            this.ApplicationBinTemporaryFolder = String.Format("{0}\\{1}", this.BinTargetTemporaryFolder, this._projectName);
        }

        // Metodi per scansionare il file PTH e le subdirectory di file

        private bool ManagePTHFile()
        {
            //Get PTH path from original project bin folder
            bool res = this.GetPTHFilePath();
            // A missing PTH file means there are no plan folders and is not an error.
            if (!res)
            {
                return false;
            }

            //Get plan paths
            res = this.GetFolderPathsFromPTH();
            return res;
        }

        private bool GetPTHFilePath()
        {
            //Get PTH path from original project bin folder
            string[] pths = Directory.GetFiles(this.SourceProjectBinariesFolderPath, PTH_EXTENSION);
            if (pths == null || pths.Length == 0)
            {
                return false;
            }

            // More than one PTH file in the binaries folder throws instead of one being picked.
            if (pths.Length != 1)
            {
                throw new InvalidProgramException("Impossible to have more than 1 PTH file inside the project bin folder.");
            }

            this.PthFilePath = pths[0];
            return true;
        }

        private bool GetFolderPathsFromPTH()
        {
            // The reader detects the encoding from a byte order mark when one is present; with
            // XmlResolver null, no external resources are fetched while loading.
            using (StreamReader sr = new StreamReader(this.PthFilePath, true))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(sr);
                // Selects entry elements at any depth; each is read through its value attribute.
                XmlNodeList nodeList = doc.SelectNodes("//entry");
                List<String> folderPath = new List<string>();
                if (nodeList.Count > 0)
                {
                    foreach (XmlNode node in nodeList)
                    {
                        // Leading and trailing backslashes are trimmed and the last part is
                        // dropped: "\\Plan1\\file.bin\\" gives "Plan1". A value with no inner
                        // backslash throws. A folder named by several entries is listed once.
                        var rawValue = node.Attributes["value"].Value.TrimStart(@"\".ToCharArray());
                        var path = rawValue.TrimEnd(@"\".ToCharArray());
                        var folder = path.Substring(0, path.LastIndexOf(@"\"));
                        if (!folderPath.Contains(folder))
                        {
                            folderPath.Add(folder);
                        }
                    }
                }
                else
                {
                    // A PTH file without entries throws, so a true result always comes with at
                    // least one plan folder.
                    throw new InvalidProgramException("Impossible to have none bin paths inside the PTH file.");
                }

                this.PlanFolderPaths = folderPath.ToArray();
            }
            return true;
        }

        // Metodi per spostare i file dalle directory di lavoro (temporanee) a quelle dell'oggetto (originali)
        
        protected override bool CopyFilesFromTemporaryFolderToDestinationFolder(string temporaryFolder)
        {
            try
            {
                // The target is the parent of the project binaries folder, the source Bin\Target
                // in the sample layout; any exception turns into false.
                string sourcePath = Directory.GetParent(this.SourceProjectBinariesFolderPath).FullName;
                return DeepCopyFolder(temporaryFolder, sourcePath);
            }
            catch (Exception)
            {
                return false;
            }
        }      

        protected override void CreateTemporaryFolder(string temporaryFolder)
        {
            // Each working folder is deleted before it is created, so it starts empty.
            this.DeleteTemporaryFolder(temporaryFolder);
            base.CreateTemporaryFolder(temporaryFolder);
        }

        /// <summary>
        /// Recursively copies files, overwriting existing ones and skipping .log files in any
        /// letter case. Returns false when the source folder is missing, a subfolder copy fails or
        /// any exception occurs.
        /// </summary>
        protected static bool DeepCopyFolder(string sourceFolder, string targetFolder)
        {
            try
            {
                if (!Directory.Exists(sourceFolder))
                {
                    return false;
                }

                string[] files = Directory.GetFiles(sourceFolder);
                for (int i = 0; i < files.Length; i++)
                {
                    string fileName = Path.GetFileName(files[i]);
                    var ext = Path.GetExtension(files[i]);
                    if (ext.ToLowerInvariant() == ".log")
                    {
                        //Not manage log
                        continue;
                    }

                    string destFile = Path.Combine(targetFolder, fileName);
                    File.Copy(files[i], destFile, true);
                }

                // Each subfolder's target path replaces the source prefix with the target folder:
                // <working Bin\Target>\Plan1 becomes <source Bin\Target>\Plan1.
                string[] dirs = Directory.GetDirectories(sourceFolder);
                for (int i = 0; i < dirs.Length; i++)
                {
                    // Target subfolders are not created here, so copying into a subfolder that
                    // does not exist fails, and so does the whole copy.
                    if (!DeepCopyFolder(dirs[i], dirs[i].Replace(sourceFolder, targetFolder)))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
