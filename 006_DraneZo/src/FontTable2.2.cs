/*
 * Holds a header, two lists of block records and a footer, and reads or writes them as one binary
 * body. The header's two length values give the byte size of each record list: reading relies on
 * them, and writing recomputes them from the serialized records before it writes the header.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class FontTable2 : RecordBase
{
    private BinaryRecord2 header = new();
    private List<BlockItem> primaryRecords = new();
    private List<BlockItem> secondaryRecords = new();
    private FooterRecord footer = new();

    public FontTable2()
    {
    }

    public BinaryRecord2 GetHeader()
    {
        return header;
    }

    public void SetHeader(BinaryRecord2 value)
    {
        header = value;
    }

    public List<BlockItem> GetPrimaryRecords()
    {
        return primaryRecords;
    }

    public void SetPrimaryRecords(List<BlockItem> value)
    {
        primaryRecords = value;
    }

    public List<BlockItem> GetSecondaryRecords()
    {
        return secondaryRecords;
    }

    public void SetSecondaryRecords(List<BlockItem> value)
    {
        secondaryRecords = value;
    }

    public FooterRecord GetFooter()
    {
        return footer;
    }

    public void SetFooter(FooterRecord value)
    {
        footer = value;
    }

    /// <summary>
    /// Reads records until the position reaches each section's end; a record that runs past the end
    /// is kept, and the next section is measured from where it stopped. With ValueC 12 and ValueB
    /// 20, 12 bytes of primary records are read, then 20 bytes of secondary records.
    /// </summary>
    protected override void ReadBody(BinaryReader reader)
    {
        header.Read(reader);
        long offset = reader.BaseStream.Position + header.GetValueC();
        while (reader.BaseStream.Position < offset)
        {
            BlockItem flexLine = new();
            flexLine.Read(reader);
            primaryRecords.Add(flexLine);
        }

        offset = reader.BaseStream.Position + header.GetValueB();
        while (reader.BaseStream.Position < offset)
        {
            BlockItem tableCell = new();
            tableCell.Read(reader);
            secondaryRecords.Add(tableCell);
        }

        footer.Read(reader);
    }

    /// <summary>
    /// Records go to a memory buffer first so their lengths are known before the header is written;
    /// ValueC is the primary length, ValueB the remainder, each stored as a byte.
    /// </summary>
    protected override void WriteBody(BinaryWriter writer)
    {
        BinaryWriter headerCellsWriter = new(new MemoryStream());
        foreach (BlockItem cell in primaryRecords)
        {
            cell.Write(headerCellsWriter);
        }

        header.SetValueC((byte)headerCellsWriter.BaseStream.Length);
        foreach (BlockItem cell in secondaryRecords)
        {
            cell.Write(headerCellsWriter);
        }

        header.SetValueB((byte)(headerCellsWriter.BaseStream.Length - header.GetValueC()));
        header.Write(writer);
        writer.Write(((MemoryStream)headerCellsWriter.BaseStream).ToArray());
        footer.Write(writer);
    }
}
