/*
 * Reads a run of binary records into an ExternalLink. The header sets the link kind and path, then
 * come sheet names, items with their flags and raw bytes, and cached cell values per sheet. Parse
 * dispatches on each record type and passes nested groups to ReadItem and ReadSheetCache, which
 * loop until their own end record. Unhandled records are skipped by reading their length. The
 * stream, current type, length and body buffer are fields shared by every reader, and each read
 * replaces the buffer. ReadItem reads detail records according to the source kind that the header
 * sets, so record order matters.
 */
using System;
using System.Collections;

internal sealed class BiffRecordParser
{
    private ExternalLink link;

    private RecordStream stream;

    private ConnectionSource source;

    private int recordType;

    private int recordLength;

    private byte[] buffer;

    private Hashtable externalBooks;

    internal BiffRecordParser(ConnectionSource wb, ExternalLink sheet)
    {
        source = wb;
        link = sheet;
    }

    /// <summary>
    /// exth maps paths from the header record to FilePathInfo entries and may be null.
    /// </summary>
    internal void Parse(RecordStream mbiff, Hashtable exth)
    {
        stream = mbiff;
        externalBooks = exth;
        // The loop ends only at a 588 record, or when a sheet cache meets the zero-type,
        // zero-length marker.
        while (true)
        {
            recordType = stream.ReadByte();
            switch (recordType)
            {
                case 360:
                    ReadLinkHeader();
                    break;
                case 359:
                    ReadSheetNames();
                    break;
                case 577:
                    ReadItem();
                    break;
                case 363:
                    // ReadSheetCache returns false at its normal end record, and parsing then
                    // continues with the next record.
                    if (!ReadSheetCache())
                    {
                        break;
                    }

                    return;
                case 588:
                    return;
                case 361:
                case 362:
                default:
                    // A skipped record carries an int length after its type, which is read so the
                    // body can be passed over.
                    recordLength = stream.ReadInt();
                    stream.Skip(recordLength);
                    break;
            }
        }
    }

    private void ReadItem()
    {
        buffer = stream.ReadRemaining();
        // The item is added to the link before its detail records are read, so the setters below
        // update the entry already in the list.
        CellFormulaRecord ole = new CellFormulaRecord(link);
        ole.SetText(BinaryRecordCodec.ReadStringAt(buffer, 0));
        link.GetLinks().Add(ole);
        while (true)
        {
            recordType = stream.ReadByte();
            switch (recordType)
            {
                case 587:
                    stream.Skip(1);
                    return;
                case 585:
                    {
                        buffer = stream.ReadRemaining();
                        // Raw bytes are kept only when the body is longer than four bytes, copied
                        // into a new array of the same length.
                        if (buffer.Length > 4)
                        {
                            int len = buffer.Length;
                            ole.SetRawBytes(new byte[len]);
                            Array.Copy(buffer, 0, ole.GetRawBytes(), 0, len);
                        }

                        break;
                    }
                case 586:
                    buffer = stream.ReadRemaining();
                    // Flags are in the first two bytes and an int index is at offset 2. OLE links
                    // keep the low five flag bits and set a row index. DDE links keep bit 0 of the
                    // first byte and set a column index. Other kinds keep all sixteen bits and set
                    // a row index.
                    if (link.GetSourceKind() == AddInKind.OLELink)
                    {
                        ole.SetOptionFlags((ushort)(BitConverter.ToUInt16(buffer, 0) & 31));
                        ole.SetRowIndex(BitConverter.ToInt32(buffer, 2));
                    }
                    else if (link.GetSourceKind() == AddInKind.DDELink)
                    {
                        ole.SetOptionFlags((ushort)(buffer[0] & 1));
                        ole.SetColumnIndex(BitConverter.ToInt32(buffer, 2));
                    }
                    else
                    {
                        ole.SetOptionFlags(BitConverter.ToUInt16(buffer, 0));
                        ole.SetRowIndex(BitConverter.ToInt32(buffer, 2));
                    }

                    break;
                default:
                    recordLength = stream.ReadInt();
                    stream.Skip(recordLength);
                    break;
            }
        }
    }

    private bool ReadSheetCache()
    {
        buffer = stream.ReadRemaining();
        int sheetIndex = BitConverter.ToInt32(buffer, 0);
        // The body starts with a sheet index int, followed by a flag byte whose bit 0 marks the
        // cache.
        bool marked = (buffer[4] & 1) != 0;
        EntryList3 cache = link.GetOrCreateSheetCache(sheetIndex);
        cache.isMarked = marked;
        // Cell records write into the row chosen by the latest row record, so a row record must
        // come before any cell record while row is still null.
        RecordBuffer row = null;
        while (true)
        {
            recordType = stream.ReadByte();
            switch (recordType)
            {
                case 364:
                    stream.Skip(1);
                    return false;
                case 366:
                    {
                        buffer = stream.ReadRemaining();
                        int rowIndex = BitConverter.ToInt32(buffer, 0);
                        row = cache.GetOrAddEntry(rowIndex);
                        break;
                    }
                case 367:
                    WriteEmpty(row);
                    break;
                case 368:
                    WriteNumber(row);
                    break;
                case 369:
                    WriteBool(row);
                    break;
                case 370:
                    WriteError(row);
                    break;
                case 371:
                    WriteString(row);
                    break;
                default:
                    recordLength = stream.ReadInt();
                    // A zero type with a zero length is treated as the end of the data and stops
                    // both this loop and Parse.
                    if (recordType == 0 && recordLength == 0)
                    {
                        return true;
                    }

                    stream.Skip(recordLength);
                    break;
            }
        }
    }

    private void WriteEmpty(RecordBuffer dimension)
    {
        buffer = stream.ReadRemaining();
        // Each cell reader takes the column from the int at offset 0 and, where there is one, the
        // value from offset 4.
        int column = BitConverter.ToInt32(buffer, 0);
        dimension.Write(column, TokenClass.MdNil, null);
    }

    private void WriteNumber(RecordBuffer dimension)
    {
        buffer = stream.ReadRemaining();
        int column = BitConverter.ToInt32(buffer, 0);
        double value = BitConverter.ToDouble(buffer, 4);
        dimension.Write(column, TokenClass.MdNum, value);
    }

    private void WriteBool(RecordBuffer dimension)
    {
        buffer = stream.ReadRemaining();
        int column = BitConverter.ToInt32(buffer, 0);
        bool value = buffer[4] == 1;
        dimension.Write(column, TokenClass.MdBool, value);
    }

    private void WriteError(RecordBuffer dimension)
    {
        buffer = stream.ReadRemaining();
        int column = BitConverter.ToInt32(buffer, 0);
        byte code = buffer[4];
        // The single error byte is turned into the stored value by ValueConverter.ByteToObject.
        dimension.Write(column, TokenClass.MdErr, ValueConverter.ByteToObject(code));
    }

    private void WriteString(RecordBuffer dimension)
    {
        buffer = stream.ReadRemaining();
        int column = BitConverter.ToInt32(buffer, 0);
        string text = BinaryRecordCodec.ReadStringAt(buffer, 4);
        // When the string reader yields null, no cell is written for that column.
        if (text == null)
        {
            return;
        }

        dimension.Write(column, TokenClass.MdStr, text);
    }

    private void ReadSheetNames()
    {
        buffer = stream.ReadRemaining();
        int count = BitConverter.ToInt32(buffer, 0);
        int offset = 4;
        // The count is checked against the bytes that follow the 4-byte count, so a negative or
        // oversized value throws FormatException before the array is allocated.
        if (count < 0 || count > buffer.Length - offset)
        {
            throw new FormatException("Invalid sheet name count in external link record.");
        }

        string[] names = new string[count];
        for (int i = 0; i < count; i++)
        {
            names[i] = BinaryRecordCodec.ReadLengthPrefixedString(buffer, ref offset);
        }

        link.SetSheetNames(names);
    }

    private void ReadLinkHeader()
    {
        buffer = stream.ReadRemaining();
        // Byte 0 holds the link kind and byte 1 is passed over. The two length-prefixed strings
        // are then read in turn through the shared offset.
        int offset = 2;
        string path = BinaryRecordCodec.ReadLengthPrefixedString(buffer, ref offset);
        string target = BinaryRecordCodec.ReadLengthPrefixedString(buffer, ref offset);
        switch (buffer[0])
        {
            case 0:
            {
                link.SetSourceKind(AddInKind.External);
                // The path string is the key into the external book table. The entry's resolved
                // path is URI-unescaped and stored together with the entry's sheet.
                if (externalBooks != null)
                {
                    FilePathInfo extBook = (FilePathInfo)externalBooks[path];
                    path = extBook.resolvedPath;
                    path = FormulaParser5.UnescapeUriString(path);
                    link.SetPathAndType(path, extBook.Sheet);
                }
                else
                {
                    // Without a table, fixed placeholder values are stored as the path and type.
                    link.SetPathAndType("[0]", ":");
                }

                break;
            }
            case 1:
                link.SetSourceKind(AddInKind.DDELink);
                link.SetLinkTarget(path, target);
                break;
            case 2:
            {
                link.SetSourceKind(AddInKind.OLELink);
                if (externalBooks != null)
                {
                    path = ((FilePathInfo)externalBooks[path]).resolvedPath;
                    path = FormulaParser5.UnescapeUriString(path);
                }

                // OLE links pass the target first and the path second, the reverse of the DDE
                // call. Kinds other than 0, 1 and 2 set nothing.
                link.SetLinkTarget(target, path);
                break;
            }
        }
    }
}
