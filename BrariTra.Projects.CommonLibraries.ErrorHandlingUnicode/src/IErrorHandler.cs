/*
 * Contract for raising errors by mnemonic name, with or without string arguments, carrying
 * configuration and error file names and a per-mnemonic skip switch.
 */
namespace BrariTra.Projects.CommonLibraries.ErrorHandlingUnicode
{
	public interface IErrorHandler
	{
		bool IsActive();
		string ConfigFileName {get; set;}
		void RaiseError(string ErrorMnemonicName, string[] args);
		void RaiseError(string ErrorMnemonicName);
		string ErrorFileName {get; set;}
		void SkipError(string mnemonicName, bool Skip);
	}
}
