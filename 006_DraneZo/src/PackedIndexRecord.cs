using System.IO;

internal sealed class PackedIndexRecord : RecordBase
{
    #region private fields
    private int _tablesCount;
    #endregion

    #region internal methods
    internal int GetIndex()
    {
        return _tablesCount;
    }

    internal void SetIndex(int value)
    {
        _tablesCount = value;
    }
    #endregion
	
		/// <summary>
        /// Read from stream.
        /// </summary>
        /// <param name="reader">The reader.</param>
		protected override void ReadBody(System.IO.BinaryReader reader)
		{
			// Only the low 22 bits are kept: 0x00400005 reads as 5.
			SetIndex(reader.ReadInt32() & 0x3FFFFF);
		}

		/// <summary>
        /// write to stream.
        /// </summary>
        /// <param name="writer">The writer.</param>
		protected override void WriteBody(System.IO.BinaryWriter writer)
		{
			// Writes the full 32-bit value, so an index above 0x3FFFFF set in code does not
			// survive a write and read back.
			writer.Write(GetIndex());
		}
}
