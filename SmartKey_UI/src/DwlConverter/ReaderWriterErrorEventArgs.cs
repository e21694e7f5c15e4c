using System;

namespace DwlConverter
{
	/// <summary>
	/// Data of DwlReaderWriter.Error: the kind of failure and its message.
	/// </summary>
	public class ReaderWriterErrorEventArgs : EventArgs
	{
		public ErrorType ErrorType
		{
			get;
			set;
		}


		public string Message
		{
			get;
			set;
		}
	}
}
