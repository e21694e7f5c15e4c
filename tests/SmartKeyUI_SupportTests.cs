/*
 * Exercises the SmartKey UI support libraries against real files, the registry and the console:
 * conversion of a DWL image into per-project folders, serial port discovery, the browser
 * interface, XML settings storage and the sorting of BIOS, BIN and OEM files in a folder. Each
 * test instance works in its own temporary folder, which the constructor creates and Dispose
 * deletes with all its contents. The conversion tests go through the Convert helper, which blocks
 * until the converter raises Completed or Error.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using BrariTra.Projects.CommonLibraries.Files.XMLConfigFile;
using BrariTra.Projects.CommonLibraries.IE_Interface;
using COM_Port_Uti;
using DwlConverter;
using Microsoft.Win32;
using SmartKey_UI.Export.Model;
using Xunit;

public class SmartKeyUI_SupportTests : IDisposable
{
	/// <summary>
	/// Format "N" gives 32 hex digits with no dashes, so each test instance gets its own folder
	/// under the temp path.
	/// </summary>
	private readonly string dir = Path.Combine(Path.GetTempPath(), "skui-" + Guid.NewGuid().ToString("N"));

	public SmartKeyUI_SupportTests() { Directory.CreateDirectory(dir); }

	public void Dispose() { Directory.Delete(dir, true); }

	// Runs a conversion as MainForm does, without a context, and waits for Completed or Error.
	private ReaderWriterErrorEventArgs Convert(byte[] dwl, string target)
	{
		string path = Path.Combine(dir, "image.dwl");
		File.WriteAllBytes(path, dwl);
		ReaderWriterErrorEventArgs error = null;
		// Both handlers set this event, so the wait ends on whichever outcome is raised first, and
		// a silent converter fails the test after 10 seconds instead of hanging.
		var done = new ManualResetEventSlim();
		var converter = new DwlReaderWriter(path, target);
		converter.Completed += (o, e) => done.Set();
		converter.Error += (o, e) => { error = e; done.Set(); };
		converter.Parse();
		Assert.True(done.Wait(10000));
		// IsSuccess must agree with the events: it is true exactly when no Error was raised.
		Assert.Equal(error == null, converter.IsSuccess);
		return error;
	}

	[Fact]
	public void DwlConversionSplitsProjectsIntoFoldersOfSectionFiles()
	{
		// Little endian: BIN at 0 (plan table code at 0x30), PVT at 0x40, pcofat at 0x50, then the
		// project table with two records; the file ends with the pcofat address and two bytes.
		var dwl = new byte[0x80];
		dwl[0x20] = 0x30; dwl[0x30] = 0x5A; dwl[0x31] = 0x96;
		// Each byte of the PVT range holds its own offset, so the PVT2 check below passes only if
		// exactly this range was copied.
		for (int i = 0x40; i < 0x50; i++) dwl[i] = (byte)i;
		new byte[] { 80, 0x43, 0x4f, 70, 0x41, 0x54, 0x05 }.CopyTo(dwl, 0x50);
		new byte[] { 0x01, 2, 0x16, 0, 0x23, 0 }.CopyTo(dwl, 0x60);
		new byte[] { 0x0A, 1, 0, 0, 0, 0, 0x28, 1, 0x40, 0, 0, 0, 0xFF }.CopyTo(dwl, 0x66);
		new byte[] { 0x28, 1, 0x40, 0, 0, 0, 0xFF }.CopyTo(dwl, 0x73);
		dwl[0x7A] = 0x50;
		string target = Path.Combine(dir, "out");

		Assert.Null(Convert(dwl, target));

		// Substring strips the target folder and its separator, so target + "/PRJ1/BIN1.bin"
		// becomes "PRJ1/BIN1.bin", and sorting removes any dependence on enumeration order. PRJ2
		// gets no BIN file.
		Assert.Equal(new[] { "PRJ1/BIN1.bin", "PRJ1/PVT1.pvt", "PRJ2/PVT2.pvt" },
			Directory.GetFiles(target, "*", SearchOption.AllDirectories).Select(f => f.Substring(target.Length + 1)).OrderBy(f => f));
		// BIN1 must hold everything from offset 0 up to the PVT start, which is 0x40 bytes.
		Assert.Equal(dwl.Take(0x40), File.ReadAllBytes(Path.Combine(target, "PRJ1", "BIN1.bin")));
		Assert.Equal(dwl.Skip(0x40).Take(0x10), File.ReadAllBytes(Path.Combine(target, "PRJ2", "PVT2.pvt")));
	}

	[Fact]
	public void DwlConversionOfAFileWithoutPcofatRaisesError()
	{
		var error = Convert(new byte[32], Path.Combine(dir, "out"));

		// Thirty-two zero bytes give a Pcofat error, and the target folder is never created.
		Assert.Equal(ErrorType.Pcofat, error.ErrorType);
		Assert.False(Directory.Exists(Path.Combine(dir, "out")));

		// A file that can't be opened raises Error too, instead of ending the process.
		var missing = new DwlReaderWriter(Path.Combine(dir, "missing.dwl"), Path.Combine(dir, "out"));
		var failed = new ManualResetEventSlim();
		// Only Error is subscribed, so a Completed in its place would leave the wait to time out
		// and fail.
		missing.Error += (o, e) => failed.Set();
		missing.Parse();
		Assert.True(failed.Wait(10000));
	}

	[Fact]
	public void GetAvailableVcpListsThePortsOfTheRegistry()
	{
		// This writes under HKLM, and the finally block removes both values even when the
		// assertion fails.
		using (var key = Registry.LocalMachine.CreateSubKey(@"HARDWARE\DeviceMap\SerialCOMM"))
		{
			key.SetValue(@"\Device\VCP0", "COM12");
			key.SetValue(@"\Device\VCP2", "COM3");
			try
			{
				ArrayList ports;
				new COM_Port_Utility().Get_Available_VCP(4, out ports);

				// The port number is the digits after "COM" in the value, so COM12 gives 12 and
				// COM3 gives 3.
				Assert.Equal(new[] { "COM12 12", "COM3 3" },
					ports.Cast<COM_Port_Utility.VCP_info>().Select(p => p.VCP_name + " " + p.port_number));
			}
			finally
			{
				key.DeleteValue(@"\Device\VCP0");
				key.DeleteValue(@"\Device\VCP2");
			}
		}
	}

	[Fact]
	public void IEInterfaceNavigatesAndWritesTheXmlDocument()
	{
		var output = new StringWriter();
		var console = Console.Out;
		// Output is captured here and the original writer is restored in finally, so other tests
		// still write to the real console.
		Console.SetOut(output);
		try
		{
			new IEInterface().DisplayHTML("file:///help.html");
			new IEInterface().DisplayXML("<errors/>");
		}
		finally
		{
			Console.SetOut(console);
		}

		// DisplayXML navigates to about:blank before it writes the document text.
		Assert.Equal(new[] { "Navigate: file:///help.html", "Navigate: about:blank", "<errors/>" },
			output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void XmlConfigFileKeepsEntriesAfterCloseAndForceOverwritingStartsEmpty()
	{
		string path = Path.Combine(dir, "settings.xml");
		var file = new XMLConfigFile(path, false);
		// WriteEntry returns false when the write succeeds.
		Assert.False(file.WriteEntry("Settings", "Language", "EN"));
		file.WriteEntry("Settings", "Count", "3");
		// This replaces the earlier "EN", and Close is what lets the second instance read the
		// values back.
		file.WriteEntry("Settings", "Language", "IT");
		file.Close();

		var again = new XMLConfigFile(path, false);
		string text;
		int count;
		Assert.False(again.ReadEntry("Settings", "Language", out text));
		Assert.Equal("IT", text);
		Assert.False(again.ReadEntry("Settings", "Count", out count));
		Assert.Equal(3, count);
		// The text "IT" can't be read as an int, so ReadEntry returns true and sets the value to
		// 0.
		Assert.True(again.ReadEntry("Settings", "Language", out count));
		Assert.Equal(0, count);
		Assert.True(again.ReadEntry("Other", "Language", out text));
		Assert.Equal(string.Empty, text);
		// Passing true for the second argument starts from an empty document, so the saved entry
		// is no longer found.
		Assert.True(new XMLConfigFile(path, true).ReadEntry("Settings", "Language", out text));
	}

	[Fact]
	public void FolderInspectorTellsTheBiosFromTheOtherBinFiles()
	{
		// The verify library counts a file as BIOS when it starts with file type 2, core type 0.
		File.WriteAllBytes(Path.Combine(dir, "bios.bin"), new byte[] { 2, 0, 9 });
		File.WriteAllBytes(Path.Combine(dir, "app.bin"), new byte[] { 1, 0, 9 });
		var inspector = new FolderInspector();
		inspector.Load(dir);

		Assert.Equal("bios.bin", inspector.GetBiosFile());
		// The BIOS file is left out of the BIN list.
		Assert.Equal(new[] { "app.bin" }, inspector.GetBinFiles());
	}

	[Fact]
	public void FolderInspectorTurnsOoiIntoIniOnlyWhenTheCrcMatches()
	{
		const string ooi = "<ApplicationData Crc=\"{0}\"><Tenant>T1</Tenant><OverrideOEMData>"
			+ "<OemId>0F8FAD5B-D9CB-469F-A165-70867728950E</OemId><MachineCode>MC7</MachineCode></OverrideOEMData></ApplicationData>";
		// CRC-32 of "T1" + "MC7" + the OEM ID.
		File.WriteAllText(Path.Combine(dir, "oem.ooi"), string.Format(ooi, "a4f4ed92"));
		var inspector = new FolderInspector();
		inspector.Load(dir);

		Assert.Equal(new[] { "oem.ini" }, inspector.GetOemInfoFiles());
		// The OEM ID is written without its hyphens, and blank lines are filtered out before the
		// comparison.
		Assert.Equal(new[] { "[OEMINFO]", "OV_OEM_ID=0F8FAD5BD9CB469FA16570867728950E", "OV_MAC_CODE=MC7" },
			File.ReadAllLines(Path.Combine(dir, "oem.ini")).Where(l => l.Length > 0));
		Assert.Equal(new[] { "oem.ini" }, inspector.GetOemIniFiles());

		// This CRC differs only in its last digit. Without another Load, GetOemInfoFiles throws
		// "OOI_Crc_Err" and leaves bad.ooi in place.
		File.WriteAllText(Path.Combine(dir, "bad.ooi"), string.Format(ooi, "a4f4ed93"));
		Assert.Equal("OOI_Crc_Err", Assert.ThrowsAny<Exception>(() => inspector.GetOemInfoFiles()).Message);
		Assert.True(File.Exists(Path.Combine(dir, "bad.ooi")));
	}
}
