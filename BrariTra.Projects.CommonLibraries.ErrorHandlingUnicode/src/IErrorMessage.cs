/*
 * Read-only view of one error, exposing severity both as the ErrorType enum and as the ERRORTYPE
 * string. Its extra-information list is fed from strings or objects.
 */
namespace BrariTra.Projects.CommonLibraries.ErrorHandlingUnicode
{
	using System.Collections;

	public interface IErrorMessage
	{
		void AddExtraInformation(string[] strings);
		void AddExtraInformation(object[] objects);
		ErrorType ErrorType {get;}
		ArrayList ExtraInformation {get;}
		string MNEMONICNAME {get;}
		string CODE {get;}
		string ERRORTYPE {get;}
		string SHORTDESCRIPTION {get;}
		string LONGDESCRIPTION {get;}
		string HELPLINK {get;}
		string DISABLE_SKIP {get;}
	}
}
