internal sealed class SizedRecord : CodedRecord
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SizedRecord" /> class.
    /// </summary>
    /// <param name="buffer">The buffer.</param>
    /// <param name="position">The position.</param>
    /// <param name="reader">The reader.</param>
    public SizedRecord(byte[] buffer, int position, ShapeSheetLookup reader)
        : base(buffer, position, reader)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SizedRecord" /> class.
    /// </summary>
    /// <param name="recordSize">The record size.</param>
    /// <param name="reader">The reader.</param>
    public SizedRecord(int recordSize, ShapeSheetLookup reader)
        : base(recordSize, reader)
    {
    }

    /// <summary>
    /// Returns the size of this record.
    /// </summary>
    /// <returns>The size of this record.</returns>
    protected override int GetCode2()
    {
        return 18;
    }
}
