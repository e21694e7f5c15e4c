/*
 * Opens a fresh MainForm for each test, after deleting its settings file, and works it through
 * child controls found by name with Controls.Find. Answer handles every modal window. A WinForms
 * timer on the test thread inspects each newly opened modal form while the action is blocked in
 * ShowDialog. It fills folder and file dialogs through their private fields, records and closes
 * message boxes, and hands any other form to a callback. Export and the menu helpers return the
 * recorded message texts, so tests assert what the user was told as well as the files written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using SmartKey_UI;
using SmartKey_UI.Export;
using Xunit;

/// <summary>
/// Drives SmartKey_UI's MainForm as a user does: the controller settings, the shown export
/// control's inputs, Export and the menu's dialogs. Files start with the two header bytes the
/// native verify stand-in reads: file type (5 IUP, 2 BIOS, 10 BLX) and core type (0, 2 little endian).
/// </summary>
public class SmartKeyUITests : IDisposable
{
	/// <summary>
	/// A unique folder per test instance, deleted with everything in it by Dispose.
	/// </summary>
	private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "skui" + Guid.NewGuid().ToString("N"))).FullName;
	/// <summary>
	/// Lies under the XDG_CONFIG_HOME folder set by the static constructor, which runs before the
	/// first MainForm reads its settings.
	/// </summary>
	private static readonly string SettingsFile = Path.Combine(Path.GetTempPath(), "SmartKeyUITests", "pribero", "SmartKey", "SmartKey.xml");
	private MainForm form;

	static SmartKeyUITests()
	{
		// The application data folder, where MainForm keeps its settings, is one of these tests' own.
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "SmartKeyUITests"));
	}

	public SmartKeyUITests()
	{
		// Deleted so each test starts from default settings, including tests that write their own
		// entries.
		if (File.Exists(SettingsFile))
			File.Delete(SettingsFile);
		Open();
	}

	private void Open()
	{
		form = new MainForm();
		form.Show();
		// Lets the pending Load and layout messages run before the test reads the controls.
		Application.DoEvents();
	}

	public void Dispose()
	{
		form.Dispose();
		Directory.Delete(dir, true);
	}

	/// <summary>
	/// A little-endian (HS) export converts the files; a big-endian one copies and verifies them,
	/// here with a BIOS (copied as it is, so a conversion run counts it as not converted, which
	/// AutoRunControl.PerformValidation's comment says of APP + BIOS on little endian).
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AutoRunUploadExportsFolderAutorunAndManifest(bool littleEndian)
	{
		Get<CheckBox>(form, "checkBoxLittleEndian").Checked = littleEndian;
		var autoRun = Get<AutoRunControl>(form, "autoRunControl");
		Get<TextBox>(autoRun, "txtFolder").Text = "PRJ";
		// A little-endian run adds no BIOS, so the expected listings are built with or without
		// bios.bin.
		var bios = littleEndian ? new string[0] : new[] { "bios.bin" };
		if (!littleEndian)
		{
			Get<CheckBox>(autoRun, "checkBoxBios").Checked = true;
			Type(autoRun, "biosPath", NewFile("bios/bios.bin", 2, 0));
		}
		// Sits in the same folder but is never picked, so only app.iup is expected in the export.
		NewFile("src/other.iup", 5, 0);
		Pick(autoRun, "directoryBrowser", NewFile("src/app.iup", 5, 0));

		var shown = Export(Path.Combine(dir, "out"));

		var folder = Path.Combine(dir, "out", "PRJ");
		// Ordinal order puts the capital M of Manifest.dsc before app.iup.
		Assert.Equal(new[] { "Manifest.dsc", "app.iup" }.Concat(bios), Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
		// Header byte 1 becomes 2 when the file is converted and stays 0 when it is only copied.
		Assert.Equal(littleEndian ? 2 : 0, File.ReadAllBytes(Path.Combine(folder, "app.iup"))[1]);
		// autorun.txt holds the function, folder and name sections, then [BIO] before [IUP], each
		// followed by an empty line except the last.
		Assert.Equal(new[] { "[FUNCTION]", "UploadApplication", "", "[DIR]", "PRJ", "", "[NAM]", "My Autorun", "" }.Concat(bios.SelectMany(b => new[] { "[BIO]", b, "" })).Concat(new[] { "[IUP]", "app.iup" }),
			File.ReadAllLines(Path.Combine(dir, "out", "autorun.txt")));
		var manifest = File.ReadAllLines(Path.Combine(folder, "Manifest.dsc"));
		Assert.Contains("Export=Autorun", manifest);
		// The [Files] section numbers the files from 0 with the BIOS first, for example 0=bios.bin
		// then 1=app.iup.
		Assert.Equal(bios.Concat(new[] { "app.iup" }).Select((f, i) => i + "=" + f), manifest.SkipWhile(l => l != "[Files]").Skip(1).Where(l => l.Length > 0));
		Assert.Equal(new[] { "The files have been exported to " + Path.Combine(dir, "out") + "." }, shown);
	}

	[Fact]
	public void AutoRunDownloadExportWritesOnlyTheFunction()
	{
		var autoRun = Get<AutoRunControl>(form, "autoRunControl");
		Get<ComboBox>(autoRun, "comboBoxMode").SelectedIndex = 1;
		// Index 1 in both combos gives a DownloadLogs run, whose autorun.txt holds only the
		// function section.
		Get<ComboBox>(autoRun, "comboBoxFunction").SelectedIndex = 1;

		Export(dir);

		Assert.Equal(new[] { "[FUNCTION]", "DownloadLogs" }, File.ReadAllLines(Path.Combine(dir, "autorun.txt")));
	}

	[Fact]
	public void ZipExportHoldsTheFilesAndManifest()
	{
		// Index 1 selects the zip export and shows zipFileControl.
		Get<ComboBox>(form, "comboBoxExport").SelectedIndex = 1;
		var zipControl = Get<ZipFileControl>(form, "zipFileControl");
		Pick(zipControl, "folderBrowser", NewFile("src/app.iup", 5, 0));
		var zip = Path.Combine(dir, "kit.zip");

		var shown = Export(zip);

		using (var file = new ZipFile(zip))
		{
			Assert.Equal(new[] { "Manifest.dsc", "app.iup" }, file.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n, StringComparer.Ordinal));
		}
		Assert.Equal(new[] { "The zip file " + zip + " has been created." }, shown);
	}

	[Fact]
	public void AutoRunInputRulesAreShownAndDisableExport()
	{
		// With ApplicaSupport on, OOI files are listed too.
		var settings = new BrariTra.Projects.CommonLibraries.Files.XMLConfigFile.XMLConfigFile(SettingsFile, false);
		settings.WriteEntry("Settings", "ApplicaSupport", bool.TrueString);
		settings.Close();
		form.Dispose();
		Open();
		Get<CheckBox>(form, "checkBoxLittleEndian").Checked = true;
		var autoRun = Get<AutoRunControl>(form, "autoRunControl");
		Assert.Equal("No file has been selected.", Messages());
		Assert.False(Get<Button>(form, "btnExport").Enabled);

		Get<TextBox>(autoRun, "txtFolder").Text = "MY FOLDER";
		// "MY FOLDER" is 9 characters with a blank, and the description is 19 characters, one over
		// its limit of 18.
		Get<TextBox>(autoRun, "txtDescription").Text = new string('d', 19);
		// The label lists all current errors on separate lines, in this order.
		Assert.Equal(new[] { "The description can be at most 18 characters long.", "The folder name cannot contain blanks.", "The folder name can be at most 8 characters long.", "No file has been selected." }, Messages().Split('\n'));
		var messages = Get<Label>(form, "lblMessages");
		// With four lines, the label has to grow to at least its preferred height.
		Assert.True(messages.Height >= messages.PreferredHeight, messages.Height + " < " + messages.PreferredHeight);

		Get<TextBox>(autoRun, "txtFolder").Text = "PRJ";
		Get<TextBox>(autoRun, "txtDescription").Text = string.Empty;
		Get<CheckBox>(autoRun, "checkBoxBios").Checked = true;
		Assert.Equal("No BIOS file has been selected.", Messages());
		// This file's header has type 5 (IUP), not 2 (BIOS), so the BIOS rule rejects it.
		Type(autoRun, "biosPath", NewFile("src/app.iup", 5, 0));
		Assert.Equal("The file selected is not a BIOS file.", Messages());

		// Each refused file opens a message box, and Answer collects their texts. Little endian is
		// on, so the BLX is refused; the BIOS type belongs to Add BIOS; only the first of each
		// VV2, PVT, LCT and OOI pair is kept.
		var refused = Answer(() => Pick(autoRun, "directoryBrowser", NewFile("src/a.blx", 10, 0), NewFile("src/b.bin", 2, 0),
			NewFile("src/c.vv2", 0, 0), NewFile("src/d.vv2", 0, 0), NewFile("src/e.pvt", 11, 0), NewFile("src/f.pvt", 11, 0),
			NewFile("src/g.lct", 12, 0), NewFile("src/h.lct", 12, 0), NewFile("src/i.ooi", 0, 0), NewFile("src/j.ooi", 0, 0)));
		Assert.Equal(new[] { "A BLX file cannot be added for a little endian (HS) controller.", "A BIOS file can only be added with Add BIOS.",
			"Only one VV2 file can be added.", "Only one PVT file can be added.", "Only one LCT file can be added.", "Only one OOI file can be added." }, refused);
		// Column 1 of each selected row holds the full path.
		Assert.Equal(new[] { "c.vv2", "e.pvt", "g.lct", "i.ooi" }, Get<ListBox>(autoRun, "listBox2").Items.Cast<System.Data.DataRowView>().Select(r => Path.GetFileName((string)r[1])));

		// A real BIOS file clears the last message and enables Export.
		Type(autoRun, "biosPath", NewFile("bios/bios.bin", 2, 0));
		Assert.Equal(string.Empty, Messages());
		Assert.True(Get<Button>(form, "btnExport").Enabled);
	}

	[Fact]
	public void ZipInputRulesSizeBlxAndNameLength()
	{
		Get<ComboBox>(form, "comboBoxExport").SelectedIndex = 1;
		var zipControl = Get<ZipFileControl>(form, "zipFileControl");
		// Index 1 targets the tERA box, which has a size limit: 1048577 bytes is one byte over 1
		// MB (1048576).
		Get<ComboBox>(zipControl, "comboBoxDestination").SelectedIndex = 1;
		// A folder that does not exist lists no files.
		Type(zipControl, "folderBrowser", Path.Combine(dir, "sr"));
		Assert.Equal("No file has been selected.", Messages());
		Pick(zipControl, "folderBrowser", NewFile("src/big.iup", 5, 0, 1048577), NewFile("src/a.blx", 10, 0));
		Assert.Equal("A zip file for the tERA box can hold at most 1 MB of files.", Messages());

		Get<CheckBox>(form, "checkBoxLittleEndian").Checked = true;
		Assert.Equal(new[] { "A zip file for the tERA box can hold at most 1 MB of files.", "A BLX file cannot be added for a little endian (HS) controller." }, Messages().Split('\n'));

		// Switching back to index 0 and big endian removes both errors.
		Get<ComboBox>(zipControl, "comboBoxDestination").SelectedIndex = 0;
		Get<CheckBox>(form, "checkBoxLittleEndian").Checked = false;
		Assert.Equal(string.Empty, Messages());
		// Without .zip the name is 17 characters, one over the limit, so Export shows the error
		// and writes nothing.
		var zip = Path.Combine(dir, "a-name-of-17-char.zip");
		Assert.Equal(new[] { "The zip file name can be at most 16 characters long." }, Export(zip));
		Assert.False(File.Exists(zip));

		// A path the host sets lists that folder's files; removing a path that is not listed does nothing.
		var available = Get<ListBox>(zipControl, "listBox1");
		Type(zipControl, "folderBrowser", dir);
		// Setting SelectedPath from code lists the two files in src, big.iup and a.blx.
		Get<FileBrowser>(zipControl, "folderBrowser").SelectedPath = Path.Combine(dir, "src");
		Assert.Equal(2, available.Items.Count);
		zipControl.Controls.Find("ListSelect", true).OfType<SmartKey_UI.UserControls.ListSelect>().Single().listBox1Remove(new[] { Path.Combine(dir, "none.iup") });
		Assert.Equal(2, available.Items.Count);
	}

	[Fact]
	public void PLanAddressDialogKeepsTheCheckedAddresses()
	{
		bool[] shownChecked = null;
		// Checks addresses 3 and 17 and confirms, then reopens the dialog to read what it shows
		// and closes it without Ok.
		Answer(() => MenuItem("pLAN addresses").PerformClick(), other: f =>
		{
			Get<CheckBox>(f, "cbxpLAN3").Checked = true;
			Get<CheckBox>(f, "cbxpLAN17").Checked = true;
			Get<Button>(f, "btnOk").PerformClick();
		});
		Answer(() => MenuItem("pLAN addresses").PerformClick(), other: f =>
		{
			shownChecked = Enumerable.Range(0, 32).Select(i => Get<CheckBox>(f, "cbxpLAN" + i).Checked).ToArray();
			f.Close();
		});

		Assert.Equal(new[] { 3, 17 }, Enumerable.Range(0, 32).Where(i => shownChecked[i]));
		// Confirming saves the checked addresses, comma separated, into the settings file.
		Assert.Contains("key=\"pLanAddressList\" value=\"3,17\"", File.ReadAllText(SettingsFile));

		// A dialog shown again gives only what is checked at its second Ok.
		var dialog = new PLanAddressSelect("3,17");
		Answer(() => dialog.ShowDialog(form), other: f => Get<Button>(f, "btnOk").PerformClick());
		Assert.Equal("3,17", dialog.pLanAddressList);
		Answer(() => dialog.ShowDialog(form), other: f =>
		{
			Get<Button>(f, "btnUnselectAll").PerformClick();
			Get<Button>(f, "btnOk").PerformClick();
		});
		// After Unselect all and Ok, the list is empty, with nothing left over from the first Ok.
		Assert.Equal(string.Empty, dialog.pLanAddressList);
	}

	[Fact]
	public void DefaultDirectoryDialogKeepsTheDirectoryOnOkOnly()
	{
		string shown = null;
		Answer(() => MenuItem("Default directory").PerformClick(), other: f =>
		{
			Get<TextBox>(f, "tbxSelectedDir").Text = dir;
			Get<Button>(f, "btnOk").PerformClick();
		});
		// The second dialog shows the saved directory; its edit is dropped because the dialog is
		// closed without Ok.
		Answer(() => MenuItem("Default directory").PerformClick(), other: f =>
		{
			shown = Get<TextBox>(f, "tbxSelectedDir").Text;
			Get<TextBox>(f, "tbxSelectedDir").Text = "/elsewhere";
			f.Close();
		});

		Assert.Equal(dir, shown);
		Assert.Contains("key=\"DefaultDirectory\" value=\"" + dir + "\"", File.ReadAllText(SettingsFile));
	}

	[Theory]
	[InlineData(DialogResult.Yes, 1)]
	[InlineData(DialogResult.No, 0)]
	public void MemInfoFormEraseAsksFirst(DialogResult answer, int erased)
	{
		var memInfo = new MemInfoForm(true, Path.Combine(Application.StartupPath, "Language_EN.xml"));
		int raised = 0;
		memInfo.BtnEraseClick += (s, e) => raised++;
		memInfo.Show();

		// Exactly one confirmation is shown. Yes raises BtnEraseClick once and No not at all, and
		// the form is disposed either way.
		var asked = Answer(() => Get<Button>(memInfo, "btnErase").PerformClick(), answer: answer);

		Assert.Equal(new[] { "Erase the memory? Everything on it will be lost." }, asked);
		Assert.Equal(erased, raised);
		Assert.True(memInfo.IsDisposed);
	}

	[Fact]
	public void BrowseFolderShowsLabelBoxButtonAndTakesTheDialogPathOnOkOnly()
	{
		var browse = new BrowseFolder { tbxText = "typed" };
		form.Controls.Add(browse);
		Control label = Get<Label>(browse, "lblPath"), box = Get<TextBox>(browse, "tbxPath");
		var button = Get<Button>(browse, "btnBrowse");
		// Label, text box and button must not overlap and must stand in that order from left to
		// right.
		Assert.True(label.Right <= box.Left && box.Right <= button.Left, label.Bounds + " " + box.Bounds + " " + button.Bounds);

		// Cancel leaves the typed text, and a second click with OK replaces it with the dialog's
		// path.
		Answer(() => button.PerformClick(), dir, DialogResult.Cancel);
		Assert.Equal("typed", browse.tbxText);
		Answer(() => button.PerformClick(), dir);
		Assert.Equal(dir, browse.tbxText);
	}

	private string Messages()
	{
		// Carriage returns are stripped so the messages can be split on '\n' alone.
		return Get<Label>(form, "lblMessages").Text.Replace("\r", string.Empty);
	}

	private List<string> Export(string path)
	{
		// Clicks Export, with path answering any folder or file dialog it opens, and returns the
		// message texts shown.
		return Answer(() => Get<Button>(form, "btnExport").PerformClick(), path);
	}

	private ToolStripItem MenuItem(string text)
	{
		// Looks one level deep under the top menus; Single throws unless exactly one item has the
		// text.
		return form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).Single(i => i.Text == text);
	}

	/// <summary>
	/// Writes a file under the test folder: the two header bytes, then size - 2 bytes counting up.
	/// </summary>
	private string NewFile(string name, byte type, byte core, int size = 16)
	{
		var path = Path.Combine(dir, name);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		// With the default size of 16, fourteen bytes 0 to 13 follow the header; the byte cast
		// wraps for larger sizes.
		File.WriteAllBytes(path, new[] { type, core }.Concat(Enumerable.Range(0, size - 2).Select(i => (byte)i)).ToArray());
		return path;
	}

	/// <summary>
	/// Points the control's directory browser at the files' folder and adds each file to the
	/// selected list as the select button does.
	/// </summary>
	private static void Pick(Control control, string browser, params string[] files)
	{
		// The browser points at the first file's folder, so every file must sit in that folder.
		Type(control, browser, Path.GetDirectoryName(files[0]));
		var list = Get<ListBox>(control, "listBox1");
		foreach (var file in files)
		{
			// Selects the row whose path column matches; First throws if the file is not listed.
			list.SelectedIndex = Enumerable.Range(0, list.Items.Count).First(i => (string)((System.Data.DataRowView)list.Items[i])[1] == file);
			control.Controls.Find("ListSelect", true).OfType<SmartKey_UI.UserControls.ListSelect>().Single().btnSelect_Click_external();
		}
	}

	/// <summary>
	/// Types a path into the named file browser's box, as a user does.
	/// </summary>
	private static void Type(Control control, string browser, string path)
	{
		Get<TextBox>(Get<FileBrowser>(control, browser), "txtPath").Text = path;
	}

	private static T Get<T>(Control parent, string name) where T : Control
	{
		// Searches all levels below parent and expects exactly one control of type T with that
		// name.
		return parent.Controls.Find(name, true).OfType<T>().Single();
	}

	/// <summary>
	/// Runs act while a timer answers the modal windows it opens on this thread: a folder dialog gets
	/// path and answer, a file dialog path, a message box is closed with answer after its text is kept
	/// (the texts are returned), any other form is handed to other.
	/// </summary>
	private static List<string> Answer(System.Action act, string path = null, DialogResult answer = DialogResult.OK, Action<Form> other = null)
	{
		var texts = new List<string>();
		var done = new HashSet<Form>();
		const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
		var timer = new Timer { Interval = 100 };
		timer.Tick += (s, e) =>
		{
			// Handles only modal forms on this thread; done.Add returns false for a form already
			// handled, so each one is answered once.
			foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired && done.Add(f)).ToArray())
			{
				// The WinForms implementation in use links its dialog form to the
				// FolderBrowserDialog or FileDialog object through the private owner field.
				var owner = f.GetType().GetField("owner", field)?.GetValue(f);
				if (owner is FolderBrowserDialog)
				{
					((FolderBrowserDialog)owner).SelectedPath = path;
					f.DialogResult = answer;
				}
				else if (owner is FileDialog)
				{
					((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", field).GetValue(owner)).Text = path;
					((Button)typeof(FileDialog).GetField("openSaveButton", field).GetValue(owner)).PerformClick();
				}
				else if (f.GetType().Name == "MessageBoxForm")
				{
					// The box's text is kept before answer closes the box, and it is returned to
					// the caller.
					texts.Add((string)f.GetType().GetField("msgbox_text", field).GetValue(f));
					f.DialogResult = answer;
				}
				else
				{
					// other must be given whenever act opens a form that is none of the kinds
					// above.
					other(f);
				}
			}
		};
		timer.Start();
		try
		{
			act();
		}
		finally
		{
			// Disposed even when act throws, so the timer cannot go on answering windows of later
			// tests.
			timer.Dispose();
		}
		return texts;
	}
}
