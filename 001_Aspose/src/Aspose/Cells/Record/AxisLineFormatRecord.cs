using Aspose.Cells.Drawing;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents the axis line format record.
	/// </summary>
	class AxisLineFormatRecord : BIFFRecord
	{
		/// <summary>
		/// Two-byte body; only the first byte is set, to id.
		/// </summary>
		internal AxisLineFormatRecord(byte id)
		{
			this.Identifier = 0x1021;
			this.Length = 2;
			this.data = new byte[2];
			this.data[0] = id;
		}
	}
}
