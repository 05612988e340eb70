using System.IO;

/// <summary>
/// Fixed-layout record with a header followed by two 64-bit-read offsets. Reading and writing must
/// use the same order: header, start, end.
/// </summary>
internal class ProfileRecord : RecordBase
{
    private long startOffset;

    private long endOffset;

    /// <summary>
    /// Starts with a fresh header, so GetHeader never returns null unless SetHeader is given null.
    /// </summary>
    private RecordHeader4 header = new RecordHeader4();

    /// <summary>
    /// Exposes the record header.
    /// </summary>
    /// <returns>The header associated with this record.</returns>
    public RecordHeader4 GetHeader() => header;

    /// <summary>
    /// Replaces the record header with a new value.
    /// </summary>
    /// <param name="value">The header to associate with this record.</param>
    public void SetHeader(RecordHeader4 value)
    {
        header = value;
    }

    /// <summary>
    /// Gets the start offset stored in this record.
    /// </summary>
    /// <returns>The start offset.</returns>
    public long GetStartOffset() => startOffset;

    /// <summary>
    /// Sets the start offset for this record.
    /// </summary>
    /// <param name="value">The offset value to store.</param>
    public void SetStartOffset(long value)
    {
        startOffset = value;
    }

    /// <summary>
    /// Gets the end offset stored in this record.
    /// </summary>
    /// <returns>The end offset.</returns>
    public long GetEndOffset() => endOffset;

    /// <summary>
    /// Sets the end offset for this record.
    /// </summary>
    /// <param name="value">The offset value to store.</param>
    public void SetEndOffset(long value)
    {
        endOffset = value;
    }

    /// <summary>
    /// Validates the header structure and asserts required constants.
    /// Throws <see cref="System.FormatException"/> when verification fails.
    /// </summary>
    protected virtual void ValidateHeader()
    {
        // All four fields must match these exact constants. A header set through SetHeader is
        // checked only when a record is read, never when it is written.
        if (GetHeader().ezyf() != 0 || GetHeader().ezyd() != 61460 || GetHeader().ezxz() != 0 || GetHeader().ezyb() != 8)
        {
            throw new System.FormatException(StringTable2.ezih(935803541));
        }
    }

    /// <summary>
    /// Deserializes the record from a binary stream, validates the header and reads the start and end offsets.
    /// </summary>
    /// <param name="reader">The <see cref="BinaryReader"/> providing the record data.</param>
    protected override void __n3badd19ed5a29df4f6f305ad(BinaryReader reader)
    {
        GetHeader().__n8ef8709cacaafbdd1a7ff695(reader);
        // Validation runs before the offsets are read, so a bad header throws without consuming
        // the offset bytes.
        ValidateHeader();
        SetStartOffset(BinaryIntegers.gtze(reader));
        // The offsets are stored as read. Nothing here requires the start offset to be at or
        // before the end offset.
        SetEndOffset(BinaryIntegers.gtze(reader));
    }

    /// <summary>
    /// Serializes the record into the supplied binary writer, writing the header and the start and end offsets.
    /// </summary>
    /// <param name="writer">The <see cref="BinaryWriter"/> used to emit the record data.</param>
    protected override void WriteContent(BinaryWriter writer)
    {
        GetHeader().__necf00f7f8af03b38a436b295(writer);
        BinaryIntegers.gtzh(writer, GetStartOffset());
        BinaryIntegers.gtzh(writer, GetEndOffset());
    }
}
