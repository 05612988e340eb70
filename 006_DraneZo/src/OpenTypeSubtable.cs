/// <summary>
/// A base class representing an OLE property.
/// </summary>
internal class OpenTypeSubtable : DecoderBase
{
    /// <summary>
    /// The property options class.
    /// </summary>
    private VersionedRecord3 body;

    /// <summary>
    /// Parameterless constructor.
    /// </summary>
    internal OpenTypeSubtable()
    {
        this.SetHeader(new PackedHeader3());
        this.body = new VersionedRecord3();
    }

    /// <summary>
    /// Gets the property options.
    /// </summary>
    internal VersionedRecord3 GetBody()
    {
        return this.body;
    }

    /// <summary>
    /// Creates the header filter with the accepted format identifiers.
    /// </summary>
    /// <returns>Header filter.</returns>
    public static RecordFilter CreateDefaultHeader()
    {
        RecordFilter y = new RecordFilter();
        // The header filter accepts both format ids 980 and 981; the writer later pins the actual
        // one via GetFormat.
        y.SetSecondShort(0);
        y.AddFirstShort(980);
        y.AddFirstShort(981);
        y.SetInt(0xF01A);
        return y;
    }

    /// <summary>
    /// Creates the header filter with the accepted format identifiers.
    /// </summary>
    /// <returns>Header filter.</returns>
    protected virtual RecordFilter CreateHeader()
    {
        return CreateDefaultHeader();
    }

    /// <summary>
    /// Fills the instance from a binary reader.
    /// </summary>
    /// <param name="binaryReader">A binary reader.</param>
    protected override void ReadContent(System.IO.BinaryReader binaryReader)
    {
        ReadHeader(binaryReader);
        // The header is validated against the expected filter before it is read, so a wrong format
        // id fails with a FormatException instead of misreading the stream.
        GetHeader().ReadFrom(binaryReader);

        SetSecondBuffer(binaryReader.ReadBytes(16));
        if (CanDecode())
        {
            // The second 16-byte block is present only under format 981; its presence must agree
            // with GetFormat when writing.
            SetThirdBuffer(binaryReader.ReadBytes(16));
        }

        GetBody().ReadFrom(binaryReader);
        // The trailing size comes from the header's extra field; a value above int range wraps
        // when cast.
        SetFirstBuffer(binaryReader.ReadBytes((int)GetHeader().GetExtra()));
    }

    /// <summary>
    /// Writes the object to a binary writer.
    /// </summary>
    /// <param name="binaryWriter">A binary writer.</param>
    protected override void WriteContent(System.IO.BinaryWriter binaryWriter)
    {
        RecordFilter header = this.CreateHeader();

        header.SetFirstShort(this.GetFormat());
        SetHeader(header.Build());

        // The header is written twice: once with a placeholder size, then rewritten in place once
        // the trailing length is known.
        long headerPosition = binaryWriter.BaseStream.Position;
        GetHeader().WriteTo(binaryWriter);

        if (GetSecondBuffer() != null)
        {
            binaryWriter.Write(GetSecondBuffer());
        }

        if (GetThirdBuffer() != null)
        {
            binaryWriter.Write(GetThirdBuffer());
        }

        GetBody().WriteTo(binaryWriter);

        long tempPosition = binaryWriter.BaseStream.Position;
        binaryWriter.Write(GetFirstBuffer());

        long continuationPoint = binaryWriter.BaseStream.Position;
        binaryWriter.BaseStream.Position = headerPosition;
        // The stored size is the trailing buffer length plus the fixed header size, e.g. 20
        // trailing bytes under format 980 give 20 + 50 = 70.
        GetHeader().SetExtra(continuationPoint - tempPosition + GetHeaderSize());
        GetHeader().WriteTo(binaryWriter);
        // The stream position is restored after the rewrite so later writes continue after this
        // record.
        binaryWriter.BaseStream.Position = continuationPoint;
    }

    /// <summary>
    /// Gets the format id: 981 when both identifier buffers are present, otherwise 980.
    /// </summary>
    /// <returns>Format id (system).</returns>
    protected virtual short GetFormat()
    {
        int q = 980;
        // Both buffers must be present for 981; with only the third buffer set the writer still
        // emits it but labels the record 980.
        if (this.GetSecondBuffer() != null && this.GetThirdBuffer() != null)
        {
            q = 981;
        }

        return (short)q;
    }

    /// <summary>
    /// Returns the "CbSelf" value of the header of the first section.
    /// </summary>
    /// <returns>The "CbSelf" value of the header of the first section.</returns>
    protected virtual int GetHeaderSize()
    {
        // The fixed size is 50 for format 980 and 66 otherwise, a difference of 16 bytes, the size
        // of the extra identifier block.
        if (GetHeader().GetMid() == 980)
        {
            return 50;
        }

        return 66;
    }

    /// <summary>
    /// Determines whether the header announces a second identifier block.
    /// </summary>
    /// <returns>True if the format id is 981.</returns>
    protected override bool CanDecode()
    {
        return GetHeader().GetMid() == 981;
    }

    /// <summary>
    /// Validate property.
    /// </summary>
    /// <param name="binaryReader">A binary reader.</param>
    protected override void ReadHeader(System.IO.BinaryReader binaryReader)
    {
        RecordFilter expected = this.CreateHeader();
        if (!RecordFilter.Matches(expected, binaryReader))
        {
            throw new System.FormatException(StringDecoder2.GetString(1579469729));
        }
    }
}
