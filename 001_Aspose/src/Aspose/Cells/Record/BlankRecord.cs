using Aspose.Cells.Xls;
namespace Aspose.Cells.Record
{
	/// <summary>
	/// Library internal using, represents the BLANK record that defines a cell without value and with a user defind format settings.
	/// </summary>
	class BlankRecord : BIFFRecord
	{
		private ushort row;
		private ushort column;
		private ushort xfIndex;

		/// <summary>
		/// Constructor of the blank record.
		/// </summary>
		internal BlankRecord(ushort row, ushort column, ushort xfIndex)
		{
			this.Identifier = 0x201;
			this.Length = 0x06;
			this.row = row;
			this.column = column;
			this.xfIndex = xfIndex;
		}

		/// <summary>
		/// Write the record to the specified stream.
		/// </summary>
		internal override void WriteRecord(DataOutStream outStream)
		{
			// The fields are written directly and data stays null, so the body is exactly the
			// three 16-bit values that Length 6 declares.
			outStream.WriteShort(this.Identifier);
			outStream.WriteShort(this.Length);
			outStream.WriteUShort(this.row);
			outStream.WriteUShort(this.column);
			outStream.WriteUShort(this.xfIndex);
		}
	}
}
