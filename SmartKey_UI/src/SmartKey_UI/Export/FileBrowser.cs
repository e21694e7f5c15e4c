/*
 * A user control that pairs a caption label, a path text box and a "..." button for choosing a
 * folder or file path, either by typing or through a dialog. Every change to the box's text,
 * whether typed, picked in a dialog or set through SelectedPath, passes through OnTextChanged.
 * That handler tints the box pink when the text names no existing directory or file, then raises
 * PathChanged with the raw text. SelectedPath returns the text only while it exists on disk, and
 * Reset clears the box without raising the event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SmartKey_UI.Export
{
    public class FileBrowser : UserControl
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblText;
        private TextBox txtPath;
        private Button btnBrowse;

        /// <summary>
        /// Raised on every text change, including text that names nothing on disk, so handlers get
        /// the unchecked text.
        /// </summary>
        public event EventHandler<PathChangedEventArgs> PathChanged;

        public FileBrowser()
        {
            InitializeComponent();
            // txtPath is created inside InitializeComponent, so the handler can only be attached
            // after that call.
            this.txtPath.TextChanged += this.OnTextChanged;
            this.Mode = BrowserMode.Folder;
        }

        private void OnTextChanged(object sender, System.EventArgs e)
        {
            string path = this.txtPath.Text;
            // A directory or a file counts as valid in either Mode. Empty text matches neither, so
            // a blank box turns pink.
            if (!(System.IO.Directory.Exists(path) || System.IO.File.Exists(this.txtPath.Text)))
            {
                this.txtPath.BackColor = Color.Pink;
            }
            else
            {
                this.txtPath.BackColor = SystemColors.Control;
            }

            // Raised whether or not the path exists; the colour is the only validity signal.
            this.OnPathChanged(new PathChangedEventArgs { Path = path });
        }

        public void Reset()
        {
            this.txtPath.BackColor = SystemColors.Control;
            // Detaching the handler around the clear keeps the empty text from turning the box
            // pink and from raising PathChanged.
            this.txtPath.TextChanged -= this.OnTextChanged;
            this.txtPath.Text = string.Empty;
            this.txtPath.TextChanged += this.OnTextChanged;
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int TextBoxWidth
        {
            get { return this.txtPath.Width; }
            set { this.txtPath.Width = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public BrowserMode Mode { get; set; }

        public enum BrowserMode
        {
            File,
            Folder
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Title
        {
            get { return this.lblText.Text; }
            set
            {
                this.lblText.Text = value;
                // Column 0 is the fixed 100-pixel label column. An empty title collapses it to 0
                // so the text box takes the space, and any non-empty title restores the 100
                // pixels.
                this.tableLayoutPanel1.ColumnStyles[0].Width = string.IsNullOrEmpty(value) ? 0 : 100;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsReadOnly
        {
            get { return this.txtPath.ReadOnly; }
            set { this.txtPath.ReadOnly = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string Filter { get; set; }

        /// <summary>
        /// Write-only, so a caller can force the error tint. The next text change recomputes the
        /// colour and overrides it.
        /// </summary>
        public bool HasError
        {
            set { this.txtPath.BackColor = value ? Color.Pink : SystemColors.Control; }
        }

        private void OnBrowseClick(object sender, System.EventArgs e)
        {
            if (this.Mode == BrowserMode.Folder)
            {
                var dialog = new FolderBrowserDialog
                {
                    ShowNewFolderButton = true
                };

                // On Cancel the text is left as it was. On OK, assigning Text goes through
                // OnTextChanged, so a pick raises PathChanged.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.txtPath.Text = dialog.SelectedPath;
                }
                dialog.Dispose();
            }
            else
            {
                var dialog = new OpenFileDialog
                {
                    Multiselect = false,
                    CheckFileExists = true
                };
                // A null or empty Filter leaves the dialog's default filter in place.
                if (!string.IsNullOrEmpty(this.Filter))
                {
                    dialog.Filter = this.Filter;
                }

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.txtPath.Text = dialog.FileName;
                }
                dialog.Dispose();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string SelectedPath
        {
            get
            {
                // A path that does not exist yields an empty string, so "C:\missing" reads back as
                // "". The setter stores any text unchecked and raises PathChanged.
                if (!System.IO.Directory.Exists(this.txtPath.Text) && !System.IO.File.Exists(this.txtPath.Text))
                {
                    return string.Empty;
                }

                return this.txtPath.Text;
            }
            set { this.txtPath.Text = value; }
        }

        protected virtual void OnPathChanged(PathChangedEventArgs e)
        {
            // The delegate is copied to a local before the null check, so it cannot become null
            // between the check and the call.
            var handler = this.PathChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public class PathChangedEventArgs : EventArgs
        {
            public string Path { get; set; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out one 30-pixel row in three columns: a fixed 100-pixel label column, a text box
        /// column that fills the rest, and a fixed 25-pixel button column. Title resizes column 0
        /// by index.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.txtPath = new TextBox();
            this.btnBrowse = new Button();
            this.lblText = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 25F));
            this.tableLayoutPanel1.Controls.Add(this.txtPath, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnBrowse, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblText, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new Size(491, 30);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // txtPath
            //
            this.txtPath.Dock = DockStyle.Fill;
            this.txtPath.Location = new Point(103, 6);
            this.txtPath.Margin = new Padding(3, 6, 3, 3);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new Size(360, 20);
            this.txtPath.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowse.Location = new Point(467, 6);
            this.btnBrowse.Margin = new Padding(1, 6, 0, 3);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(24, 19);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += this.OnBrowseClick;
            // 
            // lblText
            // 
            this.lblText.Anchor = AnchorStyles.Left;
            this.lblText.AutoSize = true;
            this.lblText.Location = new Point(0, 11);
            this.lblText.Margin = new Padding(0, 6, 0, 0);
            this.lblText.Name = "lblText";
            this.lblText.Size = new Size(49, 13);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "Directory";
            // 
            // FileBrowser
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FileBrowser";
            this.Size = new Size(491, 30);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
