/*
 * A fixed-size dialog that shows five read-only NAND figures beside their captions. It exposes
 * string properties so the caller can fill in the values and relabel every caption, button and the
 * title. The parameterless constructor hides Erase and shortens the form. The two-argument
 * constructor shows Erase and builds a MessageHandler from the given messages. Erase asks a Yes/No
 * question whose text comes from that handler, raises BtnEraseClick only on Yes, and closes the
 * form either way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrariTra.Projects.CommonLibraries.MessageHandlingUnicode;

namespace SmartKey_UI
{
    public class MemInfoForm : Form
    {
        private TextBox tbxNandMaker;
        private TextBox tbxNandType;
        private TextBox tbxFactoryBadBlocks;
        private TextBox tbxTotalBadBlocks;
        private TextBox tbxNumEmptyBlocks;
        private Label lblNandMaker;
        private Label lblNandType;
        private Label lblFactoryBadBlocks;
        private Label lblTotalBadBlocks;
        private Label lblNumEmptyBlocks;
        private Button btnErase;
        private Button btnExit;

        /// <summary>
        /// Raised only after the user answers Yes to the erase confirmation.
        /// </summary>
        public event EventHandler BtnEraseClick;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Assigned only by the two-argument constructor, which is also the only one that shows the
        /// Erase button.
        /// </summary>
        public MessageHandler mHandler;
        /// <summary>
        /// The Lbl properties change the caption labels, not the displayed values.
        /// </summary>
        public string LblNandMaker
        {
            get { return this.lblNandMaker.Text; }
            set { this.lblNandMaker.Text = value; }
        }
        public string LblNandType
        {
            get { return this.lblNandType.Text; }
            set { this.lblNandType.Text = value; }
        }
        public string LblFactoryBadBlocks
        {
            get { return this.lblFactoryBadBlocks.Text; }
            set { this.lblFactoryBadBlocks.Text = value; }
        }
        public string LblTotalBadBlocks
        {
            get { return this.lblTotalBadBlocks.Text; }
            set { this.lblTotalBadBlocks.Text = value; }
        }
        public string LblNumEmptyBlocks
        {
            get { return lblNumEmptyBlocks.Text; }
            set { this.lblNumEmptyBlocks.Text = value; }
        }

        /// <summary>
        /// These properties set the values shown in the read-only boxes beside the captions.
        /// </summary>
        public string NandMakerText
        {
            get { return this.tbxNandMaker.Text; }
            set { this.tbxNandMaker.Text = value; }
        }
        public string NandTypeText
        {
            get { return this.tbxNandType.Text; }
            set { this.tbxNandType.Text = value; }
        }
        public string FactoryBadBlocksText
        {
            get { return this.tbxFactoryBadBlocks.Text; }
            set { this.tbxFactoryBadBlocks.Text = value; }
        }
        public string TotalBadBlocksText
        {
            get { return this.tbxTotalBadBlocks.Text; }
            set { this.tbxTotalBadBlocks.Text = value; }
        }

        public string NumEmptyBlocksText
        {
            get { return this.tbxNumEmptyBlocks.Text; }
            set { this.tbxNumEmptyBlocks.Text = value; }
        }

        public string BtnEraseText
        {
            get { return this.btnErase.Text; }
            set { this.btnErase.Text = value; }
        }
        public string BtnExitText
        {
            get { return this.btnExit.Text; }
            set { this.btnExit.Text = value; }
        }
        public string FormName
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public MemInfoForm()
        {
            InitializeComponent();

            // Without Erase, the form shrinks to 240 and Exit moves up to y 176, just below the
            // fifth row at y 144.
            this.btnErase.Visible = false;

            Height = 240;
            this.btnExit.SetBounds(232, 176, 48, 23);

        }

        public MemInfoForm( bool erase , string infoMessages )
        {
            InitializeComponent();

            // With Erase at y 200, the form grows to 300 and Exit sits lower, at y 240.
            this.btnErase.Visible = true;

            Height = 300;
            this.btnExit.SetBounds(232, 240, 48, 23);

            // The Erase confirmation text is looked up through this handler.
            this.mHandler = new MessageHandler( infoMessages );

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
        /// Places caption/value pairs in rows 32 pixels apart starting at y 16, with captions at x
        /// 8 and read-only boxes at x 144.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MemInfoForm));
            this.tbxNandMaker = new TextBox();
            this.tbxNandType = new System.Windows.Forms.TextBox();
            this.tbxFactoryBadBlocks = new System.Windows.Forms.TextBox();
            this.tbxTotalBadBlocks = new System.Windows.Forms.TextBox();
            this.tbxNumEmptyBlocks = new System.Windows.Forms.TextBox();
            this.lblNandMaker = new System.Windows.Forms.Label();
            this.lblNandType = new System.Windows.Forms.Label();
            this.lblFactoryBadBlocks = new System.Windows.Forms.Label();
            this.lblTotalBadBlocks = new System.Windows.Forms.Label();
            this.lblNumEmptyBlocks = new System.Windows.Forms.Label();
            this.btnErase = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbxNandMaker
            // 
            this.tbxNandMaker.Location = new System.Drawing.Point(144, 16);
            this.tbxNandMaker.Name = "tbxNandMaker";
            this.tbxNandMaker.ReadOnly = true;
            this.tbxNandMaker.TabIndex = 0;
            this.tbxNandMaker.Text = "";
            // 
            // tbxNandType
            // 
            this.tbxNandType.Location = new System.Drawing.Point(144, 48);
            this.tbxNandType.Name = "tbxNandType";
            this.tbxNandType.ReadOnly = true;
            this.tbxNandType.TabIndex = 1;
            this.tbxNandType.Text = "";
            // 
            // tbxFactoryBadBlocks
            // 
            this.tbxFactoryBadBlocks.Location = new System.Drawing.Point(144, 80);
            this.tbxFactoryBadBlocks.Name = "tbxFactoryBadBlocks";
            this.tbxFactoryBadBlocks.ReadOnly = true;
            this.tbxFactoryBadBlocks.TabIndex = 2;
            this.tbxFactoryBadBlocks.Text = "";
            // 
            // tbxTotalBadBlocks
            // 
            this.tbxTotalBadBlocks.Location = new System.Drawing.Point(144, 112);
            this.tbxTotalBadBlocks.Name = "tbxTotalBadBlocks";
            this.tbxTotalBadBlocks.ReadOnly = true;
            this.tbxTotalBadBlocks.TabIndex = 3;
            this.tbxTotalBadBlocks.Text = "";
            // 
            // tbxNumEmptyBlocks
            // 
            this.tbxNumEmptyBlocks.Location = new System.Drawing.Point(144, 144);
            this.tbxNumEmptyBlocks.Name = "tbxNumEmptyBlocks";
            this.tbxNumEmptyBlocks.ReadOnly = true;
            this.tbxNumEmptyBlocks.TabIndex = 4;
            this.tbxNumEmptyBlocks.Text = "";
            // 
            // lblNandMaker
            // 
            this.lblNandMaker.Location = new System.Drawing.Point(8, 16);
            this.lblNandMaker.Name = "lblNandMaker";
            this.lblNandMaker.Size = new System.Drawing.Size(128, 23);
            this.lblNandMaker.TabIndex = 5;
            this.lblNandMaker.Text = "NAND Maker";
            // 
            // lblNandType
            // 
            this.lblNandType.Location = new System.Drawing.Point(8, 48);
            this.lblNandType.Name = "lblNandType";
            this.lblNandType.Size = new System.Drawing.Size(128, 23);
            this.lblNandType.TabIndex = 6;
            this.lblNandType.Text = "NAND Type";
            // 
            // lblFactoryBadBlocks
            // 
            this.lblFactoryBadBlocks.Location = new System.Drawing.Point(8, 80);
            this.lblFactoryBadBlocks.Name = "lblFactoryBadBlocks";
            this.lblFactoryBadBlocks.Size = new System.Drawing.Size(128, 23);
            this.lblFactoryBadBlocks.TabIndex = 7;
            this.lblFactoryBadBlocks.Text = "Factory Bad Blocks";
            // 
            // lblTotalBadBlocks
            // 
            this.lblTotalBadBlocks.Location = new System.Drawing.Point(8, 112);
            this.lblTotalBadBlocks.Name = "lblTotalBadBlocks";
            this.lblTotalBadBlocks.Size = new System.Drawing.Size(128, 23);
            this.lblTotalBadBlocks.TabIndex = 8;
            this.lblTotalBadBlocks.Text = "Total Bad Blocks";
            // 
            // lblNumEmptyBlocks
            // 
            this.lblNumEmptyBlocks.Location = new System.Drawing.Point(8, 144);
            this.lblNumEmptyBlocks.Name = "lblNumEmptyBlocks";
            this.lblNumEmptyBlocks.Size = new System.Drawing.Size(128, 23);
            this.lblNumEmptyBlocks.TabIndex = 9;
            this.lblNumEmptyBlocks.Text = "Num Empty Blocks";
            // 
            // btnErase
            // 
            this.btnErase.Location = new System.Drawing.Point(104, 200);
            this.btnErase.Name = "btnErase";
            this.btnErase.TabIndex = 12;
            this.btnErase.Text = "Erase";
            this.btnErase.Click += new System.EventHandler(this.btnErase_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(232, 240);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(48, 23);
            this.btnExit.TabIndex = 13;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // MemInfoForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnErase);
            this.Controls.Add(this.lblNumEmptyBlocks);
            this.Controls.Add(this.lblTotalBadBlocks);
            this.Controls.Add(this.lblFactoryBadBlocks);
            this.Controls.Add(this.lblNandType);
            this.Controls.Add(this.lblNandMaker);
            this.Controls.Add(this.tbxNumEmptyBlocks);
            this.Controls.Add(this.tbxTotalBadBlocks);
            this.Controls.Add(this.tbxFactoryBadBlocks);
            this.Controls.Add(this.tbxNandType);
            this.Controls.Add(this.tbxNandMaker);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MemInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MemInfoForm";
            this.ResumeLayout(false);

        }

        private void btnErase_Click(object sender, EventArgs e)
        {
            // The prompt text is read from MessageDescription right after raising the ConfirmErase
            // message. It is shown with an empty caption and Yes/No buttons.
            this.mHandler.RaiseMessage("ConfirmErase");
            DialogResult answer = MessageBox.Show(this.mHandler.MessageDescription, "", MessageBoxButtons.YesNo);
            if (answer == DialogResult.Yes)
            {
                // With no subscribers, Yes only closes the form.
                if (this.BtnEraseClick != null)
                    this.BtnEraseClick(this, EventArgs.Empty);
            }

            // Closes on both Yes and No.
            this.Close();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
