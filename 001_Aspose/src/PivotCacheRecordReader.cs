/*
 * Reads a pivot cache's record stream into a new record set, one row at a time, until record 194
 * ends the loop. Record 193 creates the set. Each row then arrives either as one packed record
 * (33), decoded field by field, or as a row-start record (34) followed by one item record per
 * column, which fills the row in column order. Dates are converted with the Date1904 flag captured
 * at construction, and records of other types are skipped by their length.
 */
using System;

internal sealed class PivotCacheRecordReader
{
    private Aspose.Cells.Pivot.PivotCache pivotCache;

    private CacheRecordSet records;

    private int recordType;

    private byte[] data;

    private int length;

    private int fieldCount;

    private RecordStream stream;

    private bool date1904;

    internal PivotCacheRecordReader(Aspose.Cells.Pivot.PivotCache cache)
    {
        pivotCache = cache;
        // fieldCount fixes the width of every row this reader creates.
        fieldCount = pivotCache.xyt();
        date1904 = cache.cgic.cgjn.cjet().Settings.Date1904;
    }

    /// <summary>
    /// count is passed to the new record set when record 193 arrives. column and row are locals, so
    /// ReadPackedRow never changes which row later item records fill.
    /// </summary>
    internal void ReadRecords(RecordStream recordStream, int count)
    {
        int column = 0;
        stream = recordStream;
        Operand2[] row = null;
        while (true)
        {
            recordType = stream.agfr();
            int type = recordType;
            switch (type)
            {
                case 194:
                    stream.agfs(1);
                    return;
                case 193:
                    data = stream.agfz();
                    // The reader and the cache share this one set. It must exist before any row
                    // record arrives, because calling Add on a null records field throws
                    // NullReferenceException.
                    records = (pivotCache.cgig = new CacheRecordSet(pivotCache, count));
                    pivotCache.cgig.bjsd(fieldCount);
                    break;
                case 33:
                    ReadPackedRow();
                    break;
                case 34:
                    data = stream.agfz();
                    // A new row restarts column at 0 and is added to the set before its items
                    // arrive, so the items fill it in place.
                    column = 0;
                    row = new Operand2[fieldCount];
                    records.Add(row);
                    break;
                case 20:
                    data = stream.agfz();
                    // An item that comes before any row start, or past fieldCount columns, is read
                    // and then dropped without advancing column.
                    if (row != null && column < row.Length)
                    {
                        pivotCache.cgig.bjsc(row, column);
                        column++;
                    }
                    break;
                case 21:
                    data = stream.agfz();
                    if (row != null && column < row.Length)
                    {
                        pivotCache.cgig.bjsc(row, column, BitConverter.ToDouble(data, 0));
                        column++;
                    }
                    break;
                case 22:
                    data = stream.agfz();
                    if (row != null && column < row.Length)
                    {
                        pivotCache.cgig.bjsc(row, column, data[0] != 0);
                        column++;
                    }
                    break;
                case 23:
                    data = stream.agfz();
                    if (row != null && column < row.Length)
                    {
                        pivotCache.cgig.bjsc(row, column, data[0]);
                        column++;
                    }
                    break;
                case 24:
                    {
                        data = stream.agfz();
                        if (row != null && column < row.Length)
                        {
                            int offset = 0;
                            pivotCache.cgig.bjsc(row, column, BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset));
                            column++;
                        }
                        break;
                    }
                case 25:
                    data = stream.agfz();
                    if (row != null && column < row.Length)
                    {
                        // Dates go through bjsd rather than bjsc, and date1904 decides the date
                        // base.
                        pivotCache.cgig.bjsd(row, column, PivotValueConverter.ReadBinaryDate(data, 0, date1904));
                        column++;
                    }
                    break;
                case 26:
                    data = stream.agfz();
                    if (row != null && column < row.Length)
                    {
                        pivotCache.cgig.bjsc(row, column, BitConverter.ToInt32(data, 0));
                        column++;
                    }
                    break;
                case 31:
                    {
                        data = stream.agfz();
                        if (row != null && column < row.Length)
                        {
                            int offset = 0;
                            pivotCache.cgig.bjsc(row, column, BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset));
                            column++;
                        }
                        break;
                    }
                case 27:
                case 28:
                case 29:
                case 30:
                case 32:
                    // These types, like any unknown type, are not interpreted: a length is read
                    // with agft and passed to agfs.
                    length = stream.agft();
                    stream.agfs(length);
                    break;
                default:
                    length = stream.agft();
                    stream.agfs(length);
                    break;
            }
        }
    }

    /// <summary>
    /// Decodes one packed record into a new row, walking the body with a single offset. An indexed
    /// column takes a 4-byte int; any other column follows its CacheField options as an 8-byte
    /// double, an 8-byte date or a length-prefixed string, and the string read advances offset
    /// itself. E.g. indexed, double and string columns read bytes 0-3, then 4-11, then the string
    /// from 12.
    /// </summary>
    private void ReadPackedRow()
    {
        Operand2[] row = new Operand2[fieldCount];
        records.Add(row);
        data = stream.agfz();
        // indexed must have at least fieldCount entries, or the loop throws
        // IndexOutOfRangeException.
        bool[] indexed = pivotCache.cgjj();
        int offset = 0;
        for (int column = 0; column < fieldCount; column++)
        {
            // A non-indexed column past the cache's field list reads nothing and leaves offset
            // unchanged, so the next column reads from the same position.
            if (indexed[column])
            {
                int val = BitConverter.ToInt32(data, offset);
                if (column < row.Length)
                {
                    pivotCache.cgig.bjsc(row, column, val);
                }
                offset += 4;
            }
            else if (column < pivotCache.cgij.Count)
            {
                CacheField field = pivotCache.cgij[column];
                if (column < row.Length)
                {
                    if (field.HasOptionTwoOrFour())
                    {
                        pivotCache.cgig.bjsc(row, column, BitConverter.ToDouble(data, offset));
                        offset += 8;
                    }
                    else if (field.IsOptionEight())
                    {
                        if (field.IsOptionSixtyFour())
                        {
                            pivotCache.cgig.bjsc(row, column, BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset));
                        }
                        else
                        {
                            pivotCache.cgig.bjsd(row, column, PivotValueConverter.ReadBinaryDate(data, offset, date1904));
                            offset += 8;
                        }
                    }
                    else
                    {
                        pivotCache.cgig.bjsc(row, column, BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset));
                    }
                }
            }
        }
    }
}
