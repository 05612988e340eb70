/*
 * Reads and writes a block made of a fixed-format directory followed by a header of records.
 * Reading first checks the stream against the template from CreateHeaderTemplate, then reads the
 * directory, whose Extra and Mid values size the RecordBlock that is read next. Writing writes the
 * directory once with a placeholder, writes the header, then seeks back and rewrites the directory
 * with the real length, so the stream must be seekable.
 */
using System;
using System.Text;

internal class Attributes :
    BinaryRecord10
{
    #region members

    private RecordBlock _header;
    private PackedHeader3 _tableDirectory = new PackedHeader3();

    #endregion

    internal RecordBlock GetHeader() => _header ;

    internal void SetHeader(RecordBlock value) => _header = value;

    internal PackedHeader3 GetTableDirectory() => _tableDirectory ;

    internal void SetTableDirectory(PackedHeader3 value) => _tableDirectory = value;

    #region static members

    /// <summary>
    /// Builds a new filter each call, with second short 3 and int 0xF00B; reading matches against
    /// it, and writing builds the directory from it.
    /// </summary>
    public static RecordFilter CreateHeaderTemplate()
    {
        RecordFilter filter = new RecordFilter();
        filter.SetSecondShort(3);
        filter.SetInt(0xF00B);
        return filter;
    }

    #endregion

    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        // Throws FormatException when the stream does not match the template, before anything is
        // read into this object.
        if (!RecordFilter.Matches(CreateHeaderTemplate(), reader))
            throw new FormatException(StringDecoder2.GetString(1579472755));
        GetTableDirectory().ReadFrom(reader);
        // The header is sized from the directory: Extra (cast to int) and Mid give the
        // RecordBlock's constructor arguments.
        SetHeader(new RecordBlock((int)GetTableDirectory().GetExtra(), GetTableDirectory().GetMid()));
        GetHeader().ReadFrom(reader);
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        SetTableDirectory(CreateHeaderTemplate().Build());
        // Mid holds the record count, narrowed to short.
        GetTableDirectory().SetMid((short)GetHeader().GetRecords().Count);
        long simpleOperator = writer.BaseStream.Position;
        GetTableDirectory().__nc8fb41e595cffe61f801d7f9(writer);
        GetHeader().__nc8fb41e595cffe61f801d7f9(writer);

        long href = writer.BaseStream.Position;
        writer.BaseStream.Position = simpleOperator;

        // Extra is the byte count past the first eight from the start, e.g. start 100, end 150
        // gives 42.
        GetTableDirectory().SetExtra(href - simpleOperator - 8L);
        GetTableDirectory().__nc8fb41e595cffe61f801d7f9(writer);
        // Restores the position so later writes follow the header.
        writer.BaseStream.Position = href;
    }
}
