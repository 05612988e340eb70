/*
 * Builds a four-byte tagged record; SetCodeAndValue writes byte 0 and, in machine byte order,
 * bytes 2–3, leaving byte 1 at zero.
 */
namespace Aspose.Cells
{
	using System;

    internal sealed class DataRangeRecord : TaggedBlock
    {
		internal DataRangeRecord() : base()
		{
			base.SetTag((short) 549);
			base.SetSize((short) 4);
			base.Data = new byte[]{(byte) 0, (byte) 0, (byte) 255, (byte) 0};
		}
		internal void SetCodeAndValue(byte row, ushort col)
		{
			base.Data[0] = row;
			Array.Copy(BitConverter.GetBytes(col), 0, base.Data, 2, 2);
		}
	}
}
