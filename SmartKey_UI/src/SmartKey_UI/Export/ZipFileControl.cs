/*
 * A user control that collects files from a folder and packs them into a zip for one of two
 * destinations, chosen in a combo box. Choosing a folder reloads listSelect. Each change to the
 * file list or to the destination runs validation again, and each change in total size recolours
 * the size label against that destination's limits. Adding a file is cancelled for a .blx file on
 * a little-endian target, and for a second VV2, PVT or LCT file. Export asks for a zip path and
 * runs InvokeLilliput. It then stages the output and a manifest in a temporary folder named after
 * the zip, zips that folder's files and deletes it. All event handlers are attached in OnLoad.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SmartKey_UI.Export.Model;
using SmartKey_UI.UserControls;

namespace SmartKey_UI.Export
{
    public class ZipFileControl : ExportUserControlBase
    {
        /// <summary>
        /// 1048576 bytes is the single limit for tERABox. Both the size label and
        /// FileSizeValidation compare against it with a strict greater-than.
        /// </summary>
        private static readonly long ErrorSizeForTeraBox = 1048576L;
        /// <summary>
        /// Both pCOWeb comparisons are strict, so a total of exactly 1048576 bytes shows no
        /// warning, and exactly 2306867 bytes still counts as a warning rather than an error.
        /// </summary>
        private static readonly long WarngingSizeForPcoWeb = 1048576L; //1M
        private static readonly long ErrorSizeForPcoWeb = 2306867L;//2.2M

        /// <summary>
        /// The limit is compared against the chosen zip name without its extension, so a
        /// 17-character name is rejected before any work starts.
        /// </summary>
        private static readonly int ZipNameMaxLength = 16;

        private ZipUseFor useFor;
        public event EventHandler ZipUseForChanged;

        #region Components
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBoxSetting;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.GroupBox groupBoxChooseFiles;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private FileBrowser folderBrowser;
        private System.Windows.Forms.Label lblDestination;
        private System.Windows.Forms.ComboBox comboBoxDestination;

        #endregion

        /// <summary>
        /// The setter acts only on a real change: it runs OnUseForChanged, which validates again,
        /// recolours the size label and raises ZipUseForChanged.
        /// </summary>
        public ZipUseFor UseFor
        {
            get
            {
                return useFor;
            }
            set
            {
                if (useFor != value)
                {
                    useFor = value;
                    OnUseForChanged(EventArgs.Empty);
                }
            }
        }

        public ZipFileControl()
            : base()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Until OnLoad runs, changes to the destination, the path or the file list trigger no
            // validation or size colouring.
            comboBoxDestination.SelectedIndexChanged += OnComboBoxDestinationSelectedIndexChanged;
            // VV2 files are left out of TotalSelectedFileSize, so they never count toward the size
            // limits below.
            listSelect.TotalSizeExcludeExtensions.Add(FolderInspector.VV2Extension);
            listSelect.FileAdded += (o, ev) => { };
            listSelect.AddingFile += OnAddingFile;
            listSelect.FileRemoved += (o, ev) => { };
            listSelect.FileListChanged += OnFileListChanged;
            folderBrowser.PathChanged += OnPathChanged;
            listSelect.TotalSelectedFileSizeChanged += TotalSelectedFileSizeChanged;
        }

        private void TotalSelectedFileSizeChanged(object sender, EventArgs e)
        {
            // pCOWeb has three bands. For example, 1,500,000 bytes gives a yellow label with a
            // warning, 2,400,000 bytes gives a yellow label with the error text, and 900,000 bytes
            // resets the label to black and clears the info text.
            if (UseFor == ZipUseFor.pCOWeb)
            {
                //+ Warnning 1M < size <= 2.2M
                if (listSelect.TotalSelectedFileSize > WarngingSizeForPcoWeb
                    && listSelect.TotalSelectedFileSize <= ErrorSizeForPcoWeb)
                {
                    listSelect.TotalSizeLabelForeColor = Color.Yellow;
                    listSelect.SetInfo(GetMessageDescription("TotalSizeWarning"));
                }
                //+ Error Size > 2.2M
                else if (listSelect.TotalSelectedFileSize > ErrorSizeForPcoWeb)
                {
                    listSelect.TotalSizeLabelForeColor = Color.Yellow;
                    listSelect.SetInfo(GetMessageDescription("TotalSizeErrorForPcoWeb"));
                }
                else
                {
                    listSelect.TotalSizeLabelForeColor = Color.Black;
                    listSelect.SetInfo(string.Empty);
                }
            }
            else
            {
                //v1.09.2
                if (listSelect.TotalSelectedFileSize > ErrorSizeForTeraBox)
                {
                    listSelect.TotalSizeLabelForeColor = Color.Red;
                    listSelect.SetInfo(GetMessageDescription("TotalSizeErrorForTeraBox"));
                }
                else
                {
                    listSelect.TotalSizeLabelForeColor = Color.Black;
                    listSelect.SetInfo(string.Empty);
                }
            }
        }

        /// <summary>
        /// Setting e.Cancel rejects the file, while e.ShowWarning only decides whether a message
        /// box explains why. The extension is lowercased before each comparison.
        /// </summary>
        private void OnAddingFile(object sender, AddingFileEventArgs e)
        {
            if (Path.GetExtension(e.FileName).ToLower() == FolderInspector.BlxExtension)
            {
                // A .blx file is rejected only when MainForm reports a little-endian target;
                // otherwise it is accepted.
                if (this.MainForm.IsLittleEndian)
                {
                    if (e.ShowWarning)
                        MessageBox.Show(GetMessageDescription("CannotAddBlxFile"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
            else if (Path.GetExtension(e.FileName).ToLower() == FolderInspector.VV2Extension)
            {
                // A duplicate is any selected path whose lowercased text contains the extension
                // string anywhere, not only at the end.
                if (Array.FindIndex(listSelect.FileSelected, s => s.ToLowerInvariant().Contains(FolderInspector.VV2Extension)) != -1)
                {
                    if (e.ShowWarning)
                        MessageBox.Show(GetMessageDescription("VV2AlreadyAdded"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
            else if (Path.GetExtension(e.FileName).ToLower() == FolderInspector.PvtExtension)
            {
                if (Array.FindIndex(listSelect.FileSelected, s => s.ToLowerInvariant().Contains(FolderInspector.PvtExtension)) != -1)
                {
                    if (e.ShowWarning)
                        MessageBox.Show(GetMessageDescription("PVTAlreadyAdded"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
            else if (Path.GetExtension(e.FileName).ToLower() == FolderInspector.LctExtension)
            {
                if (Array.FindIndex(listSelect.FileSelected, s => s.ToLowerInvariant().Contains(FolderInspector.LctExtension)) != -1)
                {
                    if (e.ShowWarning)
                        MessageBox.Show(GetMessageDescription("LCTAlreadyAdded"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
        }

        private void OnPathChanged(object sender, FileBrowser.PathChangedEventArgs e)
        {
            // Clearing first means the files of a previously chosen folder never mix with the new
            // folder's files.
            listSelect.ResetAll(); //Build Filter List, Clean files
            listSelect.LoadFiles(e.Path, AllFilters()); //Build all filters
            PerformValidation();
        }

        private void OnFileListChanged(object sender, EventArgs e)
        {
            PerformValidation();
        }

        /// <summary>
        /// The order is validation, then size recolouring, then outside subscribers. The size
        /// handler is called with null arguments, which it never reads.
        /// </summary>
        protected virtual void OnUseForChanged(EventArgs e)
        {
            PerformValidation();
            TotalSelectedFileSizeChanged(null, null);
            if (ZipUseForChanged != null)
                ZipUseForChanged(this, e);
        }

        protected override void TranslateUIText()
        {
            lblDestination.Text = GetUIText("ZipFile", "Label", "Destination");
            folderBrowser.Title = GetUIText("ZipFile", "FileBrowser", "Title");
            // The combo items are rebuilt on each translation. Each Entry carries the enum's int
            // value, which OnComboBoxDestinationSelectedIndexChanged casts back to ZipUseFor.
            Entry.Set(comboBoxDestination, new List<Entry> { 
                new Entry(GetUIText("ZipFile", "ComboBox", "PcoWeb"), (int)ZipUseFor.pCOWeb),
                new Entry(GetUIText("ZipFile", "ComboBox", "TeraBox"), (int)ZipUseFor.tERABox),
            });
            listSelect.lblFileListText = GetUIText("General", "ListSelect", "FileList");
            listSelect.lblFileSelectedText = GetUIText("General", "ListSelect", "FileSelected");
            listSelect.TotalSizeText = GetUIText("General", "ListSelect", "TotalSize");
            listSelect.cbxAllFilesText = GetUIText("General", "ListSelect", "AllFiles");
            groupBoxChooseFiles.Text = GetUIText("General", "GroupBox", "ChooseFiles");
        }

        protected override void PerformValidation()
        {
            // Messages from all three checks are gathered into one list and passed on even when
            // the list is empty.
            List<string> messages = new List<string>();

            SelectedFileValidation(messages, 0);
            FileSizeValidation(messages);
            BlxFileValidation(messages);

            OnCustomValidated(new CustomValidateEventArgs(messages));
        }

        /// <summary>
        /// Only tERABox adds a validation message for size; pCOWeb sizes affect only the label and
        /// the info text.
        /// </summary>
        private void FileSizeValidation(List<string> messages)
        {
            //v1.09.2: = 1M
            if (UseFor == ZipUseFor.tERABox &&
                listSelect.TotalSelectedFileSize > ErrorSizeForTeraBox)
            {
                string msg = GetMessageDescription("ZipMaxSizeError");
                messages.Add(msg);
            }
        }

        protected override void ResetUIText()
        {
            // Clears both the file list and the chosen folder.
            listSelect.ResetAll(); //Build Filter List, Clean files
            folderBrowser.Reset();
        }
        protected override void Reset()
        {
            // Selecting the first entry can update UseFor through the SelectedIndexChanged handler
            // once OnLoad has attached it. An empty combo box is left alone.
            if (comboBoxDestination.Items.Count > 0)
                comboBoxDestination.SelectedIndex = 0;
        }

        /// <summary>
        /// isLittleEndian and codePCOType go to InvokeLilliput, while pcoType and pcoModel go only
        /// into the manifest.
        /// </summary>
        public override void Export(bool isLittleEndian, string pcoType, ushort codePCOType, string pcoModel)
        {
            using (SaveFileDialog sfDialog = new SaveFileDialog()
            {
                Filter = "zip files (*.zip)|*.zip|All files (*.*)|*.*"
            })
            if (sfDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //Get zip name
                string zipName = sfDialog.FileName;
                // For example, "C:\out\MyLibrary.zip" gives "MyLibrary", which has 9 characters
                // and passes the limit.
                string libName = Path.GetFileNameWithoutExtension(zipName);

                if (libName.Length > ZipNameMaxLength)
                {
                    MessageBox.Show(GetMessageDescription("ZipNameMaxLengthError"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //Invoke Lilliput
                string lilOutput = InvokeLilliput(isLittleEndian, codePCOType, LilliputFor.Zip);
                // If Lilliput produced no output directory, the export ends without any message.
                if (Directory.Exists(lilOutput))
                {
                    OneTool.CommonLibraries.ZipLibraryWrapper.ZipLibraryWrapper ziper =
                        new OneTool.CommonLibraries.ZipLibraryWrapper.ZipLibraryWrapper();
                    // The staging folder sits in the system temp path and takes the zip's base
                    // name, for example %TEMP%\MyLibrary.
                    string tempPref = Path.Combine(Path.GetTempPath(), libName);

                    #region Make Directory and file for zip file
                    //LIL output, don't remove binary
                    FileMaker fm = new FileMaker(lilOutput, tempPref);
                    fm.Build(false);

                    // This first listing tells ManifestMaker which files are staged.
                    List<string> pfUploaded = new List<string>(Directory.GetFiles(tempPref));

                    //Make Manifest File
                    ManifestMaker manifest = new ManifestMaker(tempPref, pcoType, pcoModel, pfUploaded, this);
                    manifest.SaveManifest();

                    //Get list of files
                    pfUploaded = new List<string>(Directory.GetFiles(tempPref));
                    List<string> fileUploaded = new List<string>();
                    foreach (string file in pfUploaded)
                    {
                        // Only bare file names are passed to Zip, which receives tempPref as the
                        // folder they live in.
                        fileUploaded.Add(Path.GetFileName(file));
                    }
                    #endregion

                    #region v1.09.2: Zip file
                    ziper.Zip(zipName, tempPref, fileUploaded.ToArray());
                    #endregion
                    // The temp folder only stages the zip's files.
                    ExportUtil.DeleteDirecotry(tempPref);

                    //Inform
                    string susccess = string.Format(GetMessageDescription("ExportZipFileSuccess"), zipName);
                    MessageBox.Show(susccess, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        private void OnComboBoxDestinationSelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection skips the UseFor update but still validates. When UseFor does
            // change, its setter has already validated once, so validation runs twice.
            if (comboBoxDestination.SelectedItem != null)
                UseFor = (ZipUseFor)(comboBoxDestination.SelectedItem as Entry).Value;
            PerformValidation();
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxSetting = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDestination = new System.Windows.Forms.Label();
            this.comboBoxDestination = new System.Windows.Forms.ComboBox();
            this.groupBoxChooseFiles = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.folderBrowser = new SmartKey_UI.Export.FileBrowser();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxSetting.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBoxChooseFiles.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // listSelect
            // 
            this.listSelect.AutoSelectNext = true;
            this.listSelect.cbxAllFilesVisible = false;
            this.listSelect.checkBoxHeight = 412;
            this.listSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listSelect.listBox1Height = 277;
            this.listSelect.listBox2Height = 277;
            this.listSelect.Location = new System.Drawing.Point(0, 40);
            this.listSelect.Margin = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.listSelect.ShowTotalSize = true;
            this.listSelect.Size = new System.Drawing.Size(759, 321);
            this.listSelect.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupBoxSetting, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxChooseFiles, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(765, 450);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // groupBoxSetting
            // 
            this.groupBoxSetting.Controls.Add(this.tableLayoutPanel2);
            this.groupBoxSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSetting.Location = new System.Drawing.Point(0, 0);
            this.groupBoxSetting.Margin = new System.Windows.Forms.Padding(0);
            this.groupBoxSetting.Name = "groupBoxSetting";
            this.groupBoxSetting.Padding = new System.Windows.Forms.Padding(0);
            this.groupBoxSetting.Size = new System.Drawing.Size(765, 52);
            this.groupBoxSetting.TabIndex = 0;
            this.groupBoxSetting.TabStop = false;
            this.groupBoxSetting.Text = "Setting";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.lblDestination, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxDestination, 2, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(765, 39);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // lblDestination
            // 
            this.lblDestination.AutoSize = true;
            this.lblDestination.Location = new System.Drawing.Point(10, 9);
            this.lblDestination.Margin = new System.Windows.Forms.Padding(0, 9, 3, 0);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new System.Drawing.Size(60, 13);
            this.lblDestination.TabIndex = 0;
            this.lblDestination.Text = "Destination";
            // 
            // comboBoxDestination
            // 
            this.comboBoxDestination.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDestination.FormattingEnabled = true;
            this.comboBoxDestination.Location = new System.Drawing.Point(110, 3);
            this.comboBoxDestination.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.comboBoxDestination.Name = "comboBoxDestination";
            this.comboBoxDestination.Size = new System.Drawing.Size(209, 21);
            this.comboBoxDestination.TabIndex = 1;
            // 
            // groupBoxChooseFiles
            // 
            this.groupBoxChooseFiles.Controls.Add(this.tableLayoutPanel3);
            this.groupBoxChooseFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxChooseFiles.Location = new System.Drawing.Point(0, 61);
            this.groupBoxChooseFiles.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.groupBoxChooseFiles.Name = "groupBoxChooseFiles";
            this.groupBoxChooseFiles.Size = new System.Drawing.Size(765, 386);
            this.groupBoxChooseFiles.TabIndex = 1;
            this.groupBoxChooseFiles.TabStop = false;
            this.groupBoxChooseFiles.Text = "Choose Files";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.folderBrowser, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.listSelect, 0, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(759, 367);
            this.tableLayoutPanel3.TabIndex = 0;
            this.tableLayoutPanel3.Controls.SetChildIndex(this.listSelect, 0);
            this.tableLayoutPanel3.Controls.SetChildIndex(this.folderBrowser, 0);
            // 
            // folderBrowser
            // 
            this.folderBrowser.Filter = null;
            this.folderBrowser.IsReadOnly = false;
            this.folderBrowser.Location = new System.Drawing.Point(10, 5);
            this.folderBrowser.Margin = new System.Windows.Forms.Padding(10, 5, 4, 5);
            this.folderBrowser.Mode = SmartKey_UI.Export.FileBrowser.BrowserMode.Folder;
            this.folderBrowser.Name = "folderBrowser";
            this.folderBrowser.SelectedPath = "";
            this.folderBrowser.Size = new System.Drawing.Size(306, 29);
            this.folderBrowser.TabIndex = 0;
            this.folderBrowser.TextBoxWidth = 175;
            this.folderBrowser.Title = "Directory";
            // 
            // ZipFileControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZipFileControl";
            this.Size = new System.Drawing.Size(765, 450);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBoxSetting.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBoxChooseFiles.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
