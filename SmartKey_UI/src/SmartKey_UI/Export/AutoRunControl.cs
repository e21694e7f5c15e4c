/*
 * Lets the user choose a transfer mode and a function, pick files from a directory plus an
 * optional BIOS file, and export them as an autorun package to a folder the user picks. The mode
 * combo box fills the function combo box. The TransferMode and Function setters then raise change
 * handlers, and each handler clears all inputs and re-validates. Every input change ends in
 * PerformValidation, which gathers error messages and reports them through OnCustomValidated. On
 * Upload, Export has Lilliput produce a source folder, copies it into dir\Folder, scans the result
 * with the FolderInspector, writes autorun.txt and saves a manifest. On Download, Export writes
 * only autorun.txt. OnLoad must run before any path or combo event is handled, because it attaches
 * the handlers and creates the inspector and the filter table.
 */
namespace SmartKey_UI.Export
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// User control for export SK files. 
    /// </summary>
    public class AutoRunControl : ExportUserControlBase
    {
        #region Constants

        /// <summary>
        /// Compared only against the typed text length, never the placeholder. "MyFolder" has 8
        /// characters and passes; a 9-character name fails.
        /// </summary>
        private static readonly int MaxFolderNameLength = 8;
        /// <summary>
        /// Upper bound on typed description length: 18 characters pass, 19 add
        /// DescriptionMaxLengthError.
        /// </summary>
        private static readonly int MaxDescriptionLength = 18;
        /// <summary>
        /// Written to the root of the chosen export directory, beside the generated folder rather
        /// than inside it.
        /// </summary>
        private static readonly string AutoRunFile = "autorun.txt";

        #endregion

        #region Fields

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBoxSettings;
        private PlaceholderTextBox txtFolder;
        private PlaceholderTextBox txtDescription;
        private Label lblFolder;
        private Label lblDescription;
        private ComboBox comboBoxFunction;
        private ComboBox comboBoxMode;
        private Label lblMode;
        private GroupBox groupBoxChooseFiles;
        private GroupBox groupBoxBios;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private FileBrowser directoryBrowser;
        private FileBrowser biosPath;
        private CheckBox checkBoxBios;
        private Label lblFunction;
        private ErrorProvider errorProvider;

        /// <summary>
        /// Backing field for TransferMode. It keeps the enum's default value until OnLoad assigns
        /// Upload.
        /// </summary>
        private SmartKey_UI.Export.Model.TransferMode mode;
        private SmartKey_UI.Export.Model.Function function;
        /// <summary>
        /// Created in OnLoad and reloaded from the generated folder on each upload export. Its
        /// getters feed both the autorun text and the manifest.
        /// </summary>
        private SmartKey_UI.Export.Model.FolderInspector inspector;
        /// <summary>
        /// File filter per function. It only has keys for UploadApplication and UploadDev;
        /// OnPathChanged reads it only while the mode is Upload.
        /// </summary>
        private Dictionary<SmartKey_UI.Export.Model.Function, string> filters;

        #endregion

        #region Events
        /// <summary>
        /// Trnasfer mode change event.
        /// </summary>
        public event EventHandler TransferModeChanged;

        /// <summary>
        /// Function change event.
        /// </summary>
        public event EventHandler FunctionChanged;

        #endregion

        #region Properties
        /// <summary>
        /// Get selected files.
        /// </summary>
        public override string[] SelectedFiles
        {
            // The BIOS path is appended after the base list only when the BIOS box is checked and
            // a path is set. With the box unchecked, a leftover path is ignored.
            get
            {
                var fileList = new List<string>(base.SelectedFiles);

                if (this.checkBoxBios.Checked)
                {
                    if (!string.IsNullOrEmpty(this.biosPath.SelectedPath))
                    {
                        fileList.Add(this.biosPath.SelectedPath);
                    }
                }

                return fileList.ToArray();
            }
        }

        /// <summary>
        /// Gets the function.
        /// </summary>
        public SmartKey_UI.Export.Model.Function Function
        {
            get
            {
                return this.function;
            }

            // Raises OnFunctionChanged only on a real change, so selecting the same function again
            // does not wipe the user's inputs.
            private set
            {
                if (this.function != value)
                {
                    this.function = value;
                    this.OnFunctionChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets the transfer mode.
        /// </summary>
        public SmartKey_UI.Export.Model.TransferMode TransferMode
        {
            get
            {
                return this.mode;
            }

            // Same change-only rule as Function: assigning the current mode fires no event and
            // triggers no reset.
            private set
            {
                if (this.mode != value)
                {
                    this.mode = value;
                    this.OnTransferModeChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets the description text.
        /// </summary>
        public string Descritpion
        {
            // Falls back to the placeholder ("My Autorun") when the box is empty, so an untouched
            // field still exports a description. DescriptionValidation never measures the
            // placeholder.
            get
            {
                if (!string.IsNullOrEmpty(this.txtDescription.Text)) //// If not empty
                {
                    return this.txtDescription.Text;
                }
                else //// Else get placeholder text
                {
                    return this.txtDescription.PlaceholderText;
                }
            }
        }

        /// <summary>
        /// Gets the folder name.
        /// </summary>
        public string Folder
        {
            // Empty text yields the placeholder "MyFolder". ExportUpload combines this value with
            // the chosen directory to name the output folder.
            get
            {
                if (!string.IsNullOrEmpty(this.txtFolder.Text)) //// If not empty
                {
                    return this.txtFolder.Text;
                }
                else //// Else get placeholder text
                {
                    return this.txtFolder.PlaceholderText;
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AutoRunControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Hooks up the event handlers and sets up the file filters.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Handlers are attached here rather than in the constructor. This means none of them
            // run for property changes made in InitializeComponent.
            base.OnLoad(e);

            this.comboBoxMode.SelectedIndexChanged += new EventHandler(this.OnComboBoxModeChanged);
            this.comboBoxFunction.SelectedIndexChanged += new EventHandler(this.OnComboBoxFunctionChanged);
            this.directoryBrowser.PathChanged += new EventHandler<FileBrowser.PathChangedEventArgs>(this.OnPathChanged);
            // Registers the VV2 extension with the list's TotalSizeExcludeExtensions collection.
            this.listSelect.TotalSizeExcludeExtensions.Add(Model.FolderInspector.VV2Extension);
            this.listSelect.FileAdded += new EventHandler(
                delegate(object o, EventArgs ev)
                {
                }
            );

            this.listSelect.FileRemoved += new EventHandler(
                delegate(object o, EventArgs ev)
                {
                }
           );


            this.listSelect.FileListChanged += new EventHandler(this.OnFileListChanged);
            this.listSelect.AddingFile += new EventHandler<SmartKey_UI.UserControls.AddingFileEventArgs>(this.OnAddingFile);
            this.txtFolder.TextChanged += new EventHandler(this.OnFolderNameChanged);
            this.txtDescription.TextChanged += new EventHandler(this.OnDescriptionChanged);
            this.checkBoxBios.CheckedChanged += new EventHandler(this.OnCheckBoxBiosCheckedChanged);
            this.biosPath.PathChanged += new EventHandler<FileBrowser.PathChangedEventArgs>(this.OnBiosPathChanged);

            // The BIOS browser stays disabled until the BIOS check box is ticked;
            // OnCheckBoxBiosCheckedChanged toggles it.
            this.biosPath.Enabled = false;
            // Goes through the setter, so OnTransferModeChanged (reset and validation) runs here
            // only if mode did not already hold Upload.
            this.TransferMode = Model.TransferMode.Upload;
            this.inspector = new Model.FolderInspector();
            // UploadApplication takes the base class's full filter. UploadDev takes only the dev
            // and VV2 extensions, joined with "|" in the same form OnPathChanged uses to append
            // OOI.
            this.filters = new Dictionary<Model.Function, string>()
            {
                { Model.Function.UploadApplication, this.AllFilters() },
                { Model.Function.UploadDev, 
                    string.Join("|", new string[] 
                    { 
                        Model.FolderInspector.DevExtension, 
                        Model.FolderInspector.VV2Extension
                    })  
                }
            };
        }

        /// <summary>
        /// Dispose the resources manually.
        /// </summary>
        /// <param name="disposing">true if resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Do validation before a file is added.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddingFile(object sender, SmartKey_UI.UserControls.AddingFileEventArgs e)
        {
            // We don't allow adding BLX file in little endian PC.
            if (Path.GetExtension(e.FileName).ToLower() == Model.FolderInspector.BlxExtension)
            {
                // A BLX file is rejected only on a little-endian PC. On other PCs the method
                // returns without cancelling, and the file is added.
                if (this.MainForm.IsLittleEndian)
                {
                    if (e.ShowWarning)
                    {
                        MessageBox.Show(
                            this.GetMessageDescription("CannotAddBlxFile"),
                            string.Empty,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }

                    // Cancel is set whether or not a warning was shown. ShowWarning only controls
                    // the message box.
                    e.Cancel = true;
                }

                return;
            }

            // We only allow adding one VV2 file.
            if (Path.GetExtension(e.FileName).ToLower() == Model.FolderInspector.VV2Extension)
            {
                // Any already selected path whose lowercased text contains the VV2 extension
                // counts as present, so a second VV2 file is refused.
                if (Array.FindIndex(
                    this.listSelect.FileSelected,
                    (s) => { return s.ToLowerInvariant().Contains(Model.FolderInspector.VV2Extension); }) != -1)
                {
                    if (e.ShowWarning)
                    {
                        MessageBox.Show(
                            this.GetMessageDescription("VV2AlreadyAdded"),
                            string.Empty,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }

                    e.Cancel = true;
                }

                // Each extension branch returns, so a file is tested by at most one rule.
                // Extensions not listed here are always allowed.
                return;
            }

            // We only allow adding one PVT file.
            if (Path.GetExtension(e.FileName).ToLower() == Model.FolderInspector.PvtExtension)
            {
                if (Array.FindIndex(
                  this.listSelect.FileSelected,
                  (s) => { return s.ToLowerInvariant().Contains(Model.FolderInspector.PvtExtension); }) != -1)
                {
                    if (e.ShowWarning)
                    {
                        MessageBox.Show(
                            this.GetMessageDescription("PVTAlreadyAdded"),
                            string.Empty,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }

                    e.Cancel = true;
                }

                return;
            }

            // We only allow adding one LCT file.
            if (Path.GetExtension(e.FileName).ToLower() == Model.FolderInspector.LctExtension)
            {
                if (Array.FindIndex(
                  this.listSelect.FileSelected,
                  (s) => { return s.ToLowerInvariant().Contains(Model.FolderInspector.LctExtension); }) != -1)
                {
                    if (e.ShowWarning)
                    {
                        MessageBox.Show(
                            this.GetMessageDescription("LCTAlreadyAdded"),
                            string.Empty,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }

                    e.Cancel = true;
                }

                return;
            }

            if (Path.GetExtension(e.FileName).ToLower() == Model.FolderInspector.BinExtension)
            {
                // A .bin file that IsBiosFile accepts is refused here. BIOS images enter only
                // through the BIOS browser, which SelectedFiles appends separately.
                if (LilliputManager.LilliputUtil.IsBiosFile(e.FileName))
                {
                    if (e.ShowWarning)
                    {
                        MessageBox.Show(
                            this.GetMessageDescription("CannotAddBios"),
                            string.Empty,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }

                    e.Cancel = true;
                }

                // Other .bin files fall through this branch and are added.
                return;
            }

            // We only allow adding one OOI file.
            if (Path.GetExtension(e.FileName).ToLower() == Model.FolderInspector.OoiExtension)
            {
                // Same single-copy rule as VV2, PVT and LCT, matched by substring on each selected
                // path.
                if (Array.FindIndex(
                    this.listSelect.FileSelected,
                    (s) => { return s.ToLowerInvariant().Contains(Model.FolderInspector.OoiExtension); }) != -1)
                {
                    if (e.ShowWarning)
                    {
                        MessageBox.Show(
                            this.GetMessageDescription("OOIAlreadyAdded"),
                            string.Empty,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }

                    e.Cancel = true;
                }

                return;
            }
        }
        #region OnEvents

        /// <summary>
        /// When path changed, refresh the file list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPathChanged(object sender, FileBrowser.PathChangedEventArgs e)
        {
            // In Download mode the file list is hidden and left untouched; validation still runs
            // below.
            if (this.TransferMode == Model.TransferMode.Upload)
            {
                // With ApplicaSupport, OOI is appended to the function's filter with "|". For
                // UploadDev this gives dev, VV2 and OOI.
                string filter = this.MainForm.ApplicaSupport ? 
                    string.Format("{0}|{1}", this.filters[this.Function], Model.FolderInspector.OoiExtension) : 
                    this.filters[this.Function];

                // The list is cleared first, so files chosen from a previous directory do not
                // carry over into the new one.
                this.listSelect.ResetAll();
                this.listSelect.LoadFiles(e.Path, filter);
            }

            this.PerformValidation();
        }

        /// <summary>
        /// When bios path changed, perform validation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBiosPathChanged(object sender, FileBrowser.PathChangedEventArgs e)
        {
            this.PerformValidation();
        }

        /// <summary>
        /// When function changed, apply new value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnComboBoxFunctionChanged(object sender, EventArgs e)
        {
            // Ignores selections that are not Entry objects, such as an empty combo box.
            Model.Entry entry = this.comboBoxFunction.SelectedItem as Model.Entry;
            if (entry != null)
            {
                this.Function = (Model.Function)entry.Value;
            }
        }

        /// <summary>
        /// When mode changed, reset combo box functions according to current mode.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnComboBoxModeChanged(object sender, EventArgs e)
        {
            Model.Entry entry = this.comboBoxMode.SelectedItem as Model.Entry;
            if (entry != null)
            {
                // The function list is refilled before the mode is assigned. When
                // OnTransferModeChanged runs, the function choices already belong to the new mode.
                Model.Entry.Set(this.comboBoxFunction, entry.SubEntries);
                this.TransferMode = (Model.TransferMode)entry.Value;
            }
        }

        /// <summary>
        /// When check bios changed, enable or disable file selector, and DO validation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCheckBoxBiosCheckedChanged(object sender, EventArgs e)
        {
            // Unchecking also resets the browser, so a stale BIOS path cannot come back when the
            // box is checked again.
            this.biosPath.Enabled = checkBoxBios.Checked;
            if (!checkBoxBios.Checked)
            {
                this.biosPath.Reset();
            }

            this.PerformValidation();
        }

        /// <summary>
        /// When folder name changed, perform validation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFolderNameChanged(object sender, EventArgs e)
        {
            this.PerformValidation();
        }


        /// <summary>
        /// When file list changed, perform validation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileListChanged(object sender, EventArgs e)
        {
            this.PerformValidation();
        }


        /// <summary>
        /// When description changed, perform validation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDescriptionChanged(object sender, EventArgs e)
        {
            this.PerformValidation();
        }

        #endregion

        /// <summary>
        /// Validate inputs.
        /// </summary>
        protected override void PerformValidation()
        {
            // Collects every message from this pass. An empty list means all checks passed.
            var errors = new List<string>();

            // Validate description and folder name.
            this.DescriptionValidation(errors);
            // Description and folder name are validated in both modes, even though Download hides
            // those fields.
            this.FolderNameValidation(errors);

            // Common validations for upload features.
            if (this.TransferMode == Model.TransferMode.Upload)
            {
                // Only UploadApplication can take a BIOS, matching OnFunctionChanged, which
                // enables the BIOS group for that function alone.
                if (this.Function == Model.Function.UploadApplication)
                {
                    if (this.checkBoxBios.Checked)
                    {
                        this.BiosPathValidation(errors);

                        // APP + BIOS means little endian PC is not allowed,
                        // because lilliput manage cannot complete output task under little endian PC.
                        if (!this.MainForm.IsLittleEndian)
                        {
                            this.SelectedFileValidation(errors, 1);
                        }
                    }
                    else
                    {
                        // Without a BIOS, UploadApplication passes 0 to SelectedFileValidation, as
                        // every other upload function does. The value 1 is used only for APP plus
                        // BIOS on a PC that is not little-endian.
                        this.SelectedFileValidation(errors, 0);
                    }
                }
                else
                {
                    this.SelectedFileValidation(errors, 0);
                }

                //// Check blx file.
                this.BlxFileValidation(errors);
            }

            // Raised on every pass, including passes with no errors, so listeners can clear
            // earlier messages.
            this.OnCustomValidated(new CustomValidateEventArgs(errors));
        }

        /// <summary>
        /// Stops at the first failure and adds exactly one message. An empty path adds
        /// NoBiosFileSelected without changing HasError. A non-BIOS file sets HasError, and a valid
        /// file clears it.
        /// </summary>
        private void BiosPathValidation(List<string> messages)
        {
            if (this.checkBoxBios.Checked)
            {
                // No file selected.
                if (string.IsNullOrEmpty(this.biosPath.SelectedPath))
                {
                    var res = this.GetMessageDescription("NoBiosFileSelected");
                    messages.Add(res);
                    return;
                }

                // Not a BIOS file.
                if (!LilliputManager.LilliputUtil.IsBiosFile(this.biosPath.SelectedPath))
                {
                    var res = this.GetMessageDescription("NotABiosFile");
                    messages.Add(res);
                    this.biosPath.HasError = true;
                    return;
                }

                this.biosPath.HasError = false;
            }
        }

        /// <summary>
        /// Validate description.
        /// </summary>
        /// <param name="messages"></param>
        private void DescriptionValidation(List<string> messages)
        {
            // Only typed text is measured. A 19-character entry turns the box pink and sets the
            // error icon; clearing it restores white.
            var text = this.txtDescription.Text;
            if (text.Length > MaxDescriptionLength)
            {
                var res = this.GetMessageDescription("DescriptionMaxLengthError");
                this.txtDescription.BackColor = Color.Pink;
                this.errorProvider.SetError(this.txtDescription, res);
                messages.Add(res);
            }
            else
            {
                this.errorProvider.SetError(this.txtDescription, string.Empty);
                this.txtDescription.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Validate folder name.
        /// </summary>
        /// <param name="messages"></param>
        private void FolderNameValidation(List<string> messages)
        {
            var text = this.txtFolder.Text;
            // Collects this field's own messages so the error tooltip can show them all at once.
            // "my folder1" has a space and 10 characters, so it gets both messages on two lines.
            var errors = new List<string>();
            if (text.Contains(" "))
            {
                var res = this.GetMessageDescription("FolderNameContainsBlankError");
                errors.Add(res);
                messages.Add(res);
            }

            if (text.Length > MaxFolderNameLength)
            {
                var res = this.GetMessageDescription("FolerNameMaxLengthError");
                errors.Add(res);
                messages.Add(res);
            }

            // Colour and error icon are updated once, after both checks, so either failure marks
            // the field.
            if (errors.Count != 0)
            {
                this.txtFolder.BackColor = Color.Pink;
                this.errorProvider.SetError(this.txtFolder, string.Join(Environment.NewLine, errors.ToArray()));
            }
            else
            {
                this.errorProvider.SetError(this.txtFolder, string.Empty);
                this.txtFolder.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Runs when <see cref="Function"/> is updated.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFunctionChanged(EventArgs e)
        {
            // Enable bios select group if function is APP.
            this.groupBoxBios.Enabled = this.function == SmartKey_UI.Export.Model.Function.UploadApplication;

            // Any function change discards the chosen files, typed text, directory and BIOS
            // selection before re-validating.
            this.ResetUIText();
            this.PerformValidation();
            // The delegate is copied to a local, so a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler handler = this.FunctionChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Runs when <see cref="TransferMode"/> is updated.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTransferModeChanged(EventArgs e)
        {
            // In Download mode, export writes only the function into autorun.txt, so the BIOS,
            // file, folder and description inputs are hidden.
            this.groupBoxBios.Visible = this.TransferMode == SmartKey_UI.Export.Model.TransferMode.Upload;
            this.groupBoxChooseFiles.Visible = this.TransferMode == SmartKey_UI.Export.Model.TransferMode.Upload;
            this.txtFolder.Visible = this.TransferMode == SmartKey_UI.Export.Model.TransferMode.Upload;
            this.lblFolder.Visible = this.TransferMode == SmartKey_UI.Export.Model.TransferMode.Upload;
            this.txtDescription.Visible = this.TransferMode == SmartKey_UI.Export.Model.TransferMode.Upload;
            this.lblDescription.Visible = this.TransferMode == SmartKey_UI.Export.Model.TransferMode.Upload;

            // Same reset-then-validate order as OnFunctionChanged, so a mode switch starts from
            // empty inputs.
            this.ResetUIText();
            this.PerformValidation();

            EventHandler handler = this.TransferModeChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Each mode entry carries its own functions as SubEntries. Enum values are stored as ints
        /// and cast back in the combo handlers.
        /// </summary>
        private void InitComboBox()
        {
            List<Model.Entry> entries = new List<Model.Entry>()
            {
                new Model.Entry(this.GetUIText("AutoRun", "ComboBox", "Upload"), (int)SmartKey_UI.Export.Model.TransferMode.Upload)
                {
                    SubEntries = new List<Model.Entry>()
                    {
                        new Model.Entry(this.GetUIText("AutoRun", "ComboBox", "UploadApplication"), (int)SmartKey_UI.Export.Model.Function.UploadApplication),
                        new Model.Entry(this.GetUIText("AutoRun", "ComboBox", "UploadDev"), (int)Model.Function.UploadDev)
                    }
                },

                new Model.Entry(this.GetUIText("AutoRun", "ComboBox", "Download"), (int)SmartKey_UI.Export.Model.TransferMode.Download)
                {
                    SubEntries = new List<Model.Entry>()
                    {
                        new Model.Entry(this.GetUIText("AutoRun", "ComboBox", "DownloadApplication"), (int)SmartKey_UI.Export.Model.Function.DownloadApplication),
                        new Model.Entry(this.GetUIText("AutoRun", "ComboBox", "DownloadLogs"), (int)SmartKey_UI.Export.Model.Function.DownloadLogs),
                        new Model.Entry(this.GetUIText("AutoRun", "ComboBox", "DownloadDev"), (int)SmartKey_UI.Export.Model.Function.DownloadDev)
                    }
                }
            };

            Model.Entry.Set(this.comboBoxMode, entries);
            // Requires comboBoxMode to have a selected Entry after Set; the function list is taken
            // from that selection.
            Model.Entry.Set(this.comboBoxFunction, (this.comboBoxMode.SelectedItem as Model.Entry).SubEntries);
        }

        /// <summary>
        /// Designer layout. tableLayoutPanel1 places the settings, BIOS and file groups in rows 0,
        /// 2 and 4, with 6-pixel spacer rows between them. The inherited listSelect is configured
        /// here and docked into row 1 of tableLayoutPanel3.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxSettings = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.txtFolder = new SmartKey_UI.Export.PlaceholderTextBox();
            this.lblFunction = new System.Windows.Forms.Label();
            this.txtDescription = new SmartKey_UI.Export.PlaceholderTextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.comboBoxFunction = new System.Windows.Forms.ComboBox();
            this.lblFolder = new System.Windows.Forms.Label();
            this.comboBoxMode = new System.Windows.Forms.ComboBox();
            this.lblMode = new System.Windows.Forms.Label();
            this.groupBoxChooseFiles = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.directoryBrowser = new SmartKey_UI.Export.FileBrowser();
            this.groupBoxBios = new System.Windows.Forms.GroupBox();
            this.checkBoxBios = new System.Windows.Forms.CheckBox();
            this.biosPath = new SmartKey_UI.Export.FileBrowser();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxSettings.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBoxChooseFiles.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBoxBios.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            this.listSelect.AutoSelectNext = true;
            this.listSelect.cbxAllFilesVisible = false;
            this.listSelect.checkBoxHeight = 190;
            this.listSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listSelect.lblFileListText = "Directory Content";
            this.listSelect.listBox1Height = 212;
            this.listSelect.listBox2Height = 212;
            this.listSelect.Location = new System.Drawing.Point(0, 40);
            this.listSelect.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.listSelect.ShowTotalSize = true;
            this.listSelect.Size = new System.Drawing.Size(821, 257);
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupBoxSettings, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxChooseFiles, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxBios, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(827, 474);
            this.tableLayoutPanel1.TabIndex = 0;
            this.groupBoxSettings.Controls.Add(this.tableLayoutPanel2);
            this.groupBoxSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSettings.Location = new System.Drawing.Point(0, 0);
            this.groupBoxSettings.Margin = new System.Windows.Forms.Padding(0);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.Padding = new System.Windows.Forms.Padding(0);
            this.groupBoxSettings.Size = new System.Drawing.Size(827, 84);
            this.groupBoxSettings.TabIndex = 0;
            this.groupBoxSettings.TabStop = false;
            this.groupBoxSettings.Text = "Setting";
            this.tableLayoutPanel2.ColumnCount = 6;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.tableLayoutPanel2.Controls.Add(this.txtFolder, 5, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblFunction, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtDescription, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblDescription, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxFunction, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblFolder, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxMode, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblMode, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(827, 71);
            this.tableLayoutPanel2.TabIndex = 9;
            this.txtFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtFolder.Location = new System.Drawing.Point(607, 33);
            this.txtFolder.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.PlaceholderText = "MyFolder";
            this.txtFolder.Size = new System.Drawing.Size(205, 20);
            this.txtFolder.TabIndex = 8;
            this.lblFunction.AutoSize = true;
            this.lblFunction.Location = new System.Drawing.Point(507, 9);
            this.lblFunction.Margin = new System.Windows.Forms.Padding(0, 9, 3, 0);
            this.lblFunction.Name = "lblFunction";
            this.lblFunction.Size = new System.Drawing.Size(48, 13);
            this.lblFunction.TabIndex = 2;
            this.lblFunction.Text = "Function";
            this.txtDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtDescription.Location = new System.Drawing.Point(110, 33);
            this.txtDescription.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.PlaceholderText = "My Autorun";
            this.txtDescription.Size = new System.Drawing.Size(208, 20);
            this.txtDescription.TabIndex = 7;
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(10, 39);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(0, 9, 3, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(60, 13);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Description";
            this.comboBoxFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFunction.FormattingEnabled = true;
            this.comboBoxFunction.Location = new System.Drawing.Point(607, 3);
            this.comboBoxFunction.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.comboBoxFunction.Name = "comboBoxFunction";
            this.comboBoxFunction.Size = new System.Drawing.Size(205, 21);
            this.comboBoxFunction.TabIndex = 3;
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(507, 39);
            this.lblFolder.Margin = new System.Windows.Forms.Padding(0, 9, 3, 0);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(67, 13);
            this.lblFolder.TabIndex = 6;
            this.lblFolder.Text = "Folder Name";
            this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMode.FormattingEnabled = true;
            this.comboBoxMode.Location = new System.Drawing.Point(110, 3);
            this.comboBoxMode.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.Size = new System.Drawing.Size(208, 21);
            this.comboBoxMode.TabIndex = 1;
            this.lblMode.AutoSize = true;
            this.lblMode.Location = new System.Drawing.Point(10, 9);
            this.lblMode.Margin = new System.Windows.Forms.Padding(0, 9, 3, 0);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(34, 13);
            this.lblMode.TabIndex = 0;
            this.lblMode.Text = "Mode";
            this.groupBoxChooseFiles.Controls.Add(this.tableLayoutPanel3);
            this.groupBoxChooseFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxChooseFiles.Location = new System.Drawing.Point(0, 151);
            this.groupBoxChooseFiles.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.groupBoxChooseFiles.Name = "groupBoxChooseFiles";
            this.groupBoxChooseFiles.Padding = new System.Windows.Forms.Padding(0);
            this.groupBoxChooseFiles.Size = new System.Drawing.Size(827, 320);
            this.groupBoxChooseFiles.TabIndex = 1;
            this.groupBoxChooseFiles.TabStop = false;
            this.groupBoxChooseFiles.Text = "Choose Files";
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel3.Controls.Add(this.listSelect, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.directoryBrowser, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(827, 307);
            this.tableLayoutPanel3.TabIndex = 0;
            this.tableLayoutPanel3.Controls.SetChildIndex(this.directoryBrowser, 0);
            this.tableLayoutPanel3.Controls.SetChildIndex(this.listSelect, 0);
            this.directoryBrowser.Filter = null;
            this.directoryBrowser.IsReadOnly = false;
            this.directoryBrowser.Location = new System.Drawing.Point(10, 5);
            this.directoryBrowser.Margin = new System.Windows.Forms.Padding(10, 5, 4, 5);
            this.directoryBrowser.Mode = SmartKey_UI.Export.FileBrowser.BrowserMode.Folder;
            this.directoryBrowser.Name = "directoryBrowser";
            this.directoryBrowser.SelectedPath = "";
            this.directoryBrowser.Size = new System.Drawing.Size(308, 30);
            this.directoryBrowser.TabIndex = 1;
            this.directoryBrowser.TextBoxWidth = 177;
            this.directoryBrowser.Title = "Directory";
            this.groupBoxBios.Controls.Add(this.checkBoxBios);
            this.groupBoxBios.Controls.Add(this.biosPath);
            this.groupBoxBios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxBios.Location = new System.Drawing.Point(0, 90);
            this.groupBoxBios.Margin = new System.Windows.Forms.Padding(0);
            this.groupBoxBios.Name = "groupBoxBios";
            this.groupBoxBios.Padding = new System.Windows.Forms.Padding(0);
            this.groupBoxBios.Size = new System.Drawing.Size(827, 55);
            this.groupBoxBios.TabIndex = 2;
            this.groupBoxBios.TabStop = false;
            this.groupBoxBios.Text = "BIOS";
            this.checkBoxBios.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBoxBios.AutoSize = true;
            this.checkBoxBios.Location = new System.Drawing.Point(13, 23);
            this.checkBoxBios.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.checkBoxBios.Name = "checkBoxBios";
            this.checkBoxBios.Size = new System.Drawing.Size(73, 17);
            this.checkBoxBios.TabIndex = 1;
            this.checkBoxBios.Text = "Add BIOS";
            this.checkBoxBios.UseVisualStyleBackColor = true;
            this.biosPath.Filter = "bin files (*.bin)|*.bin|All files (*.*)|*.*";
            this.biosPath.IsReadOnly = false;
            this.biosPath.Location = new System.Drawing.Point(110, 15);
            this.biosPath.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.biosPath.Mode = SmartKey_UI.Export.FileBrowser.BrowserMode.File;
            this.biosPath.Name = "biosPath";
            this.biosPath.SelectedPath = "";
            this.biosPath.Size = new System.Drawing.Size(208, 30);
            this.biosPath.TabIndex = 0;
            this.biosPath.TextBoxWidth = 177;
            this.biosPath.Title = "";
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AutoRunControl";
            this.Size = new System.Drawing.Size(827, 474);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBoxSettings.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBoxChooseFiles.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.groupBoxBios.ResumeLayout(false);
            this.groupBoxBios.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Translate UI text.
        /// </summary>
        protected override void TranslateUIText()
        {
            // Replaces the designer's fixed English captions with text looked up by section and
            // key.
            this.groupBoxBios.Text = this.GetUIText("AutoRun", "GroupBox", "Bios");
            this.lblMode.Text = this.GetUIText("AutoRun", "Label", "Mode");
            this.lblFunction.Text = this.GetUIText("AutoRun", "Label", "Function");
            this.lblDescription.Text = this.GetUIText("AutoRun", "Label", "Description");
            this.lblFolder.Text = this.GetUIText("AutoRun", "Label", "Folder");
            this.directoryBrowser.Title = this.GetUIText("AutoRun", "FileBrowser", "DirecotryTitle");
            this.checkBoxBios.Text = this.GetUIText("AutoRun", "CheckBox", "AddBios");

            this.listSelect.lblFileListText = this.GetUIText("General", "ListSelect", "FileList");
            this.listSelect.lblFileSelectedText = this.GetUIText("General", "ListSelect", "FileSelected");
            this.listSelect.TotalSizeText = this.GetUIText("General", "ListSelect", "TotalSize");
            this.listSelect.cbxAllFilesText = this.GetUIText("General", "ListSelect", "AllFiles");
            this.groupBoxSettings.Text =  this.GetUIText("General", "GroupBox", "Setting");
            this.groupBoxChooseFiles.Text = this.GetUIText("General", "GroupBox", "ChooseFiles");

            // Rebuilding the combo boxes here gives them translated labels. It also repopulates
            // both lists every time the UI text is translated.
            this.InitComboBox();
        }

        /// <summary>
        /// Reset UI text.
        /// </summary>
        protected override void ResetUIText()
        {
            // Clears every user input. The check box is cleared last, and if it was checked its
            // handler resets the BIOS browser and validates again.
            this.listSelect.ResetAll();
            this.txtFolder.Text = string.Empty;
            this.txtDescription.Text = string.Empty;
            this.directoryBrowser.Reset();
            this.biosPath.Reset();
            this.checkBoxBios.Checked = false;
        }

        /// <summary>
        /// The guards skip selection while a combo box has no items, for example before
        /// InitComboBox has filled them.
        /// </summary>
        protected override void Reset()
        {
            if (this.comboBoxMode.Items.Count != 0)
            {
                // Once handlers are attached, this selection runs OnComboBoxModeChanged, which
                // refills comboBoxFunction before its index is set below.
                this.comboBoxMode.SelectedIndex = 0;
            }

            if (this.comboBoxFunction.Items.Count != 0)
            {
                this.comboBoxFunction.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Export files.
        /// </summary>
        public override void Export(bool isLittleEndian, string pcoType, ushort codePCOType, string pcoModel)
        {
            // The dialog is disposed after use. Cancelling the dialog exports nothing and shows no
            // message.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                var dir = dialog.SelectedPath;
                if (this.TransferMode == SmartKey_UI.Export.Model.TransferMode.Upload)
                {
                    // Lilliput builds the upload content from the endianness and PCO type code. If
                    // it returns a path that does not exist, the export stops without a message.
                    var srcFodler = this.InvokeLilliput(isLittleEndian, codePCOType, Model.LilliputFor.AutoRun);
                    if (Directory.Exists(srcFodler))
                    {
                        this.ExportUpload(srcFodler, dir, pcoType, pcoModel);
                    }
                }
                else
                {
                    // Download needs only the chosen directory; no Lilliput step runs.
                    this.ExportDownload(dir);
                }
            }
        }

        /// <summary>
        /// Export for upload.
        /// </summary>
        /// <param name="srcFolder"></param>
        /// <param name="dir"></param>
        private void ExportUpload(string srcFolder, string dir, string pcoType, string pcoModel)
        {
            // For the directory D:\Out and an empty folder box, the output folder is
            // D:\Out\MyFolder.
            var folder = Path.Combine(dir, this.Folder);
            var maker = new FileMaker(srcFolder, folder);
            maker.Build(true);

            // Get bios file name and content.
            this.inspector.Load(folder);
            var biosFile = this.inspector.GetBiosFile();

            // Chained setters give the builder every file group. Build or Save may throw, and the
            // handler below turns that into a message.
            Model.AutoRunText text;
            try
            {
                //// Get autorun txt and write to disk.
                text = new Model.AutoRunTextBuilder(Model.TransferMode.Upload)
                                     .SetFunction(this.Function)
                                     .SetFolder(this.Folder)
                                     .SetDescription(this.Descritpion)
                                     .SetBios(biosFile)
                                     .SetIup(this.inspector.GetIupFiles())
                                     .SetBin(this.inspector.GetBinFiles())
                                     .SetDev(this.inspector.GetDevFiles())
                                     .SetGrp(this.inspector.GetGrpFile())
                                     .SetPvt(this.inspector.GetPvtFiles())
                                     .SetLct(this.inspector.GetLctFiles())
                                     .SetOemInfo(this.inspector.GetOemInfoFiles())
                                     .Build();
                var textPath = Path.Combine(dir, AutoRunFile);
                text.Save(textPath);
            }
            catch (Exception ex)
            {
                // The exception message doubles as a message key. If no localized text exists for
                // it, the raw message is shown. Returning here skips the manifest and the success
                // message.
                var err = ex.Message;
                var msg = this.GetMessageDescription(err);
                msg = string.IsNullOrEmpty(msg) ? err : msg;
                MessageBox.Show(msg);
                return;
            }

            //// Create manifest file.
            var list = new List<string>();
            // The BIOS comes first in the manifest when present, followed by the IUP, BIN, dev,
            // GRP, PVT, LCT and OEM groups in that order.
            if (!string.IsNullOrEmpty(biosFile))
            {
                list.Add(biosFile);
            }

            list.AddRange(this.inspector.GetIupFiles());
            list.AddRange(this.inspector.GetBinFiles());
            list.AddRange(this.inspector.GetDevFiles());
            if (!string.IsNullOrEmpty(this.inspector.GetGrpFile()))
            {
                list.Add(this.inspector.GetGrpFile());
            }

            list.AddRange(this.inspector.GetPvtFiles());
            list.AddRange(this.inspector.GetLctFiles());
            list.AddRange(this.inspector.GetOemIniFiles());

            // The manifest is saved in the export directory root, beside autorun.txt, and lists
            // the inspector's files together with the PCO type and model.
            var manifest = new ManifestMaker(
                dir,
                pcoType,
                pcoModel,
                list,
                this);

            manifest.SaveManifest();

            // The localized success text takes the export directory as its {0} argument.
            var success = string.Format(this.GetMessageDescription("ExportUploadSuccess"), dir);
            MessageBox.Show(
                success,
                string.Empty,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Export for download.
        /// </summary>
        /// <param name="dir"></param>
        private void ExportDownload(string dir)
        {
            // Get autorun txt and write to disk.
            var text = new Model.AutoRunTextBuilder(Model.TransferMode.Download)
                              .SetFunction(this.Function)
                              .Build();
            // Only autorun.txt is written for Download; no folder, file copy or manifest is
            // produced.
            var textPath = Path.Combine(dir, AutoRunFile);
            text.Save(textPath);

            var success = string.Format(this.GetMessageDescription("ExportDownloadSuccess"), dir);
            MessageBox.Show(
                 success,
                 string.Empty,
                 MessageBoxButtons.OK,
                 MessageBoxIcon.Information);
        }

        #endregion
    }
}
