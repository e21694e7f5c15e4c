namespace BrariTra.Projects.CommonLibraries.ErrorHandlingUnicode
{
	using System;
	using System.Collections;

	/// <summary>
	/// One error as read from the error configuration text, with the extra information added to it.
	/// </summary>
	public class ErrorMessage : IErrorMessage
	{
		private ArrayList extraInformation = new ArrayList();

		public ErrorMessage(string mnemonicName, string code, string errorType, string shortDescription,
			string longDescription, string helpLink, string disableSkip)
		{
			MNEMONICNAME = mnemonicName;
			CODE = code;
			ERRORTYPE = errorType;
			SHORTDESCRIPTION = shortDescription;
			LONGDESCRIPTION = longDescription;
			HELPLINK = helpLink;
			DISABLE_SKIP = disableSkip;
		}

		public void AddExtraInformation(string[] strings)
		{
			extraInformation.AddRange(strings);
		}

		public void AddExtraInformation(object[] objects)
		{
			extraInformation.AddRange(objects);
		}

		/// <summary>
		/// ERRORTYPE holds the severity by name or by number, e.g. "Warning" or "3".
		/// </summary>
		public ErrorType ErrorType
		{
			get { return (ErrorType)Enum.Parse(typeof(ErrorType), ERRORTYPE, true); }
		}

		public ArrayList ExtraInformation
		{
			get { return extraInformation; }
		}

		public string MNEMONICNAME { get; private set; }
		public string CODE { get; private set; }
		public string ERRORTYPE { get; private set; }
		public string SHORTDESCRIPTION { get; private set; }
		public string LONGDESCRIPTION { get; private set; }
		public string HELPLINK { get; private set; }
		public string DISABLE_SKIP { get; private set; }
	}
}
