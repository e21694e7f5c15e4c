using System;

namespace DwlConverter
{
	/// <summary>
	/// A conversion failure; ErrorType tells the kind and is passed on to the Error event.
	/// </summary>
	public class DwlConvertException : Exception
	{
		public DwlConvertException(ErrorType errorType, string message)
			: base(message)
		{
			this.ErrorType = errorType;
		}

		public DwlConvertException(ErrorType errorType, string message, Exception innerException)
			: base(message, innerException)
		{
			this.ErrorType = errorType;
		}

		public ErrorType ErrorType
		{
			get;
			private set;
		}
	}
}
