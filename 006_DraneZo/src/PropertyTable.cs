/*
 * Reads and writes a record made of a header, two runs of sprm entries and a trailing style-sheet
 * block. The header holds the byte length of each run: GetExtra2 for the character entries and
 * GetExtra1 for the paragraph entries that follow them. Reading uses those lengths to find where
 * each run ends. Writing first serializes both runs into a memory buffer, so both lengths are
 * known before the header is written ahead of them.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class PropertyTable : BinaryRecord10
{
    private BinaryRecord2 header = new BinaryRecord2();
    private List<SprmEntry> characterProperties = new List<SprmEntry>();
    private List<SprmEntry> paragraphProperties = new List<SprmEntry>();
    private ByteBlock2 styleSheet = new ByteBlock2();

    public PropertyTable()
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

    public List<SprmEntry> GetCharacterProperties()
    {
        return characterProperties;
    }

    public void SetCharacterProperties(List<SprmEntry> value)
    {
        characterProperties = value;
    }

    public List<SprmEntry> GetParagraphProperties()
    {
        return paragraphProperties;
    }

    public void SetParagraphProperties(List<SprmEntry> value)
    {
        paragraphProperties = value;
    }

    public ByteBlock2 GetStyleSheet()
    {
        return styleSheet;
    }

    public void SetStyleSheet(ByteBlock2 value)
    {
        styleSheet = value;
    }

    /// <summary>
    /// Entries are appended to the existing lists, so reading into an instance that already holds
    /// entries keeps those entries. Each loop reads whole entries until the stream position reaches
    /// the end computed from the header. A length of zero yields an empty list.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        header.ReadFrom(reader);
        long end = reader.BaseStream.Position + (long)header.GetExtra2();
        while (reader.BaseStream.Position < end)
        {
            SprmEntry entry = new SprmEntry();
            entry.ReadFrom(reader);
            characterProperties.Add(entry);
        }
        end = reader.BaseStream.Position + (long)header.GetExtra1();
        while (reader.BaseStream.Position < end)
        {
            SprmEntry entry = new SprmEntry();
            entry.ReadFrom(reader);
            paragraphProperties.Add(entry);
        }
        styleSheet.ReadFrom(reader);
    }

    /// <summary>
    /// Both runs share one buffer. For example, with 6 bytes of character entries and 4 of
    /// paragraph entries the buffer ends at 10, so Extra2 becomes 6 and Extra1 becomes 10 - 6 = 4.
    /// Both values must be set before the header is written, and the buffered bytes follow the
    /// header unchanged.
    /// </summary>
    protected override void WriteContent(BinaryWriter writer)
    {
        BinaryWriter binaryWriter = new BinaryWriter(new MemoryStream());
        foreach (SprmEntry item in characterProperties)
        {
            item.__nc8fb41e595cffe61f801d7f9(binaryWriter);
        }
        header.SetExtra2((byte)binaryWriter.BaseStream.Length);
        foreach (SprmEntry item2 in paragraphProperties)
        {
            item2.__nc8fb41e595cffe61f801d7f9(binaryWriter);
        }
        header.SetExtra1((byte)(binaryWriter.BaseStream.Length - (long)(ulong)header.GetExtra2()));
        header.__nc8fb41e595cffe61f801d7f9(writer);
        writer.Write(((MemoryStream)binaryWriter.BaseStream).ToArray());
        styleSheet.__nc8fb41e595cffe61f801d7f9(writer);
    }
}
