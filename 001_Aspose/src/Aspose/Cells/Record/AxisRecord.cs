using Aspose.Cells.Drawing;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents the axis record.
	/// </summary>
	class AxisRecord : BIFFRecord
	{
		/// <summary>
		/// 18-byte body; only the first byte is set, to id, and the rest stays zero.
		/// </summary>
		internal AxisRecord(byte id)
		{
			this.Identifier = 0x101d;
			this.Length = 0x12;
			this.data = new byte[0x12];
			this.data[0] = id;
		}
	}
}
