using System;
using System.IO;

/// <summary>
/// A directory entry header: tag, field type, offset and length.
/// </summary>
internal sealed class RecordHeader7
{
    /// <summary>
    /// The tag
    /// </summary>
    private int tag = -1;
    /// <summary>
    /// The field type
    /// </summary>
    private int fieldType = -1;
    /// <summary>
    /// The offset
    /// </summary>
    private int offset = -1;
    /// <summary>
    /// The length
    /// </summary>
    private int length = -1;

    /// <summary>
    /// Initializes a new instance of the <see cref="RecordHeader7"/> class.
    /// </summary>
    public RecordHeader7()
    {
    }

    /// <summary>
    /// Reads this instance from a binary reader.
    /// </summary>
    /// <param name="reader">The reader.</param>
    internal void ReadFromBinary(BinaryReader reader)
    {
        // Tag and field type are read as signed 16-bit values, so values above 32767 arrive
        // negative and map to Unknown.
        this.tag = reader.ReadInt16();
        this.fieldType = reader.ReadInt16();
        this.offset = reader.ReadInt32();
        this.length = reader.ReadInt32();
    }

    /// <summary>
    /// Same field order and widths as ReadFromBinary: two 16-bit fields then two 32-bit fields, 12
    /// bytes in all.
    /// </summary>
    internal void ReadFromSource(BinaryStreamReader reader)
    {
        this.tag = reader.ReadInt16();
        this.fieldType = reader.ReadInt16();
        this.offset = reader.ReadInt32();
        this.length = reader.ReadInt32();
    }

    /// <summary>
    /// Gets the length.
    /// </summary>
    /// <returns>int.</returns>
    internal int GetLength() => this.length;

    /// <summary>
    /// Gets the offset.
    /// </summary>
    /// <returns>int.</returns>
    internal int GetOffset() => this.offset;

    /// <summary>
    /// Gets the kind of the entry from its tag.
    /// </summary>
    /// <returns>The tag kind.</returns>
    internal TagId GetKind()
    {
        switch (this.tag)
        {
            // Only these four tags are recognized; all others yield TagId.Unknown.
            case 257:
                return TagId.ImageLength;

            case 273:
                return TagId.StripOffsets;

            case 278:
                return TagId.RowsPerStrip;

            case 279:
                return TagId.StripByteCounts;

            default:
                return TagId.Unknown;
        }
    }

    /// <summary>
    /// Gets the field type code.
    /// </summary>
    /// <returns>The field type code.</returns>
    /// <exception cref="System.ArgumentException">The field type is outside 1 to 5.</exception>
    internal DataType2 GetCode()
    {
        // Field types 1 to 5 map directly onto DataType2; the default -1 from an unread header
        // also throws here.
        if (this.fieldType < 1 || this.fieldType > 5)
            throw new ArgumentException(string.Empty);
        return (DataType2)this.fieldType;
    }
}
