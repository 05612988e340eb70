using System.Collections.Generic;
using Aspose.Font.WoffExceptions;

/// <summary>
/// Reader for WOFF format
/// </summary>
internal sealed class WoffTableReader : Woff2Codec, IFontTableProvider
{
    /// <summary>
    /// Font header
    /// </summary>
    private OffsetHolder m_header = null;

    /// <summary>
    /// Font reader
    /// </summary>
    private BinaryFontReader m_reader;

    /// <summary>
    /// Initializes a new instance of the <see cref="WoffTableReader"/> class.
    /// </summary>
    /// <param name="reader">
    /// Font reader
    /// </param>
    /// <param name="header">
    /// WOFF font header
    /// </param>
    public WoffTableReader(BinaryFontReader reader, OffsetHolder header)
    {
        m_reader = reader;
        m_header = header;
    }

    /// <summary>
    /// Gets font header
    /// </summary>
    public FontTableHeader Header
    {
        get { return m_header; }
    }

    /// <summary>
    /// Loads font from WOFF format
    /// </summary>
    /// <returns>
    /// Font tables as dictionary
    /// </returns>
    public SortedDictionary<string, TtfFontWriter2.TableRecord> ReadTables()
    {
        SortedDictionary<string, TtfFontWriter2.TableRecord> temp = new SortedDictionary<string, TtfFontWriter2.TableRecord>();
        Woff2Codec.TableRecord[] entries = new Woff2Codec.TableRecord[(int)m_header.GetIndex()];
        int iTmp;
        for (iTmp = 0; iTmp < m_header.GetIndex(); iTmp++)
        {
            entries[iTmp] = ReadTableRecord(m_reader);
        }

        if (GetBytesRemaining(m_reader) < m_header.GetOffset2())
        {
            throw new WoffFormatException(string.Format(StringDecoder.GetString(1905186293), m_header.GetOffset2(), GetBytesRemaining(m_reader)));
        }

        byte[] dataFont = ByteCodec.Decode(m_reader.ReadBytes((int)m_header.GetOffset2()));
        ValidateTableLengths(entries, (uint)dataFont.Length);
        State = new WriteState();
        int usedBytes = 0;
        for (iTmp = 0; iTmp < m_header.GetIndex(); iTmp++)
        {
            temp[entries[iTmp].GetTagName()] = ReadTableData(dataFont, entries[iTmp], iTmp, ref usedBytes);
            if (usedBytes > dataFont.Length)
            {
                throw new WoffFormatException(StringDecoder.GetString(1905186405));
            }
        }

        RebuildTables(dataFont, entries, temp);
        return temp;
    }
}
