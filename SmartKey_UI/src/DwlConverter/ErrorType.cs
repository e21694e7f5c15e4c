/*
 * Log and error categories; Normal tags ordinary progress log messages.
 */
namespace DwlConverter
{
	public enum ErrorType
	{
		Generic,
		ParseFile,
		Pcofat,
		Unknown,
		BadFile,
		Normal,
	}
}
