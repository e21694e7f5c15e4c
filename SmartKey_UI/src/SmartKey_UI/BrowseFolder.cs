/*
 * A reusable control that lays out a label, a path text box and a browse button in a one-row,
 * three-column table. The button opens a folder dialog and copies the chosen path into the text
 * box. Every text change, whether typed, set through tbxText or coming from the dialog, raises
 * PathChanged. The public properties read and write the child controls directly.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SmartKey_UI
{
    public class BrowseFolder : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.TextBox tbxPath;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.Container components = null;

        public string btnText
        {
            get { return this.btnBrowse.Text.ToString(); }
            set { this.btnBrowse.Text = value; }
        }

        public string lblText
        {
            get { return this.lblPath.Text.ToString(); }
            set { this.lblPath.Text = value; }
        }
        public string tbxText
        {
            get { return this.tbxPath.Text.ToString(); }
            set { this.tbxPath.Text = value; }
        }
        public int tbxWidth
        {
            get { return this.tbxPath.Width; }
            set { this.tbxPath.Width = value; }
        }

        public BrowseFolder()
        {
            this.InitializeComponent();
            // Must come before the next line, since WinForms rejects a transparent BackColor
            // unless this style is on; the next line also replaces the Control color set in
            // InitializeComponent.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
        }

        public void EnableBrowseFolder(Boolean enabled)
        {
            tbxPath.Enabled = enabled;
            btnBrowse.Enabled = enabled;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tbxPath = new System.Windows.Forms.TextBox();
            this.lblPath = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbxPath
            // 
            this.tbxPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxPath.Location = new System.Drawing.Point(100, 3);
            this.tbxPath.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.tbxPath.Name = "tbxPath";
            this.tbxPath.Size = new System.Drawing.Size(248, 20);
            this.tbxPath.TabIndex = 0;
            this.tbxPath.TextChanged += new System.EventHandler(this.tbxPath_TextChanged);
            // 
            // lblPath
            // 
            this.lblPath.BackColor = System.Drawing.Color.Transparent;
            this.lblPath.Location = new System.Drawing.Point(0, 8);
            this.lblPath.Margin = new System.Windows.Forms.Padding(0, 8, 3, 0);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(58, 18);
            this.lblPath.TabIndex = 1;
            this.lblPath.Text = "Directory";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(354, 3);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(24, 20);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Controls.Add(this.btnBrowse, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbxPath, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblPath, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(381, 26);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // BrowseFolder
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "BrowseFolder";
            this.Size = new System.Drawing.Size(381, 26);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Column 0 holds the label and is sized Absolute, so this value is in pixels and starts at
        /// 100.
        /// </summary>
        public float FirstColumnWidth
        {
            get
            {
                return tableLayoutPanel1.ColumnStyles[0].Width;
            }
            set
            {
                tableLayoutPanel1.ColumnStyles[0].Width = value;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // On Cancel the text box keeps its current path and no PathChanged event fires.
            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
            {
                this.tbxPath.Text = folderBrowserDialog1.SelectedPath.ToString();
            }
        }

        public event EventHandler PathChanged;

        private void tbxPath_TextChanged(object sender, EventArgs e)
        {
            // Skipped when nothing is subscribed, so a text change with no handlers does not
            // throw.
            if (PathChanged != null) 
            {
                PathChanged(this, EventArgs.Empty);
            }
        }
    }
}
