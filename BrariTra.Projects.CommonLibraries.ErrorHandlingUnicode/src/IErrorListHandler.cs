/*
 * Contract for collecting error messages in a list, added by mnemonic name with optional arguments
 * and extra information, or as ready ErrorMessage objects. Entries can be queried by mnemonic
 * name, code or error type. Extra information can be set once together with a Where position.
 */
using System.Collections;

namespace BrariTra.Projects.CommonLibraries.ErrorHandlingUnicode
{
	public interface IErrorListHandler
	{
		void Add(string ErrorMnemonicName, string[] args);
		void Add(string ErrorMnemonicName, string[] args, string[] ExtraInformation);
		void Add(string ErrorMnemonicName, string[] args, object[] ExtraInformation);
		void Add(string ErrorMnemonicName);
		void Add(string ErrorMnemonicName, object[] ExtraInformation);
		void Add(ErrorMessage em);
		string ErrorFileName {get; set;}
		void Clear();
		System.Collections.ArrayList Errors {get;}
		int Count {get;}
		/// <summary>
		/// The Where value selects Beginning or End for the given extra information.
		/// </summary>
		void SetExtraInfoToAlwaysAdd(object[] ExtraInfoToAlwaysAdd, Where where);
		void SetExtraInfoToAlwaysAdd(string[] ExtraInfoToAlwaysAdd, Where where);
		void ClearExtraInfoToAlwaysAdd();
		ArrayList GetByMnemonicName(string MnemonicName);
		ArrayList GetByCode(string Code);
		/// <summary>
		/// The error type is passed as a string here, not as the ErrorType enum.
		/// </summary>
		ArrayList GetByErrorType(string ErrorType);
	}
}
