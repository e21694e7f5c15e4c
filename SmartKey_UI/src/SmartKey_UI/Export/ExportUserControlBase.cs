/*
 * Base user control for export panels: it wraps a ListSelect file picker, exposes the picked
 * files, and gives subclasses hooks for exporting, resetting, translating and validating. When the
 * control becomes visible, Reset runs and then ResetUIText. Assigning a different LanguageFile
 * triggers TranslateUIText through OnLanguageChanged. Validation helpers add localized messages,
 * which they get from the shared MessageHandler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using BrariTra.Projects.CommonLibraries.ErrorHandlingUnicode;
using BrariTra.Projects.CommonLibraries.MessageHandlingUnicode;
using SmartKey_UI;
using SmartKey_UI.Export.Model;
using SmartKey_UI.UserControls;

namespace SmartKey_UI.Export
{
    public class ExportUserControlBase : UserControl
    {
        protected ListSelect listSelect;
        protected MessageHandler messageHandler;
        private IContainer components;

        /// <summary>
        /// Raised through OnCustomValidated, which passes this control as the sender.
        /// </summary>
        public event EventHandler<CustomValidateEventArgs> CustomValidated;

        public ExportUserControlBase()
        {
            InitializeComponent();
        }

        public MainForm MainForm { get; set; }
        public virtual string[] SelectedFiles { get { return listSelect.SelectedFiles; } }

        private string languageFile;
        public virtual string LanguageFile
        {
            get { return languageFile; }
            set
            {
                // Only a real change retranslates, so assigning the same path again does no work.
                if (languageFile != value)
                {
                    languageFile = value;
                    OnLanguageChanged();
                }
            }
        }

        public virtual string ErrorFile { get; set; }
        public virtual string Language { get; set; }

        public virtual MessageHandler MessageHandler
        {
            get
            {
                return messageHandler;
            }
            set
            {
                messageHandler = value;
                // The handler is also pushed into listSelect so the picker reports through the
                // same handler; listSelect is created by the constructor, so this setter relies on
                // it having run.
                listSelect.MessageHandler = value;
            }
        }

        public virtual void Export(bool isLittleEndian, string pcoType, ushort codePCOType, string pcoModel)
        {
        }

        protected virtual void Reset()
        {
        }

        protected virtual void ResetUIText()
        {
        }

        protected virtual void OnCustomValidated(CustomValidateEventArgs e)
        {
            // Copying to a local means a handler that unsubscribes between the null check and the
            // call cannot cause a null reference.
            var handler = CustomValidated;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void PerformValidation()
        {
        }

        protected virtual string GetUIText(string section, string node, string id)
        {
            // Both ErrorFile and LanguageFile are passed to the lookup, so both should be set
            // before UI text is requested.
            return ReadXml.readDescription(ErrorFile, LanguageFile, section, node, id);
        }

        protected virtual string InvokeLilliput(bool isLittleEndian, ushort codePCOType, LilliputFor lilliputFor)
        {
            return ExportUtil.InvokeLilliput(isLittleEndian, codePCOType, SelectedFiles, lilliputFor, this.MainForm, Language);
        }

        protected string AllFilters()
        {
            // Produces the nine FolderInspector extensions joined by "|", in the fixed order
            // listed.
            return string.Join("|", new string[]
            {
                FolderInspector.BinExtension,
                FolderInspector.BlbExtension,
                FolderInspector.BlxExtension,
                FolderInspector.DevExtension,
                FolderInspector.GrpExtension,
                FolderInspector.IupExtension,
                FolderInspector.LctExtension,
                FolderInspector.PvtExtension,
                FolderInspector.VV2Extension
            });
        }

        protected string GetMessageDescription(string key)
        {
            // In the designer, no message is raised and an empty string is returned.
            if (DesignMode)
            {
                return string.Empty;
            }

            if (MessageHandler != null)
            {
                // RaiseMessage must run first, because MessageDescription is read afterwards and
                // reflects the key just raised.
                MessageHandler.RaiseMessage(key);
                return MessageHandler.MessageDescription;
            }

            return string.Empty;
        }

        protected virtual void OnLanguageChanged()
        {
            TranslateUIText();
        }

        protected virtual void TranslateUIText()
        {
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Each time the control is shown, its state is reset first and then its UI text.
            if (this.Visible)
            {
                this.Reset();
                this.ResetUIText();
            }
        }

        protected virtual void SelectedFileValidation(List<string> messages, int minCount = 0)
        {
            // The test is equality, not "at most": with the default 0, the message appears only
            // when no file is selected; with minCount 1, a single selected file triggers it.
            if (this.SelectedFiles.Length == minCount)
            {
                string userMessage =
                  this.GetMessageDescription("NoFileHasBeenSelected");
                messages.Add(userMessage);
            }
        }

        protected void BlxFileValidation(List<string> messages)
        {
            if (this.SelectedFiles.Length > 0)
            {
                foreach (var file in this.SelectedFiles)
                {
                    // The extension is lowercased before comparison, and .blx files are rejected
                    // only when MainForm.IsLittleEndian is true, so MainForm must be set.
                    if (Path.GetExtension(file).ToLower() == FolderInspector.BlxExtension && this.MainForm.IsLittleEndian)
                    {
                        messages.Add(this.GetMessageDescription("CannotAddBlxFile"));
                        // The early return means at most one message is added, however many .blx
                        // files are selected.
                        return;
                    }
                }
            }
        }

        public void DoValidation()
        {
            // Public entry point for validation; the subclass's PerformValidation decides what is
            // checked.
            this.PerformValidation();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listSelect = new ListSelect();
            this.SuspendLayout();
            // 
            // listSelect
            // 
            this.listSelect.AutoSelectNext = false;
            this.listSelect.BackColor = System.Drawing.Color.Transparent;
            this.listSelect.cbxAllFilesChecked = false;
            this.listSelect.cbxAllFilesText = "All Files";
            this.listSelect.cbxAllFilesVisible = true;
            this.listSelect.checkBoxHeight = 237;
            this.listSelect.fileAddedName = null;
            this.listSelect.fileRemovedName = null;
            this.listSelect.isChanged = false;
            this.listSelect.isEmpty = true;
            this.listSelect.lblFileListText = "Files List";
            this.listSelect.lblFileSelectedText = "Files Selected";
            this.listSelect.listBox1Height = 204;
            this.listSelect.listBox2Height = 204;
            this.listSelect.Location = new System.Drawing.Point(0, 0);
            this.listSelect.Name = "listSelect";
            this.listSelect.ShowTotalSize = false;
            this.listSelect.Size = new System.Drawing.Size(680, 264);
            this.listSelect.TabIndex = 0;
            this.listSelect.TotalSelectedFileSize = 0;
            this.listSelect.TotalSizeLabelForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // ExportUserControlBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ExportUserControlBase";
            this.ResumeLayout(false);

        }
    }
}
