/*
 * ListSelect is a Windows Forms control that lets the user move files from an "available" list
 * (listBox1, bound to the table in ds1) to a "selected" list (listBox2, bound to the table in ds).
 * Both tables have two columns: MyColumn holds the display name (the text after the last
 * backslash) and MyColumn2 holds the full path, which is each list's value. addToListFile copies
 * the current listBox1 item into ds, and removeFromListFile deletes the current listBox2 item.
 * Along the way they keep a running byte total for the label and raise the AddingFile, FileAdded,
 * FileRemoved and TotalSelectedFileSizeChanged events. The button, double-click and checkbox
 * handlers wrap these two paths and raise FileListChanged. Callers fill the left list through
 * LoadFiles or listBox1_Add.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrariTra.Projects.CommonLibraries.MessageHandlingUnicode;

namespace SmartKey_UI.UserControls
{
	/// <summary>
	/// A control with two bound list boxes and move buttons; both DataSets must exist before any
	/// list method runs, so they are built in the constructor.
	/// </summary>
	public class ListSelect : UserControl
	{
		#region Properties

		#region Langauge

		public string lblFileListText
		{
			get { return lblFileList.Text.ToString(); }
			set { this.lblFileList.Text = value; }
		}

		/// <summary>
		/// Prefix that HandleTotalSize puts before the size; a new value shows only on the next
		/// HandleTotalSize call.
		/// </summary>
		public string TotalSizeText
		{
			get { return totalSizeText; }
			set { totalSizeText = value; }
		}

		public string lblFileSelectedText
		{
			get { return lblFileSelected.Text.ToString(); }
			set { this.lblFileSelected.Text = value; }
		}

		public string cbxAllFilesText
		{
			get { return cbxAllFiles.Text; }
			set { this.cbxAllFiles.Text = value; }
		}

		#endregion Language

		#region Listbox1(Available Files)

		/// <summary>
		/// Full path of the last file addToListFile tried to add, so FileAdded handlers can read
		/// it.
		/// </summary>
		public string fileAddedName
		{
			get { return pathFileName; }
			set { this.pathFileName = value; }
		}

		#endregion Listbox1

		#region Listbox2(Selected Files)

		/// <summary>
		/// Full path of the last file removeFromListFile removed, or "" when listBox2 had no
		/// selection.
		/// </summary>
		public string fileRemovedName
		{
			get { return fileToDelete; }
			set { this.fileToDelete = value; }
		}

		#endregion Listbox2

		#region CheckBox Selection

		public bool cbxAllFilesChecked
		{
			get { return this.cbxAllFiles.Checked; }
			set { cbxAllFiles.Checked = value; }
		}

		#endregion CheckBox

		#region TotalFileSize infromation

		/// <summary>
		/// Also gates counting: files added while this is false are never added to the total.
		/// </summary>
		public bool ShowTotalSize
		{
			get { return showTotalSize; }
			set
			{
				// The field must be stored before HandleLastRowVisibility, which reads this
				// property.
				showTotalSize = value;
				HandleLastRowVisibility();
				this.lblTotalSize.Visible = value;
			}
		}

		public Color TotalSizeLabelForeColor
		{
			get { return this.lblTotalSize.ForeColor; }
			set { this.lblTotalSize.ForeColor = value; }
		}

		#endregion

		#region Text of Files in the form String Array

		/// <summary>
		/// Display names of the selected files, in row order.
		/// </summary>
		public String[] FileSelected
		{
			get
			{
				String[] files = new String[ds.Tables[0].Rows.Count];
				for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
				{
					files[i] = ds.Tables[0].Rows[i][0].ToString();
				}
				return files;
			}
		}

		#endregion

		#region Path of Files in the form String Array

		/// <summary>
		/// Full paths of the selected files, in the same order as FileSelected.
		/// </summary>
		public String[] SelectedFiles
		{
			get
			{
				String[] files = new String[ds.Tables[0].Rows.Count];
				for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
				{
					files[i] = ds.Tables[0].Rows[i][1].ToString();
				}
				return files;
			}
		}

		#endregion

		#region Total file size getter

		/// <summary>
		/// Every assignment raises TotalSelectedFileSizeChanged, even when the value is unchanged.
		/// </summary>
		public long TotalSelectedFileSize
		{
			get
			{
				return totalSize;
			}
			set
			{
				totalSize = value;
				OnTotalSelectedFileSizeChanged(EventArgs.Empty);
			}
		}

		protected virtual void OnTotalSelectedFileSizeChanged(EventArgs e)
		{
			EventHandler handler = TotalSelectedFileSizeChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		#endregion

		#region isChanged

		public bool isChanged
		{
			get { return changed; }
			set { changed = value; }
		}

		#endregion

		#region isEmpty

		/// <summary>
		/// Only the button handlers update this flag; ResetAll, LoadFiles, double-click and the
		/// checkbox leave it as it is.
		/// </summary>
		public bool isEmpty
		{
			get { return rightpanelempty; }
			set { rightpanelempty = value; }
		}

		#endregion

		#region Allfiles visable

		public bool cbxAllFilesVisible
		{
			get { return showAllFiles; }
			set
			{
				showAllFiles = value;
				HandleLastRowVisibility();
				cbxAllFiles.Visible = value;
			}
		}

		#endregion

		#region control height property

		public int listBox1Height
		{
			get { return listBox1.Height; }
			set { listBox1.Height = value; }
		}

		public int listBox2Height
		{
			get { return listBox2.Height; }
			set { listBox2.Height = value; }
		}

		/// <summary>
		/// Reads and sets the checkbox's Top coordinate.
		/// </summary>
		public int checkBoxHeight
		{
			get { return cbxAllFiles.Top; }
			set { cbxAllFiles.Top = value; }
		}

		#endregion

		/// <summary>
		/// When true, each add through addToListFile clears the selected list first, so it holds at
		/// most one row; listBox2_Add and the checkbox do not apply this.
		/// </summary>
		[DefaultValue(false)]
		public bool SelectOneFile { get; set; }

		[DefaultValue(true)]
		public bool ShowAddOrRemoveAllButtons
		{
			set
			{
				btnRmoveAll.Visible = value;
				btnSelectAll.Visible = value;
			}
		}

		#endregion Properties

		#region Variables declaration

		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.ListBox listBox2;
		private System.Windows.Forms.Button btnSelect;
		private System.Windows.Forms.Label lblFileList;
		private System.Windows.Forms.Label lblFileSelected;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		private bool changed;
		/// <summary>
		/// Selected files, bound to listBox2.
		/// </summary>
		private DataSet ds;
		private string fileName;
		private System.Windows.Forms.Button btnUnSelect;
		private string pathFileName;
		private System.Windows.Forms.CheckBox cbxAllFiles;
		private string fileToDelete;
		/// <summary>
		/// Available files, bound to listBox1.
		/// </summary>
		private DataSet ds1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label lblTotalSize;
		public BrariTra.Projects.CommonLibraries.MessageHandlingUnicode.MessageHandler mHandler;
		private System.Windows.Forms.Button btnSelectAll;
		private System.Windows.Forms.Button btnRmoveAll;
		private bool showTotalSize;
		private bool showAllFiles;
		private long totalSize;

		private bool rightpanelempty = true;
		private String totalSizeText = "Total files size: ";
		/// <summary>
		/// KB is 1024 bytes and MB is 1024 * 1024 bytes, the thresholds HandleTotalSize uses.
		/// </summary>
		private long KB = 1024;
		private long MB = 1048576;

		#endregion Variables declaration

		#region Constructor

		public ListSelect()
		{
			// InitializeComponent must run first, because every following step uses the controls
			// it creates.
			InitializeComponent();
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = Color.Transparent;

			#region Initialize Selected Files Listbox

			ds = new DataSet("MyDataSet");
			ds.Tables.Add("MyDataTable");
			ds.Tables["MyDataTable"].Columns.Add("MyColumn");
			ds.Tables["MyDataTable"].Columns.Add("MyColumn2");
			listBox2.DataSource = ds.Tables["MyDataTable"];
			listBox2.DisplayMember = "MyColumn";
			listBox2.ValueMember = "MyColumn2";

			#endregion Initialize Selected Files Listbox

			#region Initialize Available Files Listbox

			ds1 = new DataSet("MyDataSet1");
			ds1.Tables.Add("MyDataTable1");
			ds1.Tables["MyDataTable1"].Columns.Add("MyColumn");
			ds1.Tables["MyDataTable1"].Columns.Add("MyColumn2");
			listBox1.DataSource = ds1.Tables["MyDataTable1"];
			listBox1.DisplayMember = "MyColumn";
			listBox1.ValueMember = "MyColumn2";
			listBox1.SelectedIndex = -1;

			#endregion Initialize Available Files Listbox

			// Initialize Total Size Labels
			ShowTotalSize = false;
			// With a zero total this shows "Total files size: 0 KB". Because showAllFiles is still
			// false, the last layout row is now collapsed until ShowTotalSize or
			// cbxAllFilesVisible is set true.
			HandleTotalSize(0);

			//Initialize excluded extensions
			TotalSizeExcludeExtensions = new List<string>();

			//Initialize Tool Tips for Add All/Remove All buttons.
			toolTip1.SetToolTip(btnSelectAll, "Add all files");
			toolTip1.SetToolTip(btnRmoveAll, "Remove all files");
		}

		#endregion Constructor

		#region Methods declaration

		/// <summary>
		/// Builds the handler that supplies the text of the duplicate-file warning; it must be set
		/// before a warning can be shown.
		/// </summary>
		public void setLanguage(string infoMessage)
		{
			mHandler = new MessageHandler(infoMessage);
		}

		/// <summary>
		/// Leaves btnSelectAll and btnRmoveAll as they are.
		/// </summary>
		public void EnableListSelect(bool enabled)
		{
			this.listBox1.Enabled = enabled;
			this.listBox2.Enabled = enabled;
			this.btnSelect.Enabled = enabled;
			this.btnUnSelect.Enabled = enabled;
			this.cbxAllFiles.Enabled = enabled;
		}

		/// <summary>
		/// Clears both lists and zeroes the total, which raises TotalSelectedFileSizeChanged.
		/// isChanged, isEmpty and the checkbox are not changed.
		/// </summary>
		public void ResetAll()
		{
			listBox1_Reset();
			listBox2_Reset();
			this.TotalSelectedFileSize = 0;
			HandleTotalSize(0);
		}

		/// <summary>
		/// After each successful add, moves the listBox1 selection to the next item, wrapping to
		/// the first.
		/// </summary>
		public bool AutoSelectNext { get; set; }

		/// <summary>
		/// Compared with the file's lowercased extension including the dot, so entries must look
		/// like ".txt".
		/// </summary>
		public List<string> TotalSizeExcludeExtensions { get; private set; }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// RowCount is 13, so this resizes row 12, which holds cbxAllFiles and lblTotalSize: 0 px
		/// hides it and 20 px shows it.
		/// </summary>
		private void HandleLastRowVisibility()
		{
			//If both Total Size and Select All buttons are invisible, hide all the last row.
			if (!cbxAllFilesVisible && !ShowTotalSize)
			{
				tableLayoutPanel1.RowStyles[tableLayoutPanel1.RowCount - 1] = new RowStyle(SizeType.Absolute, 0);
			}
			else
			{
				tableLayoutPanel1.RowStyles[tableLayoutPanel1.RowCount - 1] = new RowStyle(SizeType.Absolute, 20);
			}
		}

		/// <summary>
		/// Nothing is added unless a FileAdded handler is attached. A duplicate path skips the add,
		/// and AddingFile handlers may cancel it. Any exception, such as no listBox1 selection,
		/// ends the method silently.
		/// </summary>
		private void addToListFile(bool showWarning = true)
		{
			try
			{
				bool AddFile = false;
				// Example: "C:\data\a.txt" gives LastIndexOf 7 and the name "a.txt"; a path
				// without a backslash gives -1 and keeps the whole string.
				fileName = listBox1.SelectedValue.ToString().Substring(listBox1.SelectedValue.ToString().LastIndexOf("\\") + 1);
				if (FileAdded != null)
				{
					pathFileName = listBox1.SelectedValue.ToString();
					for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
					{
						// Paths are compared by exact, case-sensitive string equality.
						if (pathFileName == ds.Tables[0].Rows[i]["MyColumn2"].ToString())
						{
							AddFile = true;
							if (showWarning)
							{
								// file already selected
								mHandler.RaiseMessage("FileAlreadySelected");
								MessageBox.Show(mHandler.MessageDescription);
							}
						}
					}
					if (!AddFile)
					{
						//Raise AddingFile event
						AddingFileEventArgs e = new AddingFileEventArgs(pathFileName, showWarning);

						OnAddingFile(e);

						//return if user canceled adding file (e.g. user has no right to access file)
						if (e.Cancel)
						{
							return;
						}
						if (SelectOneFile == true)
						{
							// Runs after the duplicate check and cancellation, so a cancelled add
							// keeps the old selection.
							ds.Tables[0].Clear();
						}
						// The new row is filled after it is added; the bound listBox2 shows it at
						// once.
						ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
						ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1]["MyColumn"] = fileName;
						ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1]["MyColumn2"] = pathFileName;

						if (File.Exists(pathFileName) && ShowTotalSize)
						{
							var fileExtension = Path.GetExtension(pathFileName);
							if (!TotalSizeExcludeExtensions.Contains(fileExtension.ToLower()))
							{
								// Each += raises TotalSelectedFileSizeChanged once.
								this.TotalSelectedFileSize += new FileInfo(pathFileName).Length;
								HandleTotalSize(this.TotalSelectedFileSize);
							}
						}
						this.FileAdded(this, EventArgs.Empty);
						if (AutoSelectNext)
						{
							// Example: with 5 items and index 4 selected, next is 5, which is past
							// 4, so it wraps to 0.
							int next = listBox1.SelectedIndex + 1;
							if (next > listBox1.Items.Count - 1)
							{
								next = 0;
							}
							listBox1.SelectedIndex = next;
						}
					}
				}
			}
			catch (Exception) { }
		}

		protected virtual void OnAddingFile(AddingFileEventArgs e)
		{
			EventHandler<AddingFileEventArgs> handler = AddingFile;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnFileListChanged(EventArgs e)
		{
			EventHandler handler = FileListChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Example: 1,572,864 bytes is at least MB and shows "1.5 MB"; 500 bytes is 500/1024 =
		/// 0.488, rounded to "0.49 KB". The "0.##" format drops trailing zeros, so 2 MB shows as "2
		/// MB".
		/// </summary>
		private void HandleTotalSize(long totalSize)
		{
			double MbSize;
			double KbSize;

			if (totalSize >= MB)
			{
				MbSize = Math.Round((double)totalSize / MB, 2, MidpointRounding.AwayFromZero);
				lblTotalSize.Text = this.TotalSizeText + string.Format("{0:0.##} MB", MbSize);
				return;
			}

			KbSize = Math.Round((double)totalSize / KB, 2, MidpointRounding.AwayFromZero);
			lblTotalSize.Text = this.TotalSizeText + string.Format("{0:0.##} KB", KbSize);
		}

		private void removeFromListFile()
		{
			// Resetting first stops a stale path from the previous call being removed again.
			fileToDelete = "";
			try
			{
				if (listBox2.SelectedValue != null)
				{
					fileToDelete = listBox2.SelectedValue.ToString();
				}
			}
			catch (Exception) { }
			if (fileToDelete != "")
			{
				int i = 0;
				for (; i < ds.Tables[0].Rows.Count; i++)
				{
					if (ds.Tables[0].Rows[i]["MyColumn2"].ToString() == fileToDelete)
					{ break; }
				}
				ds.Tables[0].Rows.Remove(ds.Tables[0].Rows[i]);

				//Handle total file size
				if (File.Exists(fileToDelete) && ShowTotalSize)
				{
					var fileExtension = Path.GetExtension(fileToDelete);
					if (!TotalSizeExcludeExtensions.Contains(fileExtension.ToLower()))
					{
						// Subtracts the file's current length on disk. The clamp below keeps the
						// total from going negative when that length differs from what was added.
						this.TotalSelectedFileSize -= new FileInfo(fileToDelete).Length;
						if (this.TotalSelectedFileSize < 0)
						{
							this.TotalSelectedFileSize = 0;
						}
						HandleTotalSize(this.TotalSelectedFileSize);
					}
				}

				// Unchecking fires cbxAllFiles_CheckedChanged, which clears ds again and raises
				// CheckboxChecked, but only if the box was checked.
				if(ds.Tables[0].Rows.Count == 0)
				{
					/*Handle Select All checkbox -- 
					 * If user select all waveform files and then remove all of them(thus nothing), uncheck the
					 * checkbox. 
					 */
					cbxAllFiles.Checked = false;
				}

				//Raise event
				if (FileRemoved != null)
				{
					// Raised after the row and the size have been removed.
					FileRemoved(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Removes the first row whose path matches each non-empty entry; no events are raised.
		/// </summary>
		public void listBox1Remove(string[] fileName)
		{
			for (int index = 0; index < fileName.Length; index++)
			{
				if (fileName[index] != "")
				{
					int i = 0;
					for (; i < ds1.Tables[0].Rows.Count; i++)
					{
						if (ds1.Tables[0].Rows[i]["MyColumn2"].ToString() == fileName[index])
						{ break; }
					}
					// A path that is not listed leaves i equal to Count and is skipped.
					if (i < ds1.Tables[0].Rows.Count)
						ds1.Tables[0].Rows.Remove(ds1.Tables[0].Rows[i]);
				}
			}
		}

		/// <summary>
		/// A path not in the list leaves i equal to Count, so the row lookup throws
		/// IndexOutOfRangeException, which is caught and that path is skipped.
		/// </summary>
		public void listBox1Remove(System.Collections.ArrayList fileName)
		{
			for (int index = 0; index < fileName.Count; index++)
			{
				if (fileName[index].ToString() != "")
				{
					int i = 0;
					for (; i < ds1.Tables[0].Rows.Count; i++)
					{
						if (ds1.Tables[0].Rows[i]["MyColumn2"].ToString() == fileName[index].ToString())
						{ break; }
					}
					try
					{
						ds1.Tables[0].Rows.Remove(ds1.Tables[0].Rows[i]);
					}
					catch (IndexOutOfRangeException) { }
				}
			}
		}

		/// <summary>
		/// Appends rows without checking for duplicates or raising events.
		/// </summary>
		public void listBox1_Add(string[] fileName)
		{
			for (int i = 0; i < fileName.Length; i++)
			{
				ds1.Tables[0].Rows.Add(ds1.Tables[0].NewRow());
				ds1.Tables[0].Rows[ds1.Tables[0].Rows.Count - 1]["MyColumn"] = fileName[i].Substring(fileName[i].LastIndexOf("\\") + 1);
				ds1.Tables[0].Rows[ds1.Tables[0].Rows.Count - 1]["MyColumn2"] = fileName[i];
			}
		}

		/// <summary>
		/// Bypasses AddingFile, FileAdded, SelectOneFile and the size total.
		/// </summary>
		public void listBox2_Add(string[] fileName)
		{
			for (int i = 0; i < fileName.Length; i++)
			{
				ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
				ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1]["MyColumn"] = fileName[i].Substring(fileName[i].LastIndexOf("\\") + 1);
				ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1]["MyColumn2"] = fileName[i];
			}
		}

		/// <summary>
		/// Write-only alternative to setLanguage for supplying a ready handler.
		/// </summary>
		public BrariTra.Projects.CommonLibraries.MessageHandlingUnicode.MessageHandler MessageHandler
		{
			set
			{
				mHandler = value;
			}
		}

		public void LoadFiles(string directory, string filter = null)
		{
			// Both lists are cleared before the folder is checked, so a missing folder leaves both
			// empty.
			listBox1_Reset();
			listBox2_Reset();
			// The raw text of a path box may name no folder yet (a path being typed): the list then
			// stays empty.
			if (!Directory.Exists(directory))
			{
				return;
			}
			if (filter == "" || filter == null)
			{
				listBox1_Add(Directory.GetFiles(directory));
			}
			else
			{
				//Filter should be in the format like this:
				//".txt|.doc|.img"
				List<string> extensions = new List<string>(filter.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));

				List<string> files = new List<string>();

				string fileExtension;

				foreach (var file in Directory.GetFiles(directory))
				{
					fileExtension = Path.GetExtension(file).ToLower();
					if (extensions.Contains(fileExtension))
					{
						files.Add(file);
					}
				}
				listBox1_Add(files.ToArray());
			}
		}

		public void SetInfo(string info)
		{
			this.toolTip1.SetToolTip(lblTotalSize, info);
		}

		/// <summary>
		/// Clears rows only; no event is raised and the total is left unchanged.
		/// </summary>
		public void listBox1_Reset()
		{
			ds1.Tables[0].Rows.Clear();
		}

		public void listBox2_Reset()
		{
			ds.Tables[0].Rows.Clear();
		}

		#region Component Designer generated code
		/// <summary>
		/// Builds a 7-column, 13-row grid: both lists span 11 rows from row 1, the move buttons sit
		/// in column 3, and row 12 holds the checkbox and the size label.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.lblFileList = new System.Windows.Forms.Label();
			this.btnSelect = new System.Windows.Forms.Button();
			this.listBox2 = new System.Windows.Forms.ListBox();
			this.lblFileSelected = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnUnSelect = new System.Windows.Forms.Button();
			this.cbxAllFiles = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.lblTotalSize = new System.Windows.Forms.Label();
			this.btnRmoveAll = new System.Windows.Forms.Button();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBox1.HorizontalScrollbar = true;
			this.listBox1.Location = new System.Drawing.Point(13, 24);
			this.listBox1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.listBox1.Name = "listBox1";
			this.tableLayoutPanel1.SetRowSpan(this.listBox1, 11);
			this.listBox1.Size = new System.Drawing.Size(284, 216);
			this.listBox1.TabIndex = 0;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
			// 
			// lblFileList
			// 
			this.lblFileList.Location = new System.Drawing.Point(10, 0);
			this.lblFileList.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.lblFileList.Name = "lblFileList";
			this.lblFileList.Size = new System.Drawing.Size(208, 23);
			this.lblFileList.TabIndex = 1;
			this.lblFileList.Text = "Files List";
			// 
			// btnSelect
			// 
			this.btnSelect.Location = new System.Drawing.Point(315, 39);
			this.btnSelect.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new System.Drawing.Size(45, 24);
			this.btnSelect.TabIndex = 2;
			this.btnSelect.Text = ">>";
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// listBox2
			// 
			this.listBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBox2.HorizontalScrollbar = true;
			this.listBox2.Location = new System.Drawing.Point(383, 24);
			this.listBox2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.listBox2.Name = "listBox2";
			this.tableLayoutPanel1.SetRowSpan(this.listBox2, 11);
			this.listBox2.Size = new System.Drawing.Size(284, 216);
			this.listBox2.TabIndex = 3;
			this.listBox2.SelectedIndexChanged += new System.EventHandler(this.listBox2_SelectedIndexChanged);
			// 
			// lblFileSelected
			// 
			this.lblFileSelected.Location = new System.Drawing.Point(380, 0);
			this.lblFileSelected.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.lblFileSelected.Name = "lblFileSelected";
			this.lblFileSelected.Size = new System.Drawing.Size(200, 23);
			this.lblFileSelected.TabIndex = 4;
			this.lblFileSelected.Text = "Files Selected";
			// 
			// btnUnSelect
			// 
			this.btnUnSelect.Location = new System.Drawing.Point(315, 78);
			this.btnUnSelect.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.btnUnSelect.Name = "btnUnSelect";
			this.btnUnSelect.Size = new System.Drawing.Size(45, 23);
			this.btnUnSelect.TabIndex = 5;
			this.btnUnSelect.Text = "<<";
			this.btnUnSelect.Click += new System.EventHandler(this.btnUnSelect_Click);
			// 
			// cbxAllFiles
			// 
			this.cbxAllFiles.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cbxAllFiles.AutoSize = true;
			this.cbxAllFiles.Location = new System.Drawing.Point(13, 243);
			this.cbxAllFiles.Name = "cbxAllFiles";
			this.cbxAllFiles.Size = new System.Drawing.Size(61, 17);
			this.cbxAllFiles.TabIndex = 6;
			this.cbxAllFiles.Text = "All Files";
			this.cbxAllFiles.CheckedChanged += new System.EventHandler(this.cbxAllFiles_CheckedChanged);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.ColumnCount = 7;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanel1.Controls.Add(this.lblFileList, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.listBox2, 5, 1);
			this.tableLayoutPanel1.Controls.Add(this.listBox1, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblFileSelected, 5, 0);
			this.tableLayoutPanel1.Controls.Add(this.cbxAllFiles, 1, 12);
			this.tableLayoutPanel1.Controls.Add(this.btnSelect, 3, 2);
			this.tableLayoutPanel1.Controls.Add(this.lblTotalSize, 5, 12);
			this.tableLayoutPanel1.Controls.Add(this.btnRmoveAll, 3, 10);
			this.tableLayoutPanel1.Controls.Add(this.btnUnSelect, 3, 4);
			this.tableLayoutPanel1.Controls.Add(this.btnSelectAll, 3, 8);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 13;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(680, 264);
			this.tableLayoutPanel1.TabIndex = 7;
			// 
			// lblTotalSize
			// 
			this.lblTotalSize.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lblTotalSize.AutoSize = true;
			this.lblTotalSize.Location = new System.Drawing.Point(571, 248);
			this.lblTotalSize.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.lblTotalSize.Name = "lblTotalSize";
			this.lblTotalSize.Size = new System.Drawing.Size(96, 13);
			this.lblTotalSize.TabIndex = 7;
			this.lblTotalSize.Text = "Total file size 0 MB";
			// 
			// btnRmoveAll
			// 
			this.btnRmoveAll.Location = new System.Drawing.Point(315, 201);
			this.btnRmoveAll.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.btnRmoveAll.Name = "btnRmoveAll";
			this.btnRmoveAll.Size = new System.Drawing.Size(45, 24);
			this.btnRmoveAll.TabIndex = 8;
			this.btnRmoveAll.Text = "<<<";
			this.btnRmoveAll.Click += new System.EventHandler(this.OnRmoveAllClick);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Location = new System.Drawing.Point(315, 162);
			this.btnSelectAll.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size(45, 23);
			this.btnSelectAll.TabIndex = 9;
			this.btnSelectAll.Text = ">>>";
			this.btnSelectAll.Click += new System.EventHandler(this.OnSelectAllClick);
			// 
			// ListSelect
			// 
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "ListSelect";
			this.Size = new System.Drawing.Size(680, 264);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#region Events

		public event EventHandler FileAdded;
		/// <summary>
		/// Raised before the row is added; setting Cancel stops the add.
		/// </summary>
		public event EventHandler<AddingFileEventArgs> AddingFile;
		public event EventHandler TotalSelectedFileSizeChanged;
		public event EventHandler FileListChanged;

		private void listBox1_DoubleClick(object sender, EventArgs e)
		{
			// FileListChanged is raised even when nothing was added; isChanged is not set here.
			addToListFile();
			OnFileListChanged(EventArgs.Empty);
			listBox2.SelectedIndex = -1;
		}
		//For automation
		public void btnSelect_Click_external()
		{
			// Null arguments are fine because btnSelect_Click does not read them.
			btnSelect_Click(null, null);
		}
		private void btnSelect_Click(object sender, EventArgs e)
		{
			addToListFile();
			OnFileListChanged(EventArgs.Empty);
			listBox2.SelectedIndex = -1;
			changed = true;
			rightpanelempty = false;
		}

		/// <summary>
		/// Moves files in the left box to the right one
		/// </summary>
		private void OnSelectAllClick(object sender, EventArgs e)
		{
			if (listBox1.Items.Count == 0)
			{
				return;
			}
			// Auto-advance is turned off because the loop sets SelectedIndex itself; it is
			// restored afterwards.
			bool originalAutoSelectNext = AutoSelectNext;
			AutoSelectNext = false;
			//Simply raising the FileAdded event could not suffice the need for filters(a filter may be someting like "selecte files with the extensions .txt, .doc, .img").
			listBox2.BeginUpdate();
			listBox1.BeginUpdate();

			for (int i = 0; i < listBox1.Items.Count; i++)
			{
				// addToListFile reads SelectedValue, so each item is selected in turn. Warnings
				// are off, so duplicates are skipped silently.
				listBox1.SelectedIndex = i;
				addToListFile(false);
			}
			listBox1.SelectedIndex = 0;
			listBox1.EndUpdate();
			listBox2.EndUpdate();
			AutoSelectNext = originalAutoSelectNext;
			OnFileListChanged(EventArgs.Empty);
			changed = true;
			rightpanelempty = false;
		}
		/// <summary>
		/// Moves files from the right box back to the left one
		/// </summary>
		private void OnRmoveAllClick(object sender, EventArgs e)
		{
			listBox2.BeginUpdate();
			while (listBox2.Items.Count > 0)
			{
				//removeFromListFile will raise FileRemoved event
				listBox2.SelectedIndex = listBox2.Items.Count - 1;
				removeFromListFile();
			}
			listBox2.EndUpdate();
			OnFileListChanged(EventArgs.Empty);
			changed = true;
			rightpanelempty = true;
		}

		public event ListBox1SelectedEventHandler listBox1Selected;
		private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (listBox1.SelectedIndex != -1)
				{
					// Uses the table row at the list index, which relies on listBox1 showing ds1's
					// rows in table order.
					toolTip1.SetToolTip(listBox1, ds1.Tables[0].Rows[listBox1.SelectedIndex]["MyColumn2"].ToString());
					if (listBox1Selected != null)
						listBox1Selected(this, new ListBox1SelectedEventArgs(listBox1.SelectedValue.ToString()));
				}
			}
			catch (Exception) { }
		}
		private void listBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (listBox2.SelectedIndex != -1)
				{
					toolTip1.SetToolTip(listBox2, ds.Tables[0].Rows[listBox2.SelectedIndex]["MyColumn2"].ToString());
				}
			}
			catch (Exception) { }
		}

		public event EventHandler FileRemoved;

		private void btnUnSelect_Click(object sender, EventArgs e)
		{
			removeFromListFile();
			changed = true;
			OnFileListChanged(EventArgs.Empty);
			try
			{
				// On an empty list index 0 throws ArgumentOutOfRangeException, which falls back to
				// no selection.
				listBox2.SelectedIndex = 0;
			}
			catch (ArgumentOutOfRangeException)
			{
				listBox2.SelectedIndex = -1;
			}

			if (listBox2.Items.Count == 0)
			{
				rightpanelempty = true;
			}
		}

		/// <summary>
		/// Raised on every change of the checkbox, both checking and unchecking.
		/// </summary>
		public event EventHandler CheckboxChecked;

		/// <summary>
		/// Setting cbxAllFilesChecked from code also runs this handler.
		/// </summary>
		private void cbxAllFiles_CheckedChanged(object sender, EventArgs e)
		{
			if (cbxAllFiles.Checked)
			{
				// Replaces the whole selection with copies of all available rows, in order. No
				// AddingFile or FileAdded events are raised, and neither SelectOneFile nor the
				// size total applies.
				ds.Clear();
				for (int i = 0; i < listBox1.Items.Count; i++)
				{
					ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
					ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1]["MyColumn"] = ds1.Tables[0].Rows[i]["MyColumn"];
					ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1]["MyColumn2"] = ds1.Tables[0].Rows[i]["MyColumn2"];
				}
			}
			else
			{
				// Unchecking clears every selected file, including those added one by one.
				ds.Clear();
			}

			if (CheckboxChecked != null)
			{
				CheckboxChecked(this, EventArgs.Empty);
			}
		}
		#endregion Events
	}

	#endregion Methods declaration
}
