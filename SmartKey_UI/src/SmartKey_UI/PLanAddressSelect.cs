/*
 * A dialog with 32 check boxes numbered 0 to 31 for picking address indices, plus Select ALL,
 * Unselect ALL and Ok buttons. The string constructor parses a comma-separated index list and
 * pre-checks those boxes. On Ok, the checked indices are written back as a comma-separated string
 * into a hidden text box, which the caller reads through pLanAddressList.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SmartKey_UI
{
    public class PLanAddressSelect : Form
    {
        private System.ComponentModel.Container components = null;

        private Button btnOk;
        /// <summary>
        /// Kept invisible by both constructors; it only carries the result string.
        /// </summary>
        private TextBox tbxHidden;
        private Button btnSelectAll;
        private Button btnUnselectAll;

        /// <summary>
        /// A box's array index equals the number shown as its text.
        /// </summary>
        private CheckBox[] checkBoxList;

        /// <summary>
        /// Holds the list built by Ok. Before Ok it holds only what a caller assigned, or empty
        /// text.
        /// </summary>
        public string pLanAddressList
        {
            get { return this.tbxHidden.Text; }
            set { this.tbxHidden.Text = value; }
        }
        public string FormName
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string BtnSelectAllText
        {
            get { return this.btnSelectAll.Text; }
            set { this.btnSelectAll.Text = value; }
        }

        public string BtnUnselectAllText
        {
            get { return this.btnUnselectAll.Text; }
            set { this.btnUnselectAll.Text = value; }
        }

        public PLanAddressSelect()
        {
            InitializeComponent();

            this.tbxHidden.Visible = false;

            this.createCheckBoxList();

        }

        public PLanAddressSelect(string addressList)
        {
            InitializeComponent();

            this.tbxHidden.Visible = false;
            this.createCheckBoxList();
            
            // Slots the loop never fills stay null and are skipped below.
            String[] pLanList = new String[33];

            int i = 0;
            // Each pass takes the text before the first comma and drops it together with that
            // comma. Once two characters or fewer remain, the remainder is the last entry. For
            // "3,12,7", the passes give "3" (rest "12,7"), then "12" (rest "7"), then "7" (rest
            // "").
            while (addressList != "")
            {
                if (addressList.Length > 2)
                {
                    pLanList[i] = addressList.Substring(0, addressList.IndexOf(','));
                    addressList = addressList.Substring(addressList.IndexOf(',') + 1);
                }
                else
                {
                    pLanList[i] = addressList;
                    addressList = "";
                }
                i++;
            }

            int arrLen = pLanList.Length;

            for (int j = 0; j < arrLen; j++)
            {
                // Each parsed entry is converted to an integer and used directly as an index into
                // the 32 boxes.
                if (pLanList[j] != null)
                    checkBoxList[Convert.ToInt32(pLanList[j])].Checked = true;
            }

        }

        private void createCheckBoxList()
        {
            this.checkBoxList = new CheckBox[32];
            for (int i = 0; i < this.checkBoxList.Length; i++)
            {
                this.checkBoxList[i] = new CheckBox();
                this.checkBoxList[i].Name = "cbxpLAN" + i.ToString();
                // Six boxes per row, 48 pixels apart from x 8, with rows 40 pixels apart from y
                // 48. Box 13 sits in column 13 % 6 = 1 at x 56, and in row 13 / 6 = 2 at y 128.
                this.checkBoxList[i].Location = new System.Drawing.Point(8 + 48 * (i % 6), 48+40 * (i / 6));
                this.checkBoxList[i].Size = new System.Drawing.Size(48, 24);
                this.checkBoxList[i].Text = i.ToString();
                this.checkBoxList[i].CheckedChanged += new EventHandler(checkBoxList_CheckedChanged);
                // Added straight to the form's Controls, next to the designer-created buttons.
                this.Controls.Add(this.checkBoxList[i]);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton makes Enter run btnOk_Click, which builds the list and returns OK.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PLanAddressSelect));
            this.btnOk = new System.Windows.Forms.Button();
            this.tbxHidden = new System.Windows.Forms.TextBox();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnUnselectAll = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(224, 240);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(40, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tbxHidden
            // 
            this.tbxHidden.Location = new System.Drawing.Point(112, 256);
            this.tbxHidden.Name = "tbxHidden";
            this.tbxHidden.TabIndex = 5;
            this.tbxHidden.Text = "";
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(24, 8);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(88, 23);
            this.btnSelectAll.TabIndex = 6;
            this.btnSelectAll.Text = "Select ALL";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnUnselectAll
            // 
            this.btnUnselectAll.Location = new System.Drawing.Point(160, 8);
            this.btnUnselectAll.Name = "btnUnselectAll";
            this.btnUnselectAll.Size = new System.Drawing.Size(96, 23);
            this.btnUnselectAll.TabIndex = 7;
            this.btnUnselectAll.Text = "Unselect ALL";
            this.btnUnselectAll.Click += new System.EventHandler(this.btnUnselectAll_Click);
            // 
            // PLanAddressSelect
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.btnUnselectAll);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.tbxHidden);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "PLanAddressSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PLanAddressSelect2";
            this.ResumeLayout(false);

        }

        private void checkBoxList_CheckedChanged(object sender, System.EventArgs e)
        {

            int index = Convert.ToInt32(((CheckBox)sender).Text);

        }

        /// <summary>
        /// Writes each checked index and a comma into the emptied hidden box. For example,
        /// checking 0, 3 and 7 gives "0,3,7,".
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            this.tbxHidden.Text = string.Empty;
            for (int i = 0; i < this.checkBoxList.Length; i++)
            {
                if (this.checkBoxList[i].Checked)
                {
                    this.tbxHidden.Text += i.ToString() + ",";
                }
            }

            // Drops the trailing comma. With nothing checked, the result stays empty.
            if (this.tbxHidden.Text.Length > 0)
                this.tbxHidden.Text = tbxHidden.Text.Substring(0, tbxHidden.Text.Length - 1);
            // OK tells the caller the list was confirmed; a dialog closed any other way gives Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Every box is set, so each one raises its CheckedChanged handler.
        /// </summary>
        private void btnSelectAll_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < this.checkBoxList.Length; i++)
            {
                this.checkBoxList[i].Checked = true;
            }
        }

        private void btnUnselectAll_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < this.checkBoxList.Length; i++)
            {
                this.checkBoxList[i].Checked = false;
            }
        }

    }
}
