/*
 * Groups read-only sizes, an offset, a byte signature and a code value that the converter reads as
 * shared statics.
 */
namespace DwlConverter
{
    public class DwlConsts
    {
        public static readonly int PcoFatHeaderSize = 0x10;
        public static readonly int WordSize = 2;
        public static readonly int DwordSize = 4;
        public static readonly int Offset = 6;
        public static readonly byte[] PcoFatBytes = new byte[] { 0x50, 0x43, 0x4f, 0x46, 0x41, 0x54 };
        public static readonly uint PlanTableCode = 0x965A;
    }
}
