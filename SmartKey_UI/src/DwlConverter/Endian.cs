using System;

namespace DwlConverter
{
	/// <summary>
	/// Reads words and double words in the byte order set by SetMode. The mode is shared by the
	/// whole process; DwlReaderWriter sets it from the pcofat header before the tables are read.
	/// </summary>
	public static class Endian
	{
		private static EndianMode mode = EndianMode.BigEndian;

		public static void SetMode(EndianMode endianMode)
		{
			mode = endianMode;
		}

		public static ushort ConverToUInt16(byte[] bytes)
		{
			return (ushort)Convert(bytes, DwlConsts.WordSize);
		}

		public static uint ConverToUInt32(byte[] bytes)
		{
			return Convert(bytes, DwlConsts.DwordSize);
		}

		/// <summary>
		/// Reverses the four bytes, e.g. 0x00001000 gives 0x00100000.
		/// </summary>
		public static uint InvertEndian(uint value)
		{
			return (value >> 24) | ((value >> 8) & 0xFF00) | ((value << 8) & 0xFF0000) | (value << 24);
		}

		private static uint Convert(byte[] bytes, int size)
		{
			// ReadBytes returns fewer bytes at the end of the stream, so a short array means a
			// truncated file.
			if (bytes == null || bytes.Length < size)
			{
				throw new DwlConvertException(ErrorType.BadFile, "Unexpected end of file.");
			}

			uint result = 0;

			for (int i = 0; i < size; i++)
			{
				int index = mode == EndianMode.BigEndian ? i : size - 1 - i;
				result = (result << 8) | bytes[index];
			}

			return result;
		}
	}
}
