/*
 * Four severity levels numbered 1 to 4, so default value 0 names no member.
 */
namespace BrariTra.Projects.CommonLibraries.ErrorHandlingUnicode
{
	public enum ErrorType
	{
		FatalError=1, Error=2, Warning=3, Information=4
	}
}
