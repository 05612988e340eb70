/*
 * Stores a header record holding a value count, a format, a four-character marker, a description,
 * and strings that depend on the marker. Reading and writing follow the same layout, chosen by the
 * flags value: below 2 the base layout is used, 2 stores a 16-bit count, 3 a 32-bit count, and
 * higher values store no count. A new instance is marked dirty, so it will be written.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System;
using System.IO;
using GalnoRas.Metadata.Formats.Raw;

internal sealed class ImageHeaderBlock : StreamRecord
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ImageHeaderBlock"/> class.
    /// </summary>
    /// <param name="valueCount">Header value count.</param>
    /// <param name="marker">Four-character marker.</param>
    /// <param name="prefix">Prefix value.</param>
    /// <param name="container">Owning container.</param>
    internal ImageHeaderBlock(uint valueCount, string marker, string prefix, MetadataBoxContainer container)
        : base(StringTable.GetTagName(-510293335), 2, 0, container)
    {
        // The marker must be exactly four characters, to match the fixed four ASCII bytes read
        // back for it.
        ArgumentGuard.ThrowIfNullOrEmpty(marker, StringTable.GetTagName(-510293393));

        if (marker.Length != 4)
        {
            throw new ArgumentException(StringTable.GetTagName(-510293384));
        }

        ValueCount = valueCount;
        Marker = marker;
        Prefix = prefix;

        IsDirty = true;
    }

    public uint ValueCount { get; private set; }

    public ushort Format { get; private set; }

    public string Marker { get; private set; }

    public string Description { get; private set; }

    public string Prefix { get; private set; }

    public string Suffix { get; private set; }

    public string Payload { get; private set; }

    /// <summary>
    /// Read content from stream.
    /// </summary>
    protected override void GetDataEnd()
    {
        base.GetDataEnd();

        if (this.GetFlags() >= 2)
        {
            // The stream is moved to the data start so the fields are read from their beginning,
            // wherever the base left it.
            this.DataStream.Seek(this.GetDataStart(), SeekOrigin.Begin);
            if (this.GetFlags() == 2)
            {
                this.ValueCount = this.StreamHandler.ReadUInt16(this.DataStream, 2);
            }
            else if (this.GetFlags() == 3)
            {
                this.ValueCount = this.StreamHandler.ReadUInt32(this.DataStream, 4);
            }

            this.Format = this.StreamHandler.ReadUInt16(this.DataStream, 2);
            this.Marker = this.StreamHandler.ReadAscii(this.DataStream, 4);
            this.Description = this.ReadString(this.DataStream);
            // One marker adds Prefix and Suffix, another adds Payload, and any other marker ends
            // after Description.
            if (this.Marker == StringTable.GetTagName(-510293289))
            {
                this.Prefix = this.ReadString(this.DataStream);
                this.Suffix = this.ReadString(this.DataStream);
            }
            else if (this.Marker == StringTable.GetTagName(-510293457))
            {
                this.Payload = this.ReadString(this.DataStream);
            }
        }
    }

    protected override void WriteContent(Stream stream)
    {
        if (this.GetFlags() >= 2)
        {
            if (this.GetFlags() == 2)
            {
                // The count is narrowed to 16 bits, so values above 65535 lose their high bits:
                // 70000 is written as 4464.
                this.StreamHandler.WriteBytes(stream, (ushort)this.ValueCount);
            }
            else if (this.GetFlags() == 3)
            {
                this.StreamHandler.WriteBytes(stream, this.ValueCount);
            }

            this.StreamHandler.WriteBytes(stream, this.Format);
            this.StreamHandler.WriteBytes(stream, this.Marker);
            this.WriteString(stream, this.Description);
            // The string fields are written in the same order as they are read, so the record
            // round-trips.
            if (this.Marker == StringTable.GetTagName(-510293289))
            {
                this.WriteString(stream, this.Prefix);
                this.WriteString(stream, this.Suffix);
            }
            else if (this.Marker == StringTable.GetTagName(-510293457))
            {
                this.WriteString(stream, this.Payload);
            }
        }
        else
        {
            // Flags below 2 fall back to the base record's content.
            base.WriteContent(stream);
        }
    }
}
