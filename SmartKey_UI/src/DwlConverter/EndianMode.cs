/*
 * Byte orders DwlReaderWriter selects from the header's mode byte.
 */
namespace DwlConverter
{
	public enum EndianMode
	{
		BigEndian,
		LittleEndian,
	}
}
