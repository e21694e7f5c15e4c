/*
 * Main window of the tool. The constructor reads the language, support flag, default directory and
 * pLAN address list from the settings file, then builds the controls with texts from the matching
 * language file. Each export control reports its validation messages through CustomValidated;
 * these fill the red message line, and Export is enabled only when there are none. The Tools menu
 * converts a DWL file into a folder and edits the pLAN addresses and default directory, and each
 * change is written back to the settings file at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BrariTra.Projects.CommonLibraries.Files.XMLConfigFile;
using BrariTra.Projects.CommonLibraries.MessageHandlingUnicode;
using DwlConverter;
using LilliputManager;
using SmartKey_UI.Export;
using SmartKey_UI.Forms;

namespace SmartKey_UI
{
    /// <summary>
    /// Main window: the controller (pCO type, model, HS little endian), the two export controls
    /// shown one at a time, and a menu for DWL conversion, pLAN addresses, the default directory
    /// and the credits. Settings are kept in SmartKey.xml under the user's application data.
    /// </summary>
    public class MainForm : Form
    {
        private static readonly string SettingsSection = "Settings";

        private XMLConfigFile settings;
        private string settingsFile;
        private string defaultDirectory;
        private string pLanAddressList;

        private ComboBox comboBoxPcoType = new ComboBox { Name = "comboBoxPcoType", DropDownStyle = ComboBoxStyle.DropDownList };
        private TextBox txtModel = new TextBox { Name = "txtModel", Width = 120 };
        private CheckBox checkBoxLittleEndian = new CheckBox { Name = "checkBoxLittleEndian", AutoSize = true };
        private ComboBox comboBoxExport = new ComboBox { Name = "comboBoxExport", DropDownStyle = ComboBoxStyle.DropDownList };
        private Label lblMessages = new Label { Name = "lblMessages", Dock = DockStyle.Fill, ForeColor = System.Drawing.Color.Red };
        private Button btnExport = new Button { Name = "btnExport", Dock = DockStyle.Right, Width = 100 };
        /// <summary>
        /// The order must match the items added to comboBoxExport, since ShownControl takes the
        /// control at the selected index.
        /// </summary>
        private ExportUserControlBase[] exportControls = { new AutoRunControl { Name = "autoRunControl" }, new ZipFileControl { Name = "zipFileControl" } };

        public MainForm()
        {
            this.settingsFile = Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "pribero"), "SmartKey"), "SmartKey.xml");
            // Creates the pribero\SmartKey folders, which do not exist on first start; nothing
            // happens when they already exist.
            Directory.CreateDirectory(Path.GetDirectoryName(this.settingsFile));
            this.settings = new XMLConfigFile(this.settingsFile, false);
            this.Language = this.ReadSetting("Language", "EN");
            // bool.Parse accepts only True or False, in any letter case, so any other stored text
            // throws here.
            this.ApplicaSupport = bool.Parse(this.ReadSetting("ApplicaSupport", bool.FalseString));
            this.defaultDirectory = this.ReadSetting("DefaultDirectory", string.Empty);
            this.pLanAddressList = this.ReadSetting("pLanAddressList", string.Empty);
            // Closed after the reads; later changes reopen the file through SaveSetting.
            this.settings.Close();

            // Looked up next to the executable; for example, Language EN gives Language_EN.xml.
            this.LanguageFile = Path.Combine(Application.StartupPath, string.Format("Language_{0}.xml", this.Language));
            // Reads the language file once; the same handler is handed to every export control.
            this.MessageHandler = new MessageHandler(this.LanguageFile);
            this.InitializeComponent();
        }

        /// <summary>
        /// Windows XP is NT 5.x; EnhancedFlowLayoutPanel turns composited painting off there.
        /// </summary>
        public static bool IsWindowsXPSeries
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 5; }
        }

        public bool IsLittleEndian { get { return this.checkBoxLittleEndian.Checked; } }
        public bool ApplicaSupport { get; private set; }
        public string Language { get; private set; }
        public string LanguageFile { get; private set; }
        public MessageHandler MessageHandler { get; private set; }

        /// <summary>
        /// Valid only once comboBoxExport has a selection, which InitializeComponent sets as its
        /// last step.
        /// </summary>
        private ExportUserControlBase ShownControl { get { return this.exportControls[this.comboBoxExport.SelectedIndex]; } }

        private string UIText(string id)
        {
            // Texts come from the Main/Text section; a missing id gives an empty text.
            return ReadXml.readDescription(this.LanguageFile, this.LanguageFile, "Main", "Text", id);
        }

        /// <summary>
        /// Called only by the constructor, while this.settings is still open.
        /// </summary>
        private string ReadSetting(string key, string defaultValue)
        {
            string value;
            if (this.settings.ReadEntry(SettingsSection, key, out value))
            {
                value = defaultValue;
                this.settings.WriteEntry(SettingsSection, key, value);
            }

            return value;
        }

        /// <summary>
        /// Opens, writes and closes the file on each call, so every change is saved at once.
        /// </summary>
        private void SaveSetting(string key, string value)
        {
            this.settings = new XMLConfigFile(this.settingsFile, false);
            this.settings.WriteEntry(SettingsSection, key, value);
            this.settings.Close();
        }

        /// <summary>
        /// Setting comboBoxExport.SelectedIndex to 0 at the end fires SelectedIndexChanged, which
        /// shows the AutoRun control and validates it; every control and handler is in place by
        /// then.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = this.UIText("Title");
            this.ClientSize = new System.Drawing.Size(860, 640);
            this.StartPosition = FormStartPosition.CenterScreen;

            var panel = new EnhancedFlowLayoutPanel { Dock = DockStyle.Fill };
            foreach (var control in this.exportControls)
            {
                // LanguageFile comes last: setting it translates the texts, which reads the others.
                control.MainForm = this;
                control.ErrorFile = this.LanguageFile;
                control.Language = this.Language;
                control.MessageHandler = this.MessageHandler;
                control.LanguageFile = this.LanguageFile;
                control.Visible = false;
                control.CustomValidated += this.OnCustomValidated;
                panel.Controls.Add(control);
            }

            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 60, Padding = new Padding(8) };
            this.btnExport.Text = this.UIText("Export");
            this.btnExport.Click += (s, e) => this.ShownControl.Export(this.IsLittleEndian, this.comboBoxPcoType.Text, LilliputUtil.GetPCOTypeValue(this.comboBoxPcoType.Text), this.txtModel.Text);
            bottom.Controls.Add(this.lblMessages);
            bottom.Controls.Add(this.btnExport);

            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34, Padding = new Padding(4) };
            this.comboBoxPcoType.Items.AddRange(Enum.GetNames(typeof(PCOTypes)));
            this.comboBoxPcoType.SelectedIndex = 0;
            this.checkBoxLittleEndian.Text = this.UIText("LittleEndian");
            this.checkBoxLittleEndian.CheckedChanged += (s, e) => this.ShownControl.DoValidation();
            this.comboBoxExport.Items.AddRange(new object[] { this.UIText("AutoRun"), this.UIText("ZipFile") });
            this.comboBoxExport.SelectedIndexChanged += (s, e) => this.ShowExportControl();
            top.Controls.AddRange(new Control[] {
                new Label { Text = this.UIText("PcoType"), AutoSize = true, Margin = new Padding(3, 7, 3, 0) }, this.comboBoxPcoType,
                new Label { Text = this.UIText("Model"), AutoSize = true, Margin = new Padding(3, 7, 3, 0) }, this.txtModel, this.checkBoxLittleEndian,
                new Label { Text = this.UIText("ExportAs"), AutoSize = true, Margin = new Padding(3, 7, 3, 0) }, this.comboBoxExport });

            var menu = new MenuStrip();
            var tools = new ToolStripMenuItem(this.UIText("Tools"));
            tools.DropDownItems.Add(this.UIText("ConvertDwl"), null, (s, e) => this.ConvertDwl());
            tools.DropDownItems.Add(this.UIText("pLanAddresses"), null, (s, e) => this.SelectPLanAddresses());
            tools.DropDownItems.Add(this.UIText("DefaultDirectory"), null, (s, e) => this.SelectDefaultDirectory());
            menu.Items.Add(tools);
            menu.Items.Add(this.UIText("Credits"), null, (s, e) => Pribero.Credits.CreditsForm.Show());

            // Fill is added first so the docked bars around it are laid out before it.
            this.Controls.AddRange(new Control[] { panel, bottom, top, menu });
            this.MainMenuStrip = menu;
            this.comboBoxExport.SelectedIndex = 0;
        }

        private void ShowExportControl()
        {
            foreach (var control in this.exportControls)
            {
                // Only the selected control stays visible.
                control.Visible = control == this.ShownControl;
            }

            // Revalidating refreshes the message line and the Export button for the newly shown
            // control.
            this.ShownControl.DoValidation();
        }

        private void OnCustomValidated(object sender, CustomValidateEventArgs e)
        {
            // Messages from the hidden control are ignored, so they cannot change the button for
            // the shown one.
            if (sender == this.ShownControl)
            {
                this.lblMessages.Text = string.Join(Environment.NewLine, e.Messages.ToArray());
                // The message line grows with its text, so that every message shows.
                this.lblMessages.Parent.Height = Math.Max(60, this.lblMessages.PreferredHeight + this.lblMessages.Parent.Padding.Vertical);
                // Export is enabled only when the shown control reported no messages.
                this.btnExport.Enabled = e.Messages.Count == 0;
            }
        }

        private void ConvertDwl()
        {
            var open = new OpenFileDialog { Filter = "dwl files (*.dwl)|*.dwl|All files (*.*)|*.*", InitialDirectory = this.defaultDirectory };
            var folder = new FolderBrowserDialog { SelectedPath = this.defaultDirectory };
            // Both a DWL file and a target folder are needed; cancelling either dialog stops here.
            if (open.ShowDialog(this) != DialogResult.OK || folder.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // The handlers run on this window's thread through its SynchronizationContext.
            var converter = new DwlReaderWriter(open.FileName, folder.SelectedPath, SynchronizationContext.Current);
            // The message names the chosen output folder.
            converter.Completed += (s, e) => MessageBox.Show(this, string.Format(this.UIText("DwlCompleted"), folder.SelectedPath), this.UIText("ConvertDwl"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            converter.Error += (s, e) => MessageBox.Show(this, string.Format(this.UIText("DwlError"), e.Message), this.UIText("ConvertDwl"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Handlers are attached before Parse so that no event raised during the run is missed.
            converter.Parse();
        }

        private void SelectPLanAddresses()
        {
            // The dialog starts from the current list and gets its texts from the language file.
            var dialog = new PLanAddressSelect(this.pLanAddressList) { FormName = this.UIText("pLanAddresses"), BtnSelectAllText = this.UIText("SelectAll"), BtnUnselectAllText = this.UIText("UnselectAll") };
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // The list is replaced and saved only when the dialog returns OK.
                this.pLanAddressList = dialog.pLanAddressList;
                this.SaveSetting("pLanAddressList", this.pLanAddressList);
            }
        }

        private void SelectDefaultDirectory()
        {
            var dialog = new DefaultDirSelect(this.defaultDirectory) { NomeForm = this.UIText("DefaultDirectory") };
            dialog.ShowDialog(this);
            // A cancelled dialog gives an empty text and keeps the directory.
            if (dialog.TbxSelectedDirText != string.Empty)
            {
                // Saved at once; it is also the starting folder of the next DWL conversion's
                // dialogs.
                this.defaultDirectory = dialog.TbxSelectedDirText;
                this.SaveSetting("DefaultDirectory", this.defaultDirectory);
            }
        }
    }
}
