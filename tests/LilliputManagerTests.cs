/*
 * Runs the SmartKey, PcoManager and OneTool Lilliput controllers end to end on temporary files. It
 * checks the files they write, the diagnostic codes kept for each input file, the SmartKey report
 * and the removal of work folders. Each test instance gets its own root folder with src and dst
 * subfolders. A background thread acts as the user every 100 ms: it answers message boxes and
 * closes failed progress dialogs, and counts both so tests can assert how often each happened.
 * Dispose stops and joins that thread before it deletes the root.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LilliputManager;
using NotificationForm;
using OneTool.CommonLibraries.ZipLibraryWrapper;
using Xunit;

// Part 003 through its controllers, with the stand-ins of stubs/ (converter and verify library).
// Files start with their file type and core type: {6, 0} is a big-endian .blb, {6, 2} a little-endian one.
public class LilliputManagerTests : IDisposable
{
	/// <summary>
	/// The body after the two header bytes. The converter swaps it in pairs, so 12 34 56 78 becomes
	/// 34 12 78 56, which is what LittleEndian expects.
	/// </summary>
	static readonly byte[] Body = { 0x12, 0x34, 0x56, 0x78 };
	/// <summary>
	/// A Guid in the name keeps parallel or repeated runs out of each other's folders.
	/// </summary>
	readonly string root = Path.Combine(Path.GetTempPath(), "lm" + Guid.NewGuid().ToString("N"));
	readonly string source, destination;
	readonly Thread watcher;
	/// <summary>
	/// Written by Dispose on the test thread and read by the watcher loop, so it is volatile and
	/// the loop sees the change.
	/// </summary>
	volatile bool running = true;
	/// <summary>
	/// The reply the watcher gives to the next message box; the .dev theory sets it before Validate
	/// runs.
	/// </summary>
	DialogResult answer = DialogResult.Yes;
	int questions, failedDialogsClosed;
	/// <summary>
	/// The last box answered and the last dialog closed, kept so a form that is still open on the
	/// next poll is not handled or counted twice.
	/// </summary>
	Form answered, closed;

	public LilliputManagerTests()
	{
		source = Directory.CreateDirectory(Path.Combine(root, "src")).FullName;
		destination = Directory.CreateDirectory(Path.Combine(root, "dst")).FullName;
		// A background thread, so it cannot keep the test process alive on its own.
		watcher = new Thread(() =>
		{
			while (running)
			{
				try
				{
					PlayUser();
				}
				catch (InvalidOperationException)
				{
					// A form closed or OpenForms changed while it was read: look again.
				}
				Thread.Sleep(100);
			}
		}) { IsBackground = true };
		watcher.Start();
	}

	// Answers the .dev question and closes a finished, failed progress dialog (a successful one
	// closes by itself).
	void PlayUser()
	{
		var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
		// ProgressBar is null when no dialog has been opened; its UI is cast to NotificationUI to
		// read the completion and success flags.
		var dialog = DialogService.ProgressBar;
		var ui = dialog == null ? null : dialog.UI as NotificationUI;
		if (box != null && box != answered)
		{
			answered = box;
			questions++;
			// Invoke sets DialogResult on the box's own thread, and setting it ends the box's
			// modal loop.
			box.Invoke((Action)(() => box.DialogResult = answer));
		}
		else if (ui != null && ui != closed && ui.IsCompleted && !ui.IsSuccess)
		{
			closed = ui;
			failedDialogsClosed++;
			// Only a completed, unsuccessful dialog is closed here; a successful one closes
			// without help.
			ui.Invoke((Action)ui.Close);
		}
	}

	public void Dispose()
	{
		running = false;
		// Joining before the delete keeps the watcher from touching forms or files while the
		// folders go away.
		watcher.Join();
		Directory.Delete(root, true);
	}

	/// <summary>
	/// Writes the two header bytes and then Body; for example, Make(f, "main.blb", 6, 0) writes 06
	/// 00 12 34 56 78.
	/// </summary>
	static string Make(string folder, string name, byte fileType, byte coreType)
	{
		var path = Path.Combine(folder, name);
		File.WriteAllBytes(path, new byte[] { fileType, coreType }.Concat(Body).ToArray());
		return path;
	}

	/// <summary>
	/// The expected converter output for a file made with core type 0: byte 1 set to 2 and Body
	/// swapped in pairs.
	/// </summary>
	static byte[] LittleEndian(byte fileType)
	{
		return new byte[] { fileType, 2, 0x34, 0x12, 0x78, 0x56 };
	}

	/// <summary>
	/// Reads the first manager's diagnostics for the file; the indexer throws if nothing was
	/// recorded for that path.
	/// </summary>
	static DiagnosticCode[] Codes(LilliputControllerBase controller, string file)
	{
		return controller.LilliputManagers[0].DiagnosticsContainer.DiagnosticsMap[file].Select(d => d.Code).ToArray();
	}

	/// <summary>
	/// Zips a folder holding one file with core type 0 into source/name.grt; the inner name decides
	/// whether the archive holds a .grp.
	/// </summary>
	string Grt(string name, string inner, byte fileType)
	{
		var folder = Directory.CreateDirectory(Path.Combine(root, name)).FullName;
		Make(folder, inner, fileType, 0);
		var grt = Path.Combine(source, name + ".grt");
		new ZipLibraryWrapper().Zip(grt, folder, new[] { inner });
		return grt;
	}

	[Fact]
	public void SmartKeyLittleEndianValidatesConvertsVerifiesAndCopiesResults()
	{
		// Four inputs: a big-endian .blb to convert, a .blb already little endian, a .grt holding
		// a .grp, and a .vv2.
		var files = new[] { Make(source, "main.blb", 6, 0), Make(source, "ready.blb", 6, 2), Grt("pages", "page.grp", 7), Make(source, "unit.vv2", 9, 0) };
		// The last argument is 2 here and 0 in SmartKeyBigEndianOnlyVerifies, which only verifies.
		var controller = new LilliputControllerSmartKey(files, destination, 12, 2);

		Assert.True(controller.Validate() && controller.ConvertAndVerifyFiles());
		Assert.True(controller.CloseController());

		Assert.Equal(LittleEndian(6), File.ReadAllBytes(Path.Combine(destination, "main.blb")));
		// The already converted file gets the converter's FileAlreadyLittleEndian result and is
		// then verified like the others.
		Assert.Equal(new[] { DiagnosticCode.FileAlreadyLittleEndian, DiagnosticCode.SuccessfulVerify }, Codes(controller, files[1]));
		Assert.Equal(File.ReadAllBytes(files[1]), File.ReadAllBytes(Path.Combine(destination, "ready.blb")));
		// The .grt is unzipped again to check that the .grp inside it was converted.
		new ZipLibraryWrapper().UnZip(Path.Combine(destination, "pages.grt"), Path.Combine(root, "out"));
		Assert.Equal(LittleEndian(7), File.ReadAllBytes(Path.Combine(root, "out", "page.grp")));
		Assert.Equal(new[] { DiagnosticCode.FileExtensionUnknownButCopied }, Codes(controller, files[3]));
		// CloseController is expected to remove the work folder under application data.
		Assert.False(Directory.Exists(LilliputControllerBase.APPDATA_SMARTKEY_PATH));
		Assert.Equal(0, failedDialogsClosed);
	}

	[Fact]
	public void SmartKeyBigEndianOnlyVerifies()
	{
		var file = Make(source, "main.blb", 6, 0);
		var controller = new LilliputControllerSmartKey(new[] { file }, destination, 12, 0);

		// Verify alone neither converts nor copies, so the destination stays empty.
		Assert.True(controller.Verify());
		Assert.True(controller.CloseController());

		Assert.Equal(new[] { DiagnosticCode.SuccessfulVerify }, Codes(controller, file));
		Assert.Empty(Directory.GetFiles(destination));
	}

	[Fact]
	public void FailedVerificationWritesReportCopiesNothingAndDialogStaysOpenUntilClosed()
	{
		var good = Make(source, "main.blb", 6, 0);
		// A .blb header (file type 6) under an .iup name: it converts, but its verification fails
		// with ErrCrcCompare.
		var bad = Make(source, "wrong.iup", 6, 0);
		var controller = new LilliputControllerSmartKey(new[] { good, bad }, destination, 12, 2);

		Assert.True(controller.Validate());
		// The failed dialog stays open until the watcher closes it, which is why exactly one close
		// is counted below.
		Assert.False(controller.ConvertAndVerifyFiles());
		Assert.True(controller.CloseController());

		Assert.Equal(1, failedDialogsClosed);
		// One failed file stops the copy of all of them, the good one included.
		Assert.Empty(Directory.GetFiles(destination));
		Assert.Equal(new[] { DiagnosticCode.SuccessfulConversion, DiagnosticCode.ErrCrcCompare }, Codes(controller, bad));
		// The report sits at a fixed path and names the failed verification, the code with its
		// text, and the overall result.
		var report = File.ReadAllText(LilliputControllerBase.SMARTKEY_REPORT_PATH);
		Assert.Contains("Verification IUP: " + bad, report);
		Assert.Contains("-13:\tCRC check failed", report);
		Assert.Contains("Conversion and verification failed", report);
	}

	[Fact]
	public void PcoManagerValidatesConvertsAndCopiesResults()
	{
		var file = Make(source, "main.blb", 6, 0);
		var controller = new LilliputControllerPcoManager(new[] { file }, destination, "PCO5_PLUS", 2);

		Assert.True(controller.Validate() && controller.Convert());
		Assert.True(controller.CloseController());

		Assert.Equal(LittleEndian(6), File.ReadAllBytes(Path.Combine(destination, "main.blb")));
	}

	[Fact]
	public void OneToolConvertsProjectAndPlanFoldersBackOverTheSource()
	{
		// A solution layout of Sol/Bin/Target with a project folder and a plan folder beside it.
		var target = Path.Combine(root, "Sol", "Bin", "Target");
		var project = Directory.CreateDirectory(Path.Combine(target, "Proj")).FullName;
		var plan = Directory.CreateDirectory(Path.Combine(target, "Plan1")).FullName;
		Make(project, "main.blb", 6, 0);
		Make(plan, "plan.blb", 6, 0);
		Make(plan, "plan2.blb", 6, 0);
		// Both .PTH entries point into Plan1, so PlanFolderPaths is expected to hold it once.
		File.WriteAllText(Path.Combine(project, "Proj.PTH"), "<entries><entry value=\"\\Plan1\\plan.blb\\\" /><entry value=\"\\Plan1\\plan2.blb\\\" /></entries>");
		var controller = new LilliputControllerOneTool(project, "Sol", "Proj", "PCO5_PLUS", 2);

		Assert.Equal(new[] { "Plan1" }, controller.PlanFolderPaths);
		Assert.True(controller.Validate() && controller.Convert());
		Assert.True(controller.CloseController());

		// OneTool writes the converted files back over the source files instead of into a
		// destination folder.
		Assert.Equal(LittleEndian(6), File.ReadAllBytes(Path.Combine(project, "main.blb")));
		Assert.Equal(LittleEndian(6), File.ReadAllBytes(Path.Combine(plan, "plan.blb")));
		Assert.False(Directory.Exists(controller.SolutionTemporaryFolder));

		// A work file that can't be copied back (its plan folder is gone) keeps the work folder.
		var again = new LilliputControllerOneTool(project, "Sol", "Proj", "PCO5_PLUS", 2);
		Assert.True(again.Validate());
		// Written into the work folder after Validate, so CloseController has a file to copy back
		// into the plan folder, which is deleted next.
		var kept = Path.Combine(again.BinTargetTemporaryFolder, "Plan1", "plan.blb");
		File.WriteAllBytes(kept, Body);
		Directory.Delete(plan, true);
		Assert.False(again.CloseController());
		Assert.True(File.Exists(kept));
	}

	[Fact]
	public void GrtWithoutGrpFailsWithGrpMissing()
	{
		// The archive holds only a text file, so Validate fails before any conversion.
		var grt = Grt("notes", "notes.txt", 7);
		var controller = new LilliputControllerPcoManager(new[] { grt }, destination, "PCO5_PLUS", 2);

		Assert.False(controller.Validate());
		controller.CloseController();

		Assert.Equal(new[] { DiagnosticCode.GrpMissing }, Codes(controller, grt));
	}

	[Theory]
	[InlineData(DialogResult.Yes, true, DiagnosticCode.DevResetTo0VV2Missing)]
	[InlineData(DialogResult.No, false, DiagnosticCode.VV2Missing)]
	public void DevWithoutVv2AsksOnceAndTheAnswerDecides(DialogResult given, bool valid, DiagnosticCode code)
	{
		answer = given;
		// Two .dev files and no .vv2, checked with a controller of core type 0.
		var files = new[] { Make(source, "a.dev", 3, 0), Make(source, "b.dev", 3, 0) };
		var controller = new LilliputControllerPcoManager(files, destination, "PCO5_PLUS", 0);

		Assert.Equal(valid, controller.Validate());
		controller.CloseController();

		// One question covers both files, and the answer sets the code recorded for each: Yes
		// keeps them valid, No fails validation.
		Assert.Equal(1, questions);
		Assert.All(files, f => Assert.Equal(new[] { code }, Codes(controller, f)));
	}

	[Fact]
	public void MissingConverterGivesLilliputExecutableMissing()
	{
		// The converter folder beside the executable is moved aside for this test. A leftover .off
		// folder from an interrupted run is deleted first, because Directory.Move fails on an
		// existing target.
		var converter = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Converter");
		var file = Make(source, "main.blb", 6, 0);
		var controller = new LilliputControllerPcoManager(new[] { file }, destination, "PCO5_PLUS", 2);
		if (Directory.Exists(converter + ".off"))
		{
			Directory.Delete(converter + ".off", true);
		}
		Directory.Move(converter, converter + ".off");
		try
		{
			Assert.False(controller.Convert());
		}
		finally
		{
			// Restored in finally so later tests still find the converter even when the assertion
			// fails.
			Directory.Move(converter + ".off", converter);
		}
		controller.CloseController();

		Assert.Equal(new[] { DiagnosticCode.LilliputExecutableMissing }, Codes(controller, file));
	}
}
