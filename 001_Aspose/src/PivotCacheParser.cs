/*
 * Reads the pivot cache part of a binary workbook into a PivotCache and its builder; the cache
 * arrives as a flat stream of typed records. ReadSheetRecords is the entry point. It takes record
 * types one at a time and hands each one to a reader. Several readers (cache fields, field info,
 * grouping, consolidation, data items, page refs) run their own nested loops until their closing
 * record, so every method shares the stream position. The fields recordType, recordData and
 * recordSize are scratch values that each reader overwrites. Formula text is built only when the
 * closing record arrives, after every cache field has been read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Pivot;

/// <summary>
/// Parses the pivot cache records of the binary format.
/// </summary>
internal sealed class PivotCacheParser
{
    /// <summary>
    /// Workbook reached through the cache collection in the constructor; its settings, its cisg
    /// check and formula conversion all use it.
    /// </summary>
    [FieldFlag]
    private Workbook workbook;
    [FieldFlag]
    private RecordStream recordStream;
    /// <summary>
    /// Taken from builder.SourceCache at construction and the target of most parsed data; some
    /// readers reach the cache through cacheBuilder.SourceCache instead.
    /// </summary>
    [FieldFlag]
    private PivotCache pivotCache;
    [FieldFlag]
    private PivotCacheBuilder cacheBuilder;

    /// <summary>
    /// Collection the cache belongs to (pivotCache.cgic); ReadCacheId raises its cgjp to the
    /// largest positive cache id seen.
    /// </summary>
    [FieldFlag]
    private PivotCacheCollection cacheCollection;

    /// <summary>
    /// Type of the record most recently taken from the stream. Every loop overwrites it, including
    /// nested ones, so it is only meaningful right after the agfr call in the current switch.
    /// </summary>
    private int recordType;
    /// <summary>
    /// Body of the latest record fetched with agfz. Nested readers replace it, so a reader must
    /// finish with its own bytes before it dispatches to another reader; ReadItemExtra relies on
    /// the caller's array still being here.
    /// </summary>
    private byte[] recordData;
    /// <summary>
    /// Value from agft that is passed straight to agfs for records whose contents are not kept.
    /// </summary>
    private int recordSize;
    /// <summary>
    /// Optional string from the cache-definition record, set only when bit 2 of its byte 16 is set;
    /// otherwise it stays null.
    /// </summary>
    internal string pivotCaption;
    internal bool readFlag;

    /// <summary>
    /// Table supplied by the caller. ReadCacheSource enumerates its values as FilePathInfo, and the
    /// sheet-source and consolidation LoadFromTable calls receive the whole table; ReadCacheSource
    /// allows it to be null.
    /// </summary>
    private Hashtable pathTable;

    /// <summary>
    /// Made on the first page ref that carries formula bytes and reused for every later one; its
    /// adro is pointed at the current page each time.
    /// </summary>
    private FormatOptions formulaReader;

    private FormulaParser3 formulaParser;

    /// <summary>
    /// Passed to every date decode, so date items are read in the workbook's date system.
    /// </summary>
    private bool date1904;

    /// <summary>
    /// Four-byte value at offset 17 of the cache-definition record; stays zero if that record never
    /// appears.
    /// </summary>
    internal int cacheVersion;

    /// <summary>
    /// Constructor
    /// </summary>
    internal PivotCacheParser(ConnectionSource connection, PivotCacheBuilder builder, Hashtable table)
    {
        // The builder's source cache is the object being filled, and the collection and workbook
        // are reached from it, so the builder must already have a SourceCache with a collection.
        cacheBuilder = builder;
        pivotCache = builder.SourceCache;
        cacheCollection = pivotCache.cgic;
        workbook = cacheCollection.cgjn.cjet();
        pathTable = table;
        // Read once here; a later change to the workbook's Date1904 setting has no effect on this
        // parser.
        date1904 = (workbook.Settings.Date1904);
    }

    /// <summary>
    /// Consumes records until the closing record 180 and routes each known type to a reader.
    /// Readers for nested structures return only after their own closing record, so when control
    /// comes back here the next record is a top-level one.
    /// </summary>
    internal void ReadSheetRecords(RecordStream stream)
    {
        // When workbook.cisg.aocx() is true, nothing is read and the stream is left where it was.
        if (workbook.cisg.aocx())
        {
            return;
        }


        // Kept in a field so that every reader, however deeply nested, pulls from the same
        // position.
        recordStream = stream;

        while (true)
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                // Closing record: formula text for fields and pages is built only now, once every
                // cache field and page ref has been collected.
                case 180:
                    recordStream.agfs(1);
                    ParseFormulas();
                    return;
                // The cache-definition reader calls xys with a bit that ReadCacheSource later
                // tests, so this record is expected before record 185.
                case 179:
                    ReadCacheDefinition();
                    continue;
                case 185:
                    ReadCacheSource();
                    continue;
                case 1182:
                    ReadSourceReference();
                    continue;

                // List start: a new list replaces any earlier one and nothing else from the record
                // is kept. ReadCacheField also creates the list itself if this record is absent.
                case 181:
                    pivotCache.cgij = new List<CacheField>();
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    continue;
                case 183:
                    ReadCacheField();
                    continue;

                // List-start records like this one (195, 269, 431, 273) create a fresh list. The
                // matching item readers add to it without a null check, so each start record must
                // come before its items.
                case 195:
                    pivotCache.cgiy = new List<CacheFieldInfo>();
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    continue;

                case 197:
                    ReadFieldInfo();
                    continue;
                case 269:
                    pivotCache.cgiw = new List<CacheParameterInfo>();
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    continue;

                case 271:
                    ReadParameter();
                    continue;

                case 431:
                    pivotCache.cgiz = new List<CacheFieldDataItem>();
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    continue;

                case 433:
                    ReadDataItem();
                    continue;


                case 273:
                    pivotCache.cgix = new List<CacheDimension>();
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    continue;

                case 275:
                    ReadDimension();
                    continue;

                case 490:
                    ReadFieldRange();
                    continue;
                case 492:
                    ReadGroupItem();
                    continue;

                // Raw bytes stored on the cache in cgit without parsing.
                case 3072:
                    recordData = recordStream.agfz();
                    pivotCache.cgit = recordData;
                    continue;

                case 245:
                    ReadPageRef();
                    continue;

                case 1066:
                    ReadCacheId();
                    continue;

                // Any other type gets the agft/agfs handling, and the loop goes on.
                default:
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    continue;
            }
        }
    }

    /// <summary>
    /// Builds formula text for every cache field that has tokens and for every page ref, using one
    /// Xlsb FormatOptions. An exception ends the whole pass silently, so the field or page that
    /// failed and all those after it get no text from here.
    /// </summary>
    private void ParseFormulas()
    {
        try
        {
            FormatOptions formatOptions = new FormatOptions(workbook, default(CellFlags2), false, Aspose.Cells.FileFormatType.Xlsb, false);
            foreach (CacheField field in pivotCache.cgij)
            {
                if (field.FormulaTokens != null)
                {
                    field.Formula = field.ExportFormula(default(CellFlags2), formatOptions);
                }
            }

            // Page refs are optional; cgim stays null when no record 245 was read.
            if ((pivotCache.cgim != null) && (pivotCache.cgim.Count > 0))
            {
                foreach (PageRef subtotal in pivotCache.cgim)
                {
                    // This replaces any cafd value that ReadPageRef set earlier.
                    subtotal.cafd = subtotal.cafi(default(CellFlags2), formatOptions);
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// The body is consumed first, so the stream moves on even when the source is not External and
    /// nothing is stored.
    /// </summary>
    private void ReadSourceReference()
    {
        recordData = recordStream.agfz();
        if (cacheBuilder.SourceCache.cgid.GetSourceType() != PivotTableSourceType.External)
        {
            return;
        }

        PivotSourceInfo source = (PivotSourceInfo)cacheBuilder.SourceCache.cgid;
        if (source != null)
        {
            // The reference string starts at byte 4 of the record.
            source.SourceReference = BinaryRecordCodec.ReadStringAt(recordData, 4);
        }
    }

    /// <summary>
    /// Layout: byte 0 holds option bits, an int sits at 4, a flag byte at 8, then length-prefixed
    /// strings from offset 12. Two strings are always present, followed by up to three more chosen
    /// by bits 1, 2 and 4 in that order. Nested records up to 434 then supply the item's grid of
    /// cells.
    /// </summary>
    private void ReadDataItem()
    {
        recordData = recordStream.agfz();
        CacheFieldDataItem dataItem = new CacheFieldDataItem();
        pivotCache.cgiz.Add(dataItem);

        byte flags = recordData[0];
        int offset = 4;
        dataItem.abbs = System.BitConverter.ToInt32(recordData, offset);
        offset += 4;
        // Only a byte equal to 1 counts as true; the next three bytes are passed over by the jump
        // to offset 12.
        dataItem.abbt = (recordData[offset] == 1);

        offset += 4;

        dataItem.abbn = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        dataItem.abbo = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);

        if ((flags & 1) != 0)
        {
            dataItem.abbp = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 2) != 0)
        {
            dataItem.abbq = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 4) != 0)
        {
            dataItem.abbr = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }

        // column and row track the grid position as records arrive. row starts at -1, so the first
        // 1033 record moves it to row 0.
        int column = 0;
        int row = -1;

        do
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 434:
                    recordStream.agfs(1);
                    return;
                case 1038:
                    ReadDataItemNames(dataItem);
                    continue;
                case 1026:
                    recordData = recordStream.agfz();
                    int rowCount = System.BitConverter.ToInt32(recordData, 4);
                    int colCount = System.BitConverter.ToInt32(recordData, 8);
                    // Sizes are checked before allocation, capped at 1048576 rows and 16384
                    // columns, the worksheet grid size. An out-of-range record leaves abby and
                    // abbx null; later cell and column records are then dropped by the bounds
                    // checks in their readers.
                    if (rowCount < 0 || colCount < 0 || rowCount > 1048576 || colCount > 16384)
                    {
                        continue;
                    }
                    dataItem.abby = new PivotCellRecord[rowCount][];
                    for (int index = 0; index < rowCount; index++)
                    {
                        dataItem.abby[index] = new PivotCellRecord[colCount];
                    }
                    dataItem.abbx = new PivotItemRecord2[colCount];
                    continue;

                // Column items share the column counter with cells. Example: after a 2 by 3 size
                // record, three 1030 records fill abbx[0..2] and leave column at 3. A 1033 record
                // then sets row 0 and column 0, and three 1035 records fill abby[0][0..2].
                case 1030:
                    ReadColumnItem(dataItem, column);
                    column++;
                    continue;

                // Row separator: the next grid row starts again from column 0.
                case 1033:
                    column = 0;
                    row++;
                    continue;

                case 1035:
                    ReadCellRecord(dataItem, row, column);
                    column++;
                    continue;

                default:
                    continue;
            }
        } while (true);
    }

    /// <summary>
    /// Stores one cell at [row, column] of the grid set up by the size record. The record is always
    /// consumed, but a body under 5 bytes, a missing grid or a position outside it stores nothing.
    /// A cell that arrives before the first row separator (row -1) is therefore dropped.
    /// </summary>
    private void ReadCellRecord(CacheFieldDataItem item, int row, int column)
    {
        recordData = recordStream.agfz();
        if (recordData.Length < 5)
        {
            return;
        }
        if (item.abby == null || row < 0 || row >= item.abby.Length || item.abby[row] == null
            || column < 0 || column >= item.abby[row].Length)
        {
            return;
        }

        PivotCellRecord cell = new PivotCellRecord();
        item.abby[row][column] = cell;

        // Byte 4 holds the flags; bits 1 and 2 each add one string, in that order, starting at
        // offset 5.
        int offset = 4;
        byte flags = recordData[offset];
        offset++;

        if ((flags & 1) != 0)
        {
            cell.bzsh = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 2) != 0)
        {
            cell.bzsi = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
    }

    /// <summary>
    /// Same layout as a cell record: flags at byte 4 and up to two strings from offset 5. Positions
    /// beyond the width set by the size record are ignored after the body is consumed.
    /// </summary>
    private void ReadColumnItem(CacheFieldDataItem item, int column)
    {
        recordData = recordStream.agfz();
        if (item.abbx == null || column < 0 || column >= item.abbx.Length)
        {
            return;
        }
        PivotItemRecord2 record = new PivotItemRecord2();
        item.abbx[column] = record;

        int offset = 4;
        byte flags = recordData[offset];
        offset++;
        if ((flags & 1) != 0)
        {
            record.bqev = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 2) != 0)
        {
            record.bqew = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
    }

    /// <summary>
    /// Byte 4 goes to abbu, and two strings follow from offset 5. An empty string is stored as
    /// null, so readers of abbv and abbw see null whether the name was absent or empty.
    /// </summary>
    private void ReadDataItemNames(CacheFieldDataItem item)
    {
        recordData = recordStream.agfz();

        int offset = 4;
        item.abbu = recordData[offset];
        offset++;

        item.abbv = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        if (item.abbv == String.Empty)
        {
            item.abbv = null;
        }

        item.abbw = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        if (item.abbw == String.Empty)
        {
            item.abbw = null;
        }
    }

    /// <summary>
    /// Adds one entry holding the ints at offsets 0 and 4. The list is created on first use, so
    /// these records need no list-start record.
    /// </summary>
    private void ReadGroupItem()
    {
        if (pivotCache.cgiv == null)
        {
            pivotCache.cgiv = new List<CacheGroupItem>();
        }

        recordData = recordStream.agfz();
        CacheGroupItem groupItem = new CacheGroupItem();
        pivotCache.cgiv.Add(groupItem);
        groupItem.awjl = System.BitConverter.ToInt32(recordData, 0);
        groupItem.awjm = System.BitConverter.ToInt32(recordData, 4);
    }

    /// <summary>
    /// Byte 0 is not read; two strings start at offset 1. The list is created on first use, like
    /// cgiv.
    /// </summary>
    private void ReadFieldRange()
    {
        if (pivotCache.cgiu == null)
        {
            pivotCache.cgiu = new List<CacheFieldRange>();
        }

        recordData = recordStream.agfz();
        CacheFieldRange range = new CacheFieldRange();
        pivotCache.cgiu.Add(range);

        int offset = 1;
        range.adis = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        range.adit = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
    }


    /// <summary>
    /// Bit 1 of byte 0 becomes bmea, and three strings follow from offset 1. cgix must already
    /// exist, which record 273 ensures.
    /// </summary>
    private void ReadDimension()
    {
        recordData = recordStream.agfz();
        CacheDimension dimension = new CacheDimension();
        pivotCache.cgix.Add(dimension);

        int offset = 0;
        dimension.bmea = ((recordData[offset] & 1) != 0);
        offset++;

        dimension.bmeb = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        dimension.bmec = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        dimension.bmed = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
    }

    /// <summary>
    /// Byte 0 is a bitmask that decides which optional strings are present. Two strings always come
    /// first, then optional ones for bits 1, 2 and 4, then one more required string, then optional
    /// ones for bits 8 to 128. The strings are packed back to back, so the checks must stay in this
    /// order. For flags 0x05 the sequence is anla, anlb, anlc, anle, anlf.
    /// </summary>
    private void ReadParameter()
    {
        recordData = recordStream.agfz();
        byte flags = recordData[0];
        CacheParameterInfo parameter = new CacheParameterInfo();
        pivotCache.cgiw.Add(parameter);

        int offset = 1;
        parameter.anla = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        parameter.anlb = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        if ((flags & 1) != 0)
        {
            parameter.anlc = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 2) != 0)
        {
            parameter.anld = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 4) != 0)
        {
            parameter.anle = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }

        parameter.anlf = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        if ((flags & 8) != 0)
        {
            parameter.anlg = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 16) != 0)
        {
            parameter.anlh = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 32) != 0)
        {
            parameter.anli = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 64) != 0)
        {
            parameter.anlj = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 128) != 0)
        {
            parameter.anlk = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
    }


    /// <summary>
    /// Layout: 16-bit flags at 0, ints at 2, 6 and 10, a second flag byte at 14, a 16-bit value at
    /// 15, then strings from 17.
    /// </summary>
    private void ReadFieldInfoHeader(CacheFieldInfo info)
    {
        recordData = recordStream.agfz();
        int offset = 0;
        int flags = System.BitConverter.ToInt16(recordData, offset);
        info.arnj((flags & 1) != 0);
        info.arnk((flags & 2) != 0);
        info.arnl((flags & 4) != 0);
        info.arnm((flags & 8) != 0);
        info.arnn((flags & 16) != 0);
        info.arno((flags & 32) != 0);
        info.arnp((flags & 64) != 0);
        info.arnq((flags & 128) != 0);
        // Bits 256 and 1024 act as gates for the bits above them. arns and arnu are called only
        // when their gate bit is set; otherwise those settings are not touched.
        if ((flags & 256) != 0)
        {
            info.arns((flags & 512) != 0);
        }
        if ((flags & 1024) != 0)
        {
            info.arnu((flags & 2048) != 0);
        }
        info.arnv((flags & 4096) != 0);

        offset += 2;
        info.arnf = System.BitConverter.ToInt32(recordData, offset);
        offset += 4;
        info.arnc = System.BitConverter.ToInt32(recordData, offset);
        offset += 4;
        info.arne = System.BitConverter.ToInt32(recordData, offset);
        offset += 4;

        // flags is reused for the one-byte option set that chooses the optional strings below.
        flags = recordData[offset];
        offset++;
        // The 16-bit value is kept only when arnq() is true, but offset moves past its two bytes
        // either way, so the strings always begin at 17.
        if (info.arnq())
        {
            info.arnd = (short)System.BitConverter.ToInt16(recordData, offset);
        }

        offset += 2;

        // Two strings are always present. Bits 1 to 32 of the second flag byte each add one
        // optional string, in the order armz, armw, armx, army, arna, arnb.
        info.armu = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        info.armv = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);

        if ((flags & 1) != 0)
        {
            info.armz = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 2) != 0)
        {
            info.armw = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 4) != 0)
        {
            info.armx = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }

        if ((flags & 8) != 0)
        {
            info.army = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }

        if ((flags & 16) != 0)
        {
            info.arna = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 32) != 0)
        {
            info.arnb = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
    }

    /// <summary>
    /// Adds a new info entry before reading its header, then walks nested records until 198. Groups
    /// nest three deep: 437 starts a group item, 441 starts a level in the current group item, and
    /// 445 adds an entry to the current level. 438 and 442 clear the current group item and level,
    /// and each 435, 439 and 443 record creates the list its children are added to.
    /// </summary>
    private void ReadFieldInfo()
    {
        CacheFieldInfo fieldInfo = new CacheFieldInfo();
        pivotCache.cgiy.Add(fieldInfo);
        ReadFieldInfoHeader(fieldInfo);

        FieldGroupItem groupItem = null;
        GroupLevelInfo level = null;

        do
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 198:
                    {
                        recordStream.agfs(1);
                        return;
                    }
                case 199:
                    {
                        ReadFieldInfoList(fieldInfo);
                    }
                    continue;
                case 435:
                    {
                        fieldInfo.arms = new List<FieldGroupItem>();
                        recordSize = recordStream.agft();
                        recordStream.agfs(recordSize);
                    }
                    continue;
                case 437:
                    {
                        // This group item becomes current, so later 439 and 441 records attach to
                        // it.
                        groupItem = new FieldGroupItem();
                        fieldInfo.arms.Add(groupItem);
                        ReadFieldGroupItem(groupItem);
                    }
                    continue;
                case 439:
                    {
                        // Level lists attach to the current group item, so a 439 or 441 record
                        // needs a 437 before it.
                        groupItem.trm = new List<GroupLevelInfo>();
                        recordSize = recordStream.agft();
                        recordStream.agfs(recordSize);
                    }
                    continue;
                case 441:
                    {
                        level = new GroupLevelInfo();
                        groupItem.trm.Add(level);
                        ReadGroupLevel(level);
                    }
                    continue;
                case 443:
                    {
                        // Entries attach to the level created by the latest 441 record.
                        level.bvez = new List<GroupItemInfo>();
                        recordSize = recordStream.agft();
                        recordStream.agfs(recordSize);
                    }
                    continue;
                case 445:
                    {
                        GroupItemInfo itemInfo = new GroupItemInfo();
                        level.bvez.Add(itemInfo);
                        ReadGroupItemInfo(itemInfo);
                    }
                    continue;
                case 442:
                    {
                        level = null;
                        recordStream.agfs(1);
                    }
                    continue;
                case 438:
                    {
                        groupItem = null;
                        recordStream.agfs(1);
                    }
                    continue;

                case 1037:
                    {
                        ReadFieldInfoIndexes(fieldInfo);
                    }
                    continue;
                case 2092:
                    {
                        ReadFieldInfoValue(fieldInfo);
                    }
                    continue;

                default:
                    {
                        recordSize = recordStream.agft();
                        recordStream.agfs(recordSize);
                    }
                    continue;
            }
        } while (true);
    }

    /// <summary>
    /// Byte 4 goes to arng, the count is the int at 5, and the ints follow from 9; for example,
    /// count 2 reads ints at 9 and 13. With count 0, arni stays null rather than becoming an empty
    /// array.
    /// </summary>
    private void ReadFieldInfoIndexes(CacheFieldInfo info)
    {
        recordData = recordStream.agfz();
        int offset = 4;

        info.arng = recordData[offset];
        offset++;

        int count = System.BitConverter.ToInt32(recordData, offset);
        offset += 4;
        if (count != 0)
        {
            info.arni = new int[count];
            for (int i = 0; i < count; i++)
            {
                info.arni[i] = System.BitConverter.ToInt32(recordData, offset);
                offset += 4;
            }
        }
    }

    private void ReadFieldInfoValue(CacheFieldInfo info)
    {
        recordData = recordStream.agfz();
        // Only the int at offset 4 is kept.
        info.arnh = System.BitConverter.ToInt32(recordData, 4);
    }

    /// <summary>
    /// Count at offset 0, then that many ints from offset 4. Unlike ReadFieldInfoIndexes, a zero
    /// count gives an empty array, not null.
    /// </summary>
    private void ReadFieldInfoList(CacheFieldInfo info)
    {
        recordData = recordStream.agfz();
        int count = System.BitConverter.ToInt32(recordData, 0);

        info.armr = new int[count];
        int offset = 4;
        for (int i = 0; i < count; i++)
        {
            info.armr[i] = System.BitConverter.ToInt32(recordData, offset);
            offset += 4;
        }
    }

    /// <summary>
    /// Bit 1 of byte 0 is the flag; the string begins at offset 4.
    /// </summary>
    private void ReadGroupItemInfo(GroupItemInfo item)
    {
        recordData = recordStream.agfz();

        item.bgas = ((recordData[0] & 1) != 0);

        int offset = 4;
        item.bgat = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
    }

    /// <summary>
    /// Bit 1 of byte 0 goes to trk; two strings follow from offset 1.
    /// </summary>
    private void ReadFieldGroupItem(FieldGroupItem item)
    {
        recordData = recordStream.agfz();

        item.trk = ((recordData[0] & 1) != 0);
        int offset = 1;
        item.tri = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        item.trj = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
    }

    /// <summary>
    /// An int at 0, then a flag byte at 4 whose bit 1 says whether a fourth string exists. Three
    /// strings follow from offset 5, then the optional fourth.
    /// </summary>
    private void ReadGroupLevel(GroupLevelInfo level)
    {
        recordData = recordStream.agfz();
        int offset = 0;
        level.bvfe = System.BitConverter.ToInt32(recordData, offset);
        offset += 4;
        bool hasExtra = ((recordData[offset] & 1) != 0);
        offset++;

        level.bvfa = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        level.bvfb = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        level.bvfc = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        if (hasExtra)
        {
            level.bvfd = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
    }

    /// <summary>
    /// Creates a fresh tracker every time, so a second record replaces the first. Byte 4 holds four
    /// flag bits and the id is the int at 5.
    /// </summary>
    private void ReadCacheId()
    {
        recordData = recordStream.agfz();
        PivotCacheIdTracker tracker = new PivotCacheIdTracker();
        pivotCache.cgia = tracker;
        byte flags = recordData[4];
        tracker.IsHidden = ((flags & 1) != 0);
        tracker.IsExpanded = ((flags & 2) != 0);
        tracker.IsSelected = ((flags & 4) != 0);
        tracker.IsCollapsed = ((flags & 8) != 0);
        int cacheId = System.BitConverter.ToInt32(recordData, 5);
        // Only positive ids are stored, and the collection's cgjp is raised to the largest one
        // seen. With cgjp at 3, id 7 makes it 7 and id 2 leaves it at 3. An id of zero or less
        // changes neither the tracker id nor the collection.
        if (cacheId > 0)
        {
            tracker.CacheId = cacheId;
            if (cacheId > cacheCollection.cgjp)
            {
                cacheCollection.cgjp = cacheId;
            }
        }
    }

    /// <summary>
    /// Layout: single bytes at 0 to 2, then an option byte at 3 mapped bit by bit to eight setters.
    /// An int sits at 4 and a double at 8 to 15, then a second option byte at 16, an int at 17 to
    /// 20 and optional strings from 21.
    /// </summary>
    private void ReadCacheDefinition()
    {
        recordData = recordStream.agfz();

        pivotCache.cgio = recordData[0];
        pivotCache.cgip = recordData[1];
        pivotCache.cgin = recordData[2];

        byte flags = recordData[3];
        pivotCache.xyv((flags & 1) != 0);
        pivotCache.xyz((flags & 2) != 0);
        pivotCache.xyy((flags & 4) != 0);
        pivotCache.xyt((flags & 8) != 0);
        pivotCache.xyu((flags & 16) != 0);
        pivotCache.xzh((flags & 32) != 0);
        pivotCache.xzm((flags & 64) != 0);
        pivotCache.xzo((flags & 128) != 0);

        pivotCache.cgis = System.BitConverter.ToInt32(recordData, 4);
        pivotCache.cgik = System.BitConverter.ToDouble(recordData, 8);
        cacheVersion = System.BitConverter.ToInt32(recordData, 17);
        // Byte 16 is read after the int at 17 but lies before it. Bits 4 and 8 set flags; bits 1
        // and 2 say which strings follow.
        flags = recordData[16];
        pivotCache.xyx((flags & 4) != 0);
        pivotCache.xys((flags & 8) != 0);

        // The strings are packed, so when bit 1 is clear the caption, if present, starts at 21.
        int offset = 21;
        if ((flags & 1) != 0)
        {
            pivotCache.cgil = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if ((flags & 2) != 0)
        {
            pivotCaption = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
    }

    /// <summary>
    /// The source type comes from the int at 0, and a new source object replaces cgid. One branch
    /// stores a cache index from offset 4 and gathers path entries; the other reads nested records
    /// until 186. The whole body is read before branching.
    /// </summary>
    private void ReadCacheSource()
    {
        recordData = recordStream.agfz();

        System.Collections.ArrayList refList = null;

        PivotTableSourceType source = FormatCodeConverter.PivotSourceFromCode(
            System.BitConverter.ToInt32(recordData, 0));


        // Later readers cast cgid to PivotSourceInfo, PivotFieldSet or PivotCacheSheetSource, so
        // the records that follow must match the type chosen here.
        cacheBuilder.SourceCache.cgid = PivotSource.CreateSource(cacheBuilder.SourceCache, source);

        // ReadCacheDefinition calls xys with bit 8 of byte 16. Here the no-argument xys() picks
        // the branch, and in this branch no nested records are read.
        if (cacheBuilder.SourceCache.xys())
        {
            PivotSourceInfo csource = (PivotSourceInfo)cacheBuilder.SourceCache.cgid;

            int cacheid = System.BitConverter.ToInt32(recordData, 4);
            csource.CacheIndex = cacheid;

            // With a null table the cache index is still stored, but SourceFields is left as it
            // was.
            if (pathTable != null)
            {
                refList = new System.Collections.ArrayList();

                foreach (FilePathInfo tref in pathTable.Values)
                {
                    string refersTo = tref.asvo;
                    // Entries whose asvo equals either of the two StringTable strings are left
                    // out. SourceFields is set only if at least one entry remains.
                    if (refersTo != (StringTable.xjd(-301090106)) && refersTo != (StringTable.xjd(-301090201)))
                    {
                        refList.Add(tref);
                    }
                }
                if (refList.Count > 0) csource.SourceFields = refList;
            }
        }
        else
        {
            while (true)
            {
                recordType = recordStream.agfr();
                switch (recordType)
                {
                    case 186:
                        recordStream.agfs(1);
                        return;
                    case 187:
                        ReadWorksheetSource();
                        continue;
                    case 207:
                        ReadConsolidation();
                        continue;
                    default:
                        recordSize = recordStream.agft();
                        recordStream.agfs(recordSize);
                        continue;
                }
            }
        }
    }

    /// <summary>
    /// cgid must already be a PivotFieldSet, as chosen by the source type in ReadCacheSource. Bit 1
    /// of byte 0 sets absd, which ReadPageFields uses to size its array.
    /// </summary>
    private void ReadConsolidation()
    {
        recordData = recordStream.agfz();
        PivotFieldSet fieldSet = (PivotFieldSet)cacheBuilder.SourceCache.cgid;

        fieldSet.absd = (recordData[0] & 1) != 0;
        do
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 208:
                    recordStream.agfs(1);
                    return;
                case 209:
                    ReadPageFields(fieldSet);
                    continue;
                case 215:
                    // The number of page-field lists read so far is passed on, so page-field
                    // records must come before item records; if none came, 0 is passed.
                    ReadConsolidationItems(fieldSet, fieldSet.absf == null ? 0 : fieldSet.absf.Length);
                    continue;
                default:
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    continue;
            }
        } while (true);
    }

    /// <summary>
    /// The count at offset 0 sizes abse, and each 217 record fills the next slot in order until 216
    /// arrives.
    /// </summary>
    private void ReadConsolidationItems(PivotFieldSet fieldSet, int pageCount)
    {
        recordData = recordStream.agfz();
        int index = 0;
        int count = System.BitConverter.ToInt32(recordData, 0);
        fieldSet.abse = new ConsolidationItem[count];
        do
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 216:
                    recordStream.agfs(1);
                    return;
                case 217:
                    {
                        ConsolidationItem item = new ConsolidationItem(fieldSet, pageCount);
                        fieldSet.abse[index] = item;
                        ReadConsolidationItem(item);
                        index++;
                    }
                    break;
                default:
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    break;
            }
        } while (true);
    }

    /// <summary>
    /// Up to four ints at 0, 4, 8 and 12 are copied, as many as bmvb holds. Byte 18 holds the
    /// sample and scenario bits, and strings start at 19.
    /// </summary>
    private void ReadConsolidationItem(ConsolidationItem item)
    {
        recordData = recordStream.agfz();
        if (item.bmvb.Length != 0)
        {
            item.bmvb[0] = System.BitConverter.ToInt32(recordData, 0);
        }
        if (item.bmvb.Length > 1)
        {
            item.bmvb[1] = System.BitConverter.ToInt32(recordData, 4);
        }
        if (item.bmvb.Length > 2)
        {
            item.bmvb[2] = System.BitConverter.ToInt32(recordData, 8);
        }
        if (item.bmvb.Length > 3)
        {
            item.bmvb[3] = System.BitConverter.ToInt32(recordData, 12);
        }
        // isfx is bit 1 of byte 16; byte 17 is not read.
        bool isfx = (recordData[16] & 1) == 1;
        byte flags = recordData[18];
        bool sample = ((flags & 1) == 1);
        bool scenario = ((flags & 2) != 0);
        string sheetname = null;
        string scenarioName = null;
        string sampleName = null;
        CellArea cellarea = new CellArea();
        int offset = 19;
        // The scenario string comes before the sample string when both bits are set.
        if (scenario)
        {
            scenarioName = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        if (sample)
        {
            sampleName = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        // When isfx is false, a binary cell area at the current offset is turned into reference
        // text; 1048575 and 16383 are the last row and column indexes of the grid.
        if (!isfx)
        {
            cellarea = BinaryRecordCodec.ReadCellArea(recordData, offset);
            sheetname = cellarea.cbll(1048575, 16383, false);
        }
        else
        {
            sheetname = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }

        // All parts go to the item's bmvc together with the path table; absent parts are passed as
        // null.
        item.bmvc.LoadFromTable(pathTable, sampleName, scenarioName, sheetname);
    }

    /// <summary>
    /// The count at 0 sizes the outer array, except that with absd set only one slot is made. Each
    /// 211 record fills the next slot with a string array from ReadPageStrings until 210 arrives.
    /// </summary>
    private void ReadPageFields(PivotFieldSet fieldSet)
    {
        recordData = recordStream.agfz();

        int count = System.BitConverter.ToInt32(recordData, 0);

        if (!fieldSet.absd)
        {
            fieldSet.absf = new string[count][];
        }
        else
        {
            fieldSet.absf = new string[1][];
        }

        int i = 0;
        do
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 210:
                    recordStream.agfs(1);
                    return;
                case 211:
                    fieldSet.absf[i] = ReadPageStrings(i);
                    i++;
                    break;
                default:
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    break;
            }
        } while (true);
    }

    /// <summary>
    /// The count at 0 sizes the array. Each 213 record holds one string at offset 0, so offset is
    /// reset after every read.
    /// </summary>
    private string[] ReadPageStrings(int pageIndex)
    {
        recordData = recordStream.agfz();
        string[] strings = new string[System.BitConverter.ToInt32(recordData, 0)];
        int index = 0;
        int offset = 0;

        do
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 212:
                    recordStream.agfs(1);
                    return strings;
                case 213:
                    recordData = recordStream.agfz();
                    strings[index] = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
                    offset = 0;
                    index++;
                    break;
                default:
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    break;
            }
        } while (true);
    }

    /// <summary>
    /// Bit 1 of byte 0 says the source is text rather than a cell area. Bits 1 and 2 of byte 2 say
    /// whether the local-sheet and count strings exist. Strings start at offset 3 in the order
    /// count, local sheet, reference.
    /// </summary>
    private void ReadWorksheetSource()
    {
        string refers = null;
        string locCount = null;

        int i = 3;
        recordData = recordStream.agfz();
        bool isIndef = (recordData[0] & 1) != 0;
        bool isLocal = (recordData[2] & 1) != 0;
        bool isLocCnt = (recordData[2] & 2) != 0;

        string localSht = null;

        if (isLocCnt)
        {
            locCount = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref i);
        }
        if (isLocal)
        {
            localSht = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref i);
        }
        if (isIndef)
        {
            refers = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref i);
            // When the text starts with the StringTable string, its first character is removed.
            if (refers.StartsWith(StringTable.xjd(-301352423)) == true)
            {
                refers = refers.Substring(1);
            }
        }
        else
        {
            // Otherwise a cell area at the current offset is converted using the grid's last row
            // and column indexes.
            refers = (BinaryRecordCodec.ReadCellArea(recordData, i)).cbll(1048575, 16383, false);
        }

        ((PivotCacheSheetSource)cacheBuilder.SourceCache.cgid).
            LoadFromTable(pathTable, localSht, locCount, refers);
    }

    /// <summary>
    /// Layout: flags at 0, extra flags at 1, an int at 2, a 16-bit value at 6, then ints at 8, 12
    /// and 16, the last being the shared index count. The name follows from 20. An optional caption
    /// (bit 8), formula (extra bit 1), index list and label (extra bit 2) come next in that order.
    /// Nested records until 184 supply shared items, grouping, item refs, range grouping and paired
    /// items.
    /// </summary>
    private void ReadCacheField()
    {
        recordData = recordStream.agfz();
        CacheField field;

        int offset;
        int formulaLength;
        byte flags = recordData[0];
        byte extraFlags = recordData[1];
        bool hasCaption = ((flags & 8) != 0);

        field = new CacheField(pivotCache, null, true);
        // Flag4 takes the inverse of bit 4: it is true when the bit is clear.
        field.SetFlag4((flags & 4) == 0);
        // Compact storage starts false. ReadSharedItems turns it on for each item record it reads,
        // so a field with no items stays false.
        field.SetCompactStorage(false);
        field.SetFlag1((flags & 1) != 0);
        field.SetFlag2((flags & 2) != 0);
        field.SetFlag8((flags & 16) != 0);

        // The list does not exist yet if list-start record 181 was missing.
        if (pivotCache.cgij == null)
        {
            pivotCache.cgij = new List<CacheField>();
        }
        pivotCache.cgij.Add(field);
        offset = 2;
        field.PivotFieldIndex = System.BitConverter.ToInt32(recordData, offset);
        offset += 4;
        field.ExtraFlags = System.BitConverter.ToInt16(recordData, offset);
        offset += 2;
        field.ItemCount = System.BitConverter.ToInt32(recordData, offset);
        offset += 4;
        field.ahng = System.BitConverter.ToInt32(recordData, offset);
        offset += 4;
        int indexCount = System.BitConverter.ToInt32(recordData, offset);
        offset += 4;
        // The name starts at 20; the caption follows only when bit 8 of byte 0 is set.
        field.Name = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        if (hasCaption)
        {
            field.ahnd = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        // The formula is a four-byte length followed by that many token bytes. offset always moves
        // by 4 plus the length, so a zero length passes over just the four length bytes.
        if ((extraFlags & 1) != 0)
        {
            formulaLength = System.BitConverter.ToInt32(recordData, offset);
            if (formulaLength > 0)
            {
                field.FormulaTokens = new byte[formulaLength];
                System.Array.Copy(recordData, offset + 4, field.FormulaTokens, 0, formulaLength);
                // FieldRefs is created here so that later 255 records add to it; without a formula
                // those records create it on demand.
                field.FieldRefs = new List<CacheFieldItems>();
            }
            offset += 4 + formulaLength;
        }
        // Before the index values, offset moves past a four-byte value. Example: indexCount 2 with
        // the text ending at 30 reads indexes at 34 and 38.
        if (indexCount != 0)
        {
            field.SharedIndexes = new int[indexCount];
            System.BitConverter.ToInt32(recordData, offset);
            offset += 4;
            for (int index = 0; index < indexCount; index++)
            {
                int value = System.BitConverter.ToInt32(recordData, offset);
                field.SharedIndexes[index] = value;
                offset += 4;
            }
        }
        if ((extraFlags & 2) != 0)
        {
            field.Label = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }
        // Each field gets a fresh shared-item collection, even when no item records follow.
        field.SharedItems = new ValueCollection2();
        do
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 184:
                    recordStream.agfs(1);
                    return;
                case 189:
                    ReadSharedItems(field);

                    continue;
                case 219:
                    ReadGrouping(field);
                    continue;
                // Item-ref records are added to FieldRefs in arrival order.
                case 255:
                    if (field.FieldRefs == null)
                    {
                        field.FieldRefs = new List<CacheFieldItems>();
                    }
                    CacheFieldItems dr = new CacheFieldItems();
                    field.FieldRefs.Add(dr);
                    ReadFieldItems(dr);
                    continue;
                case 1141:
                    ReadRangeGrouped(field);
                    continue;
                case 2108:
                    ReadPairedItem(field);
                    continue;
                default:
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    continue;
            }
        } while (true);
    }

    /// <summary>
    /// The id is the int at 4 and the string starts at 8. Pairs are kept in arrival order, and the
    /// list is made on first use.
    /// </summary>
    private void ReadPairedItem(CacheField field)
    {
        recordData = recordStream.agfz();
        int id = System.BitConverter.ToInt32(recordData, 4);
        string value = BinaryRecordCodec.ReadStringAt(recordData, 8);
        IdNamePair pair = new IdNamePair(id, value);
        if (field.PairedItems == null)
        {
            field.PairedItems = new List<IdNamePair>();
        }
        field.PairedItems.Add(pair);
    }

    private void ReadRangeGrouped(CacheField field)
    {
        recordData = recordStream.agfz();
        // Only bit 1 of byte 4 is used.
        field.RangeGrouped = (recordData[4] & 1) != 0;
    }

    /// <summary>
    /// xrn keeps the low 16 bits of the unsigned int at 0 and byte 4 goes to xro. Bit 1 of byte 5
    /// sets bit 0x2 in xrm without clearing its other bits. Each 259 record then adds a triplet
    /// until 256 arrives.
    /// </summary>
    private void ReadFieldItems(CacheFieldItems items)
    {
        recordData = recordStream.agfz();
        items.xrn = (ushort)(System.BitConverter.ToUInt32(recordData, 0)
            & 0xffff);
        items.xro = recordData[4];
        if ((recordData[5] & 1) != 0)
        {
            items.xrm |= 0x2;
        }

        do
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 256:
                    recordStream.agfs(1);
                    return;
                case 259:
                    UShortTriplet triplet = new UShortTriplet();
                    items.xrr().brwf(triplet);
                    recordData = recordStream.agfz();
                    // The sheet index is byte 0. Row and column are four-byte values at 1 and 5,
                    // cut to 16 bits, so 70000 (0x11170) becomes 0x1170, which is 4464.
                    triplet.SheetIndex = recordData[0];
                    triplet.RowIndex = (ushort)System.BitConverter.ToUInt32(recordData, 1);
                    triplet.ColumnIndex = (ushort)System.BitConverter.ToUInt32(recordData, 5);
                    continue;
                default:
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    continue;
            }
        } while (true);
    }

    /// <summary>
    /// Attaches a new grouping state to the field, replacing any earlier one, with ints from
    /// offsets 0 and 4. Range settings (223), an item map (225) and group items (221) may follow
    /// before 220.
    /// </summary>
    private void ReadGrouping(CacheField field)
    {
        recordData = recordStream.agfz();
        PivotGroupingState grouping = new PivotGroupingState(field);
        field.Grouping = grouping;
        grouping.ItemIndex = System.BitConverter.ToInt32(recordData, 0);
        grouping.bzig = System.BitConverter.ToInt32(recordData, 4);

        do
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 220:
                    recordStream.agfs(1);
                    return;
                case 223:
                    ReadRangeSettings(grouping);
                    continue;
                case 225:
                    ReadItemMap(grouping);
                    continue;
                case 221:
                    ReadGroupItems(grouping);
                    continue;
                default:
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    continue;
            }
        } while (true);
    }

    /// <summary>
    /// The group-by code is byte 0 and the row and column bits are in byte 1. Start, end and
    /// interval are doubles at 2, 10 and 18, so the body needs at least 26 bytes.
    /// </summary>
    private void ReadRangeSettings(PivotGroupingState grouping)
    {
        PivotGroupSettings settings = new PivotGroupSettings();
        grouping.RangeSettings = settings;
        recordData = recordStream.agfz();
        settings.GroupByType = FormatCodeConverter.PivotGroupByFromCode(recordData[0]);
        settings.IncludeRows = ((recordData[1] & 1) != 0);
        settings.IncludeColumns = ((recordData[1] & 2) != 0);
        settings.Start = System.BitConverter.ToDouble(recordData, 2);
        settings.End = System.BitConverter.ToDouble(recordData, 10);
        settings.Interval = System.BitConverter.ToDouble(recordData, 18);
    }

    /// <summary>
    /// The opening record's body is consumed but not used. Each 26 record adds the int at its
    /// offset 0 to a new IndexList until 226 arrives.
    /// </summary>
    private void ReadItemMap(PivotGroupingState grouping)
    {
        recordData = recordStream.agfz();
        grouping.ItemMap = new IndexList();
        do
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 26:
                    recordData = recordStream.agfz();
                    grouping.ItemMap.lxu(System.BitConverter.ToInt32(recordData, 0));
                    continue;
                case 226:
                    recordStream.agfs(1);
                    return;
                default:
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    continue;
            }
        } while (true);
    }

    /// <summary>
    /// Items arrive either one per record (20 to 25: empty, number, boolean, byte, string, date) or
    /// in batch records (191), in the order they appear.
    /// </summary>
    private void ReadGroupItems(PivotGroupingState grouping)
    {
        recordData = recordStream.agfz();
        grouping.Items = new ValueCollection2();
        do
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 20:
                    recordData = recordStream.agfz();
                    grouping.Items.AddEmpty();
                    continue;
                case 21:
                    recordData = recordStream.agfz();
                    grouping.Items.AddDouble(System.BitConverter.ToDouble(recordData, 0));
                    continue;
                case 22:
                    recordData = recordStream.agfz();
                    grouping.Items.AddBoolean(recordData[0] != 0);
                    continue;
                case 23:
                    recordData = recordStream.agfz();
                    grouping.Items.AddByte(recordData[0]);
                    continue;
                case 24:
                    recordData = recordStream.agfz();
                    int i = 0;
                    grouping.Items.AddString(BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref i));
                    continue;
                case 25:
                    recordData = recordStream.agfz();
                    grouping.Items.AddReal(PivotValueConverter.ReadBinaryDate(recordData, 0, date1904));
                    continue;
                case 191:
                    recordData = recordStream.agfz();
                    // A batch has a 16-bit kind at 0, a count at 2 and values from 6. Kinds 1, 2,
                    // 4 and 32 give numbers, strings, booleans and dates, and any other kind adds
                    // nothing. Example: kind 1 with count 2 reads doubles at 6 and 14.
                    int itemKind = System.BitConverter.ToInt16(recordData, 0);
                    int itemCount = System.BitConverter.ToInt32(recordData, 2);
                    i = 6;
                    switch (itemKind)
                    {
                        case 1:
                            for (int index = 0; index < itemCount; index++)
                            {
                                grouping.Items.AddDouble(System.BitConverter.ToDouble(recordData, i));
                                i += 8;
                            }
                            continue;
                        case 2:
                            for (int index = 0; index < itemCount; index++)
                            {
                                grouping.Items.AddString(BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref i));
                            }
                            continue;
                        case 4:
                            for (int index = 0; index < itemCount; index++)
                            {
                                grouping.Items.AddBoolean(recordData[i] != 0);
                                i++;
                            }
                            continue;
                        case 32:
                            for (int index = 0; index < itemCount; index++)
                            {
                                grouping.Items.AddReal(PivotValueConverter.ReadBinaryDate(recordData, i, date1904));
                                i += 8;
                            }
                            continue;
                        default:
                            continue;
                    }
                case 222:
                    {
                        recordStream.agfs(1);
                        return;
                    }
                default:
                    {
                        recordSize = recordStream.agft();
                        recordStream.agfs(recordSize);
                    }
                    continue;
            }
        } while (true);
    }

    /// <summary>
    /// The 16-bit flags at 0 set field options directly. Single-item records (20 to 25) and their
    /// extended forms (27 to 32) are then read until 190, and each item also sets the option for
    /// its value type.
    /// </summary>
    private void ReadSharedItems(CacheField field)
    {
        recordData = recordStream.agfz();
        int start = 0;
        FormulaValue3 itemInfo;
        short itemFlags = System.BitConverter.ToInt16(recordData, 0);
        short itemKind;
        double itemNumber;
        int itemCount;
        bool isComment = ((itemFlags & 2) != 0);
        field.SetOptionEight((itemFlags & 4) != 0);
        field.SetOptionSixtyFour((itemFlags & 8) != 0);
        field.SetOptionOne((itemFlags & 0x10) != 0);
        bool hasDate = ((itemFlags & 0x20) != 0);
        field.SetOptionTwo((itemFlags & 0x80) != 0);
        // OptionFour takes bit 0x40 only when bit 0x80 is clear; otherwise it keeps its earlier
        // value.
        if ((itemFlags & 0x80) == 0)
        {
            field.SetOptionFour((itemFlags & 0x40) != 0);
        }
        bool hasUnknow = ((itemFlags & 0x100) != 0);
        field.SetFlag128((itemFlags & 0x200) != 0);
        // OptionFour is forced on when all of these hold: OptionEight is set, neither OptionTwo
        // nor OptionFour is set, bits 2 and 0x20 are set in the header, and no group option is
        // set.
        if ((field.IsOptionEight() == true && field.HasOptionTwoOrFour() == false) &&
            isComment && hasDate && field.HasAnyGroupOption() == false)
        {
            field.SetOptionFour(true);
        }

        start = 6;
        // With bit 0x100 set, two doubles at 6 and 14 go to ahno with true and false. They are
        // read only when the body holds all 16 bytes, at least 22 in total.
        if (hasUnknow)
        {
            if (start + 16 <= recordData.Length)
            {
                double raw = System.BitConverter.ToDouble(recordData, start);
                double tou = System.BitConverter.ToDouble(recordData, start + 8);
                field.ahno(true, raw);
                field.ahno(false, tou);
            }
        }
        itemInfo = null;
        // start is reused as the read offset for string items below.
        start = 0;
        while (true)
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 190:
                    {
                        recordStream.agfs(1);
                        return;
                    }
                // Types 27 to 32 are the 20 to 25 forms with extra data after the value.
                // ReadItemExtra gets the offset where the value ends: 0 for empty, 8 for numbers
                // and dates, 1 for booleans and bytes, and the string's end for strings.
                case 20:
                case 27:
                    {
                        recordData = recordStream.agfz();
                        itemInfo = field.SharedItems.AddEmpty();
                        if (recordType == 27)
                        {
                            ReadItemExtra(itemInfo, recordData, 0);
                        }
                        field.SetCompactStorage(true);
                    }
                    continue;
                case 21:
                case 28:
                    {
                        recordData = recordStream.agfz();
                        itemNumber = System.BitConverter.ToDouble(recordData, 0);
                        itemInfo = field.SharedItems.AddDouble(itemNumber);
                        if (recordType == 28)
                        {
                            ReadItemExtra(itemInfo, recordData, 8);
                        }
                        // OptionTwo marks whole numbers. The bound is 2^63, so the cast to long
                        // stays in range: 3.0 casts to 3 and matches, while 2.5 casts to 2 and
                        // does not.
                        if (System.Math.Abs(itemNumber) < 9.223372036854776e+18
                            && itemNumber == (long)itemNumber)
                        {
                            field.SetOptionTwo(true);
                        }
                        // Any number sets OptionFour, whole or not.
                        field.SetOptionFour(true);
                        field.SetCompactStorage(true);
                    }
                    continue;
                case 22:
                case 29:
                    {
                        recordData = recordStream.agfz();
                        itemInfo = field.SharedItems.AddBoolean(recordData[0] != 0);
                        if (recordType == 29)
                        {
                            ReadItemExtra(itemInfo, recordData, 1);
                        }
                        field.SetCompactStorage(true);
                        field.SetOptionSixteen(true);
                    }
                    continue;
                case 23:
                case 30:
                    {
                        recordData = recordStream.agfz();
                        itemInfo = field.SharedItems.AddByte(recordData[0]);
                        if (recordType == 30)
                        {
                            ReadItemExtra(itemInfo, recordData, 1);
                        }
                        field.SetCompactStorage(true);
                        field.SetOptionThirtyTwo(true);
                    }
                    continue;
                case 24:
                case 31:
                    {
                        recordData = recordStream.agfz();
                        start = 0;
                        itemInfo = field.SharedItems.AddString(BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref start));
                        if (recordType == 31)
                        {
                            ReadItemExtra(itemInfo, recordData, start);
                        }
                        field.SetCompactStorage(true);
                        field.SetOptionSixtyFour(true);
                    }
                    continue;
                case 25:
                case 32:
                    {
                        recordData = recordStream.agfz();
                        itemInfo = field.SharedItems.AddReal(
                            PivotValueConverter.ReadBinaryDate(recordData, 0, date1904));
                        if (recordType == 32)
                        {
                            ReadItemExtra(itemInfo, recordData, 8);
                        }
                        field.SetCompactStorage(true);
                        field.SetOptionEight(true);
                    }
                    continue;
                // Batch record: kind at 0, count at 2, values from 6. Unlike group items, this
                // also accepts kinds 0x10 (byte) and 0x100 (empty, which uses no bytes and sets
                // OptionOne). Batch items get no extra data.
                case 191:
                    {
                        recordData = recordStream.agfz();
                        itemKind = System.BitConverter.ToInt16(recordData, 0);
                        itemCount = System.BitConverter.ToInt32(recordData, 2);
                        start = 6;
                        for (int index = 0; index < itemCount; index++)
                        {
                            switch (itemKind)
                            {
                                case 1:
                                    itemNumber = System.BitConverter.ToDouble(recordData, start);
                                    field.SharedItems.AddDouble(itemNumber);
                                    start += 8;
                                    if (System.Math.Abs(itemNumber) < 9.223372036854776e+18
                                        && itemNumber == (long)itemNumber)
                                    {
                                        field.SetOptionTwo(true);
                                    }
                                    field.SetOptionFour(true);
                                    break;
                                case 2:
                                    field.SharedItems.AddString(BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref start));
                                    field.SetOptionSixtyFour(true);
                                    break;
                                case 4:
                                    field.SharedItems.AddBoolean(recordData[start] != 0);
                                    field.SetOptionSixteen(true);
                                    start++;
                                    break;
                                case 0x10:
                                    field.SharedItems.AddByte(recordData[start]);
                                    field.SetOptionThirtyTwo(true);
                                    start++;
                                    break;
                                case 0x20:
                                    field.SharedItems.AddReal(PivotValueConverter.ReadBinaryDate(recordData, start, date1904));
                                    field.SetOptionEight(true);
                                    start += 8;
                                    break;
                                case 0x100:
                                    field.SharedItems.AddEmpty();
                                    field.SetOptionOne(true);
                                    break;
                                default: break;
                            }
                        }
                        // Compact storage is set even when the count is 0.
                        field.SetCompactStorage(true);
                    }
                    continue;
                default:
                    {
                        recordSize = recordStream.agft();
                        recordStream.agfs(recordSize);
                        continue;
                    }
            }
        }
    }

    /// <summary>
    /// Layout from start: 16-bit flags, a string only when bit 4 is set, then a count and that many
    /// ints. Flags and ints are read from the recordData field and the string from data; every
    /// caller passes recordData. Example: start 8 with no string gives flags at 8, a count at 10
    /// and ints from 14.
    /// </summary>
    private void ReadItemExtra(FormulaValue3 item, byte[] data, int start)
    {
        int offset = start;
        int flags = System.BitConverter.ToInt16(recordData, offset);
        item.bhip = ((flags & 2) != 0);
        item.IsShared = ((flags & 1) != 0);

        offset += 2;
        if ((flags & 4) != 0)
        {
            item.bhir = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
        }

        int count = System.BitConverter.ToInt32(recordData, offset);
        offset += 4;
        item.bhis = new int[count];

        for (int index = 0; index < count; index++)
        {
            item.bhis[index] = System.BitConverter.ToInt32(recordData, offset);
            offset += 4;
        }
    }


    /// <summary>
    /// Adds a page ref to cgim, creating the collection on first use, and copies formula bytes from
    /// offset 8 using the length at 4. The pivot area and filter records that follow are read
    /// before the formula is converted. A failed conversion leaves cafd unset.
    /// </summary>
    private void ReadPageRef()
    {
        recordData = recordStream.agfz();
        PageRef page = new PageRef(pivotCache);
        if (pivotCache.cgim == null)
        {
            pivotCache.cgim = new PageCollection();
        }
        pivotCache.cgim.AddPage(page);

        int offset = 4;

        int length = System.BitConverter.ToInt32(recordData, offset);
        if (length > 0)
        {
            page.cafe = new byte[length];
            System.Array.Copy(recordData, offset + 4, page.cafe, 0, length);
        }

        PivotArea pivotArea = new PivotArea(null);
        page.cafh = pivotArea;
        ReadPivotArea(page.cafh);
        ReadPageFilters(page);

        if (length > 0)
        {
            if (formulaReader == null)
            {
                formulaReader = new FormatOptions(workbook, default(CellFlags2), false,
                    FileFormatType.Xlsb, false);
                // SetTotalsOffMode is applied once, when the shared converter is made.
                formulaReader.SetTotalsOffMode();
            }
            formulaReader.adro = page;
            try
            {
                page.cafd = formulaReader.pfo(page.cafe, 0, length);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Either 246 or 254 ends the list. Each 255 record adds a CacheFieldItems read by
    /// ReadFieldItems, the same reader that cache fields use.
    /// </summary>
    private void ReadPageFilters(PageRef page)
    {
        if (page.caff == null)
        {
            page.caff = new PivotAreaFilterList();
        }
        do
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 246:
                    recordStream.agfs(1);
                    return;
                case 254:
                    recordStream.agfs(1);
                    return;
                case 255:
                    CacheFieldItems items = new CacheFieldItems();
                    page.caff.vjx(items);
                    ReadFieldItems(items);
                    continue;
                default:
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    continue;
            }
        } while (true);
    }

    /// <summary>
    /// Reads the area header (247), filters (251) and their index values (382) until 248 arrives.
    /// </summary>
    private void ReadPivotArea(PivotArea area)
    {
        PivotAreaFilter filter = null;

        do
        {
            recordType = recordStream.agfr();
            switch (recordType)
            {
                case 248:
                    recordStream.agfs(1);
                    return;
                case 247:
                    recordData = recordStream.agfz();
                    area.cggp = recordData[0];
                    // The int at 4 supplies flag bits 256 to 32768, which lie in byte 5, while
                    // RuleType is byte 4 alone. Byte 6 splits into two nibbles: 0x31 gives
                    // AxisType 1 and cggo 3.
                    int i = System.BitConverter.ToInt32(recordData, 4);

                    area.RuleType = (PivotAreaType)recordData[4];
                    area.OnlyData = (i & 256) != 0;
                    area.OnlyLabel = (i & 512) != 0;
                    area.IsRowGrandIncluded = (i & 1024) != 0;
                    area.IsColumnGrandIncluded = (i & 2048) != 0;
                    area.cggx((i & 4096) != 0);
                    area.IsOutline = (i & 8192) != 0;
                    area.cggz((i & 16384) != 0);
                    area.cggy((i & 32768) != 0);

                    area.AxisType = (PivotFieldType)(recordData[6] & 0xf);
                    area.cggo = (byte)(((recordData[6] & 0xf0) >> 4) & 0xf);
                    continue;

                case 251:
                    recordData = recordStream.agfz();
                    // Each filter becomes current, so the 382 records after it add to its index
                    // list.
                    filter = new PivotAreaFilter();
                    area.cggs.cghw(filter);
                    filter.cgho((ushort)(System.BitConverter.ToInt32(recordData, 0) & 0xffff));
                    // cgho takes the low 16 bits of the int at 0, cghm takes the short at 8, and
                    // Selected is bit 1 of byte 10.
                    filter.cghm = (ushort)(System.BitConverter.ToInt16(recordData, 8) & 0xffff);
                    filter.Selected = ((recordData[10] & 1) != 0);
                    continue;

                case 382:
                    if (filter == null)
                    {
                        continue;
                    }
                    recordData = recordStream.agfz();
                    if (filter.cghl == null)
                    {
                        filter.cghl = new IndexList();
                    }
                    // The index list is made on first use and grows by the int at offset 0 of each
                    // record.
                    filter.cghl.lxu(System.BitConverter.ToInt32(recordData, 0));
                    continue;

                case 249:
                case 250:
                default:
                    recordSize = recordStream.agft();
                    recordStream.agfs(recordSize);
                    continue;
            }
        } while (true);
    }
}
