/// <summary>
/// Rebuilds a font by registering every table in the source directory on the result and then
/// copying a fixed set of tables.
/// </summary>
internal sealed class ArchiveExporter : FontConverter2
{
    public ArchiveExporter(FontFile2 source, OpenTypeFont result, FallbackChainNode encoder)
    {
        this.Source = source;
        this.Result = result;
        this.Encoder = encoder;
        // Options is taken from the encoder, so the encoder must not be null.
        this.Options = encoder.GetResources();
    }

    protected override void ReadTables()
    {
        int symbolCounter;
        string symbolToken;
        using(BigEndianReader byteRangeCryptographicInputStream = new BigEndianReader(this.Encoder.CreateNode()))
        {
            // The reader is positioned at the source's table directory before the header is read.
            // The header supplies the table count that the loop below uses.
            byteRangeCryptographicInputStream.Seek(this.Encoder.CreateNode().aofk());
            this.Options.edcs(byteRangeCryptographicInputStream.ReadTableHeader());
            for(symbolCounter = 0; symbolCounter < this.Options.edcr().dnwf(); ++symbolCounter)
            {
                // Each directory entry is 16 bytes: a 4-character ASCII tag followed by checksum,
                // offset and length as big-endian 32-bit values.
                symbolToken = byteRangeCryptographicInputStream.ReadAscii(4);
                uint checksum = byteRangeCryptographicInputStream.ReadUInt32();
                uint offset = byteRangeCryptographicInputStream.ReadUInt32();
                uint length = byteRangeCryptographicInputStream.ReadUInt32();
                this.Result.AddTableByTag((string)symbolToken, this.Encoder, checksum, offset, length);
            }
            // The source must be a FontRequest, otherwise the cast yields null and the call
            // throws. The default export mode selects the standard table set, and any other mode
            // selects the alternate one.
            if((this.Source as FontRequest).GetFont() == default(ExportMode))
                this.WriteStandardRecords(byteRangeCryptographicInputStream);
            else
                this.WriteAlternateRecords(byteRangeCryptographicInputStream);
        }
        // The result is marked as subsetted only after every table has been read and copied.
        this.Result.SetSubsetted(true);
    }

    /// <summary>
    /// The final argument to CopyTable differs by table: the first six here pass true and the last
    /// three pass false.
    /// </summary>
    protected void WriteStandardRecords(BigEndianReader reader)
    {
        FontConverter2.CopyTable(CheckpointRecord.Kind(), this.Options.edct(), reader, true);
        FontConverter2.CopyTable(LayoutRecord.GetDisplayName(), this.Options.edcx(), reader, true);
        FontConverter2.CopyTable(LocaTable.GetTableTag(), this.Options.edcz(), reader, true);
        FontConverter2.CopyTable(MetricsTable.DisplayName(), this.Options.eddf(), reader, true);
        FontConverter2.CopyTable(PairTable.GetFormatName(), this.Options.eddh(), reader, true);
        FontConverter2.CopyTable(GlyphTableWriter.TableName(), this.Options.eddb(), reader, true);
        FontConverter2.CopyTable(ShortTableResource.GetTagName(), this.Options.eddp(), reader, false);
        FontConverter2.CopyTable(PackedBlob.GetName(), this.Options.eddr(), reader, false);
        FontConverter2.CopyTable(BinaryPayload2.GetTypeName(), this.Options.eddt(), reader, false);
    }

    /// <summary>
    /// The alternate set reuses four tables from the standard set, but all of them pass false here.
    /// </summary>
    protected void WriteAlternateRecords(BigEndianReader reader)
    {
        FontConverter2.CopyTable(StringDecoder2.GetString(1580594214), this.Options.eddn(), reader, true);
        FontConverter2.CopyTable(LookupTable4.GetTableName(), this.Options.eddd(), reader, true);
        FontConverter2.CopyTable(CheckpointRecord.Kind(), this.Options.edct(), reader, false);
        FontConverter2.CopyTable(LayoutRecord.GetDisplayName(), this.Options.edcx(), reader, false);
        FontConverter2.CopyTable(MetricsTable.DisplayName(), this.Options.eddf(), reader, false);
        FontConverter2.CopyTable(PairTable.GetFormatName(), this.Options.eddh(), reader, false);
        FontConverter2.CopyTable(EncryptionContext.GetKindName(), this.Options.eddv(), reader, false);
        FontConverter2.CopyTable(ResourceTable3.GetTableName(), this.Options.edcv(), reader, false);
        FontConverter2.CopyTable(StringTable6.GetTypeLabel(), this.Options.eddj(), reader, false);
    }
}
