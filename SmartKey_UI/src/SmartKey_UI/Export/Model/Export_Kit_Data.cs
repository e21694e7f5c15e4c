/*
 * Option enums for the export model; with no explicit values, members number from zero in declared
 * order.
 */
#region Using directives

using BrariTra.Projects.CommonLibraries.Files.XMLConfigFile;

#endregion

namespace SmartKey_UI.Export.Model
{
	public enum Function
	{
		UploadApplication, UploadDev,
		DownloadApplication, DownloadLogs, DownloadDev,
	}

	public enum LilliputFor
	{
		Kit, AutoRun, Zip,
	}

	public enum ZipUseFor
	{
		pCOWeb, tERABox
	}

	public enum TransferMode
	{
		Upload, Download
	}
}
