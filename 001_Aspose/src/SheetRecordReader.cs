/*
 * Reads the workbook-level part of a binary record stream into a Workbook. ReadRecords loops over
 * record type codes, hands each known code to a reader method, and skips unknown ones by their
 * length until the end record. Each reader pulls its record body into the shared data buffer and
 * decodes fields at fixed or advancing offsets, filling settings, protection, defined names, pivot
 * caches, data model objects, external links and sheets. Sheets, book views and external
 * references each own a nested record group and read until its closing code. State also carries
 * across records: the last data model connection receives later resource entries.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.DataModels;
using Aspose.Cells.Pivot;

internal sealed class SheetRecordReader
{
    private Workbook workbook;
    private WorksheetCollection worksheets;
    /// <summary>
    /// recordType, recordLength and data are scratch values overwritten by each record read; no
    /// method relies on a value left from an earlier record.
    /// </summary>
    private int recordType;
    private int recordLength;
    private byte[] data;
    private ConnectionSource source;
    private RecordStream stream;
    /// <summary>
    /// Maps each external link's relationship id to its ExternalLink and is filled while external
    /// references are read. Hashtable.Add throws if an id repeats.
    /// </summary>
    internal Hashtable externalReferences;
    /// <summary>
    /// The most recent data model connection, null until one is read. Resource entry records attach
    /// to it, so they must follow their connection record.
    /// </summary>
    private DataModelConnection connection;

    internal SheetRecordReader(ConnectionSource connectionSource)
    {
        // The workbook and its worksheet collection are cached here; every reader writes into
        // them.
        source = connectionSource;
        workbook = connectionSource.Workbook;
        worksheets = workbook.Worksheets;
        externalReferences = new Hashtable();
    }

    internal void ReadRecords(RecordStream recordStream)
    {
        // Kept in a field so each reader method can pull its own record data.
        stream = recordStream;

        // Counts zero-length unknown records over the whole call. It is never reset, so the limit
        // applies to the total, not to a run.
        int emptyRecords = 0;

        while (true)
        {
            recordType = stream.ReadRecordType();

            switch (recordType)
            {
                // End marker: one more byte is consumed and reading stops.
                case 132:
                    stream.Skip(1);
                    return;
                case 676:
                    {
                        ReadWriteProtectionHash();
                        continue;
                    }
                case 548:
                    {
                        ReadWriteProtectionSettings();
                        continue;
                    }
                case 153:
                    {
                        ReadWorkbookOptions();
                        continue;
                    }
                case 157:
                    {
                        ReadCalculationSettings();
                        continue;
                    }
                case 135:
                    {
                        ReadBookViews();
                        continue;
                    }

                case 143:
                    {
                        ReadSheets();
                        continue;
                    }
                case 397:
                    {
                        ReadObjectProperties();
                        continue;
                    }
                case 353:
                    {
                        ReadExternalReferences();
                        continue;
                    }
                case 39:
                    {
                        ReadDefinedName();
                        continue;
                    }
                case 2071:
                    {
                        ReadAbsolutePath();
                        continue;
                    }
                case 549:
                    {
                        ReadOleSize();
                        continue;
                    }
                case 677:
                    {
                        ReadWorkbookProtectionHashes();
                        continue;
                    }
                case 534:
                    {
                        ReadWorkbookProtection();
                        continue;
                    }
                case 386:
                    {
                        ReadPivotCacheWithId();
                        continue;
                    }
                case 1133:
                    {
                        ReadPivotCacheRecords();
                        continue;
                    }
                case 2085:
                    {
                        ReadPivotCacheDefinition();
                        continue;
                    }
                case 5097:
                    {
                        ReadCalcEngineName();
                        continue;
                    }
                case 2125:
                    {
                        ReadDataModelTable();
                        continue;
                    }
                case 2128:
                    {
                        ReadDataModelRelationship();
                        continue;
                    }
                case 2139:
                    {
                        ReadDataModelConnection();
                        continue;
                    }
                case 2141:
                    {
                        ReadResourceEntry();
                        continue;
                    }
                case 1117:
                    {
                        ReadSettingsExtension();
                        continue;
                    }
                case 2091:
                    {
                        // Only bit 0 of the first byte is read.
                        data = stream.ReadRecordData();
                        workbook.Settings.recoveryFlag = (data[0] & 0x01) != 0;
                        continue;
                    }
                default:
                    {
                        // Unknown record: its length is read and its body skipped.
                        recordLength = stream.ReadRecordLength();

                        if (recordLength != 0)
                        {
                            stream.Skip(recordLength);

                            // Non-strict streams carry on after any skipped record. Strict streams
                            // carry on only for type codes up to 10000 and stop at a larger
                            // unknown code.
                            if (!stream.IsStrict())
                            {
                                continue;
                            }

                            if (recordType <= 10000)
                            {
                                continue;
                            }

                            return;
                        }

                        // Reading stops at the 1001st zero-length unknown record, which bounds a
                        // stream that keeps yielding empty records.
                        emptyRecords++;

                        if (emptyRecords > 1000)
                        {
                            return;
                        }

                        // This leaves only the switch; the loop goes on to read the next record.
                        break;
                    }
            }
        }
    }

    private void ReadSettingsExtension()
    {
        data = stream.ReadRecordData();
        WorkbookSettings settings = workbook.Settings;

        // Fields start after a 4-byte prefix: a flag byte at 4, then 32-bit values at 5 and 9. The
        // body therefore needs at least 13 bytes.
        int offset = 4;

        settings.compatibilityFlag = (data[offset] & 0x01) != 0;

        offset++;
        settings.compatibilityValue = BitConverter.ToInt32(data, offset);

        offset += 4;
        settings.compatibilityVersion = BitConverter.ToInt32(data, offset);
    }

    private void ReadDataModelTable()
    {
        data = stream.ReadRecordData();
        DataModelTable table = new DataModelTable();
        // The table joins the collection before its fields are filled, so it is present even if a
        // later read fails.
        workbook.DataModel.Tables.AddInternal(table);

        int offset = 4;

        // Three length-prefixed strings follow the 4-byte prefix. Each read moves offset past its
        // string.
        table.id = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
        table.name = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
        table.connectionName = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
    }

    private void ReadDataModelRelationship()
    {
        data = stream.ReadRecordData();

        int offset = 4;

        DataModelRelationship relationship = new DataModelRelationship();
        workbook.DataModel.Relationships.AddInternal(relationship);
        // Strings come in fixed order: foreign key table, primary key table, then the foreign and
        // primary key columns.
        relationship.foreignKeyTable = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
        relationship.primaryKeyTable = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
        relationship.foreignKeyColumn = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
        relationship.primaryKeyColumn = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
    }

    private void ReadDataModelConnection()
    {
        data = stream.ReadRecordData();
        int offset = 4;

        // Stored in the field so that following resource entry records attach to this connection.
        connection = new DataModelConnection();
        workbook.DataModel.GetConnections().Add(connection);

        connection.Name = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
        connection.Description = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
        connection.Command = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
    }

    private void ReadResourceEntry()
    {
        data = stream.ReadRecordData();

        int offset = 4;

        ResourceEntry entry = new ResourceEntry();

        // An entry read before any connection exists is decoded but attached to nothing.
        if (connection != null)
        {
            connection.Parameters.Add(entry);
        }

        // One byte packs both fields: bit 0 is the required flag and bits 1 to 5 the data type.
        // For example, 0x07 gives required with type 3.
        entry.IsRequired = (data[offset] & 0x01) != 0;
        entry.DataType = (ColumnDataType)((data[offset] >> 1) & 0x1F);

        // Skips the flag byte and one more byte before the name.
        offset += 2;
        entry.Name = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
        entry.Value = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
    }

    private void ReadCalcEngineName()
    {
        data = stream.ReadRecordData();
        // The name string starts after a 4-byte prefix.
        string name = BinaryRecordCodec.ReadStringAt(data, 4);
        workbook.InternalSettings.Formulas.SetEngineName(name);
    }

    private void ReadAbsolutePath()
    {
        data = stream.ReadRecordData();
        workbook.AbsolutePath = BinaryRecordCodec.ReadStringAt(data, 0);
    }

    private void ReadWriteProtectionHash()
    {
        data = stream.ReadRecordData();
        WriteProtection protection = workbook.Settings.WriteProtection;
        // Layout: spin count (4 bytes) and read-only flag (2 bytes), then the author string. Hash
        // and salt follow, each as a 4-byte length plus its bytes, and the algorithm name comes
        // last.
        int offset = 0;

        protection.GetPasswordData().SpinCount = BitConverter.ToInt32(data, offset);
        offset += 4;

        protection.RecommendReadOnly = BitConverter.ToInt16(data, offset) != 0;
        offset += 2;

        protection.author = BinaryRecordCodec.ReadStringAt(data, offset);
        // Moves past the author as a 4-byte field plus two bytes per character. A 3-character
        // author moves offset from 6 to 16; a null author advances only 4.
        offset += 4 + ((protection.author != null) ? (protection.author.Length * 2) : 0);

        int length = BitConverter.ToInt32(data, offset);
        offset += 4;

        // CopyBlock throws ArgumentOutOfRangeException when the stated length runs past the
        // buffer.
        byte[] bytes = CopyBlock(data, offset, length);
        offset += length;

        protection.GetPasswordData().HashValue = bytes;

        length = BitConverter.ToInt32(data, offset);
        offset += 4;

        bytes = CopyBlock(data, offset, length);
        offset += length;

        protection.GetPasswordData().SaltValue = bytes;

        protection.GetPasswordData().AlgorithmName = BinaryRecordCodec.ReadStringAt(data, offset);
    }

    private void ReadWorkbookProtectionHashes()
    {
        data = stream.ReadRecordData();

        int offset;

        HeaderFooter2 protection;

        bool lockStructure, lockWindows, lockRevision;

        DataBlock workbookPassword, revisionPassword;

        WorksheetCollection sheets = workbook.Worksheets;

        // The lock flags sit at byte 8, after the two spin counts, and are read first to decide
        // whether anything else is decoded.
        offset = 0x08;
        lockStructure = (data[offset] & 0x01) != 0;
        lockWindows = (data[offset] & 0x02) != 0;
        lockRevision = (data[offset] & 0x04) != 0;

        // When no lock bit is set, no protection object is fetched and the rest of the record is
        // ignored.
        if (lockStructure || lockWindows || lockRevision)
        {
            protection = sheets.GetWorkbookProtection();
            protection.IsStructureLocked = lockStructure;
            protection.IsWindowsLocked = lockWindows;
            protection.IsRevisionLocked = lockRevision;

            // Goes back to the start to read the spin counts stored before the flags.
            offset = 0;

            int workbookSpinCount = BitConverter.ToInt32(data, offset);
            offset += 4;

            int revisionSpinCount = BitConverter.ToInt32(data, offset);
            offset += 4;

            // Steps over the two flag bytes at 8 and 9, so password blocks begin at offset 10.
            offset += 2;

            // The workbook password block exists only for structure or window locks. When only
            // revision is locked, the revision block is read from offset 10.
            if (lockStructure || lockWindows)
            {
                workbookPassword = new DataBlock();
                offset = ReadDataBlock(workbookPassword, data, offset, workbookSpinCount);

                // A zero-length block leaves HashValue null, so no password data is assigned.
                if (workbookPassword.HashValue != null)
                {
                    protection.WorkbookPasswordData = workbookPassword;
                }
            }

            if (lockRevision)
            {
                revisionPassword = new DataBlock();
                offset = ReadDataBlock(revisionPassword, data, offset, revisionSpinCount);

                if (revisionPassword.HashValue != null)
                {
                    protection.RevisionPasswordData = revisionPassword;
                }
            }
        }
    }

    /// <summary>
    /// Decodes one password block at offset and returns the offset just past it, so blocks can be
    /// read one after another. A zero length means an empty block: the block is left untouched and
    /// 8 bytes after the length field are skipped, so offset 10 returns 22.
    /// </summary>
    internal static int ReadDataBlock(DataBlock block, byte[] buffer, int offset, int spinCount)
    {
        int length = BitConverter.ToInt32(buffer, offset);
        offset += 4;

        if (length == 0)
        {
            return offset + 8;
        }

        byte[] hash = CopyBlock(buffer, offset, length);
        offset += length;

        length = BitConverter.ToInt32(buffer, offset);
        offset += 4;

        byte[] salt = CopyBlock(buffer, offset, length);
        offset += length;

        // The length-prefixed algorithm name moves offset to the end of the block.
        string algorithmName = BinaryRecordCodec.ReadLengthPrefixedString(buffer, ref offset);

        block.AlgorithmName = algorithmName;
        // The spin count comes from the caller, because the record stores it apart from the block.
        block.SpinCount = spinCount;
        block.HashValue = hash;
        block.SaltValue = salt;

        return offset;
    }

    /// <summary>
    /// Returns a new array of length bytes taken from offset; length 0 yields an empty array. The
    /// bounds test uses buffer.Length - offset rather than adding offset and length, so large
    /// values cannot overflow.
    /// </summary>
    private static byte[] CopyBlock(byte[] buffer, int offset, int length)
    {
        if (length < 0 || offset < 0 || offset > buffer.Length || length > buffer.Length - offset)
        {
            throw new ArgumentOutOfRangeException("length");
        }

        byte[] result = new byte[length];
        Array.Copy(buffer, offset, result, 0, length);
        return result;
    }

    private void ReadWorkbookProtection()
    {
        data = stream.ReadRecordData();

        WorksheetCollection sheets = workbook.Worksheets;

        // 16-bit password hashes sit at bytes 0 and 2, and the lock flags at byte 4.
        ushort workbookHash = BitConverter.ToUInt16(data, 0);

        ushort revisionHash = BitConverter.ToUInt16(data, 2);

        bool lockStructure = (data[4] & 0x01) != 0;
        bool lockWindows = (data[4] & 0x02) != 0;
        bool lockRevision = (data[4] & 0x04) != 0;

        if (lockStructure || lockWindows || lockRevision)
        {
            HeaderFooter2 protection = sheets.GetWorkbookProtection();
            protection.IsStructureLocked = lockStructure;
            protection.IsWindowsLocked = lockWindows;

            // A hash from a password block read earlier is kept. The 16-bit hash is stored only
            // when none exists, so the result depends on which record comes first.
            if (protection.WorkbookPasswordData == null || protection.WorkbookPasswordData.HashValue == null)
            {
                protection.SetWorkbookPasswordHash(workbookHash);
            }

            protection.IsRevisionLocked = lockRevision;

            // Any revision block without a hash value is replaced by a new block holding the
            // 16-bit revision hash.
            if (protection.RevisionPasswordData == null || protection.RevisionPasswordData.HashValue == null)
            {
                protection.RevisionPasswordData = new DataBlock();
                protection.RevisionPasswordData.SetLegacyPasswordHash(revisionHash);
            }
        }
    }

    private void ReadPivotCacheDefinition()
    {
        data = stream.ReadRecordData();

        PivotCache pivotCache;

        PivotCacheCollection pivotCaches;

        int cacheId;

        PivotCacheBuilder builder;

        // The range name is a short string after a 4-byte prefix.
        string name = BinaryRecordCodec.ReadShortString(data, 4);

        pivotCaches = workbook.Worksheets.PivotCaches;

        pivotCache = new PivotCacheData(pivotCaches);
        // The cache starts with its source marked invalid and a source name from the string table.
        // The builder registered with the load context carries the range name.
        pivotCache.isSourceValid = false;
        pivotCache.sourceName = StringTable.GetString(-301089544);

        // Takes the collection's next id and advances the counter. For example, a next id of 4
        // gives this cache 4 and leaves 5.
        cacheId = pivotCaches.nextCacheId;
        pivotCaches.nextCacheId = cacheId + 1;

        pivotCache.cacheId = cacheId;

        pivotCaches.AddInternal(pivotCache);

        builder = new PivotCacheBuilder(pivotCache);
        builder.RangeName = name;
        source.Context.PivotCacheBuilders.Add(builder);
    }

    private void ReadPivotCacheRecords()
    {
        data = stream.ReadRecordData();

        PivotCache pivotCache;

        PivotCacheCollection pivotCaches;

        int cacheId;

        PivotCacheBuilder builder;

        // Decoded the same way as ReadPivotCacheDefinition: short name at offset 4, a generated
        // id, an invalid source and a builder carrying the name.
        string name = BinaryRecordCodec.ReadShortString(data, 4);

        pivotCaches = workbook.Worksheets.PivotCaches;

        pivotCache = new PivotCacheData(pivotCaches);
        pivotCache.isSourceValid = false;
        pivotCache.sourceName = StringTable.GetString(-301089544);

        cacheId = pivotCaches.nextCacheId;
        pivotCaches.nextCacheId = cacheId + 1;

        pivotCache.cacheId = cacheId;

        pivotCaches.AddInternal(pivotCache);

        builder = new PivotCacheBuilder(pivotCache);
        builder.RangeName = name;
        source.Context.PivotCacheBuilders.Add(builder);
    }

    /// <summary>
    /// The id comes from the file. The collection's next id is raised past this value, so the next
    /// generated id cannot equal it.
    /// </summary>
    private void ReadPivotCacheWithId()
    {
        data = stream.ReadRecordData();

        PivotCacheCollection pivotCaches;

        // The id is the first 32-bit value; the name follows as a length-prefixed string.
        int cacheId = BitConverter.ToInt32(data, 0);

        PivotCache pivotCache;

        PivotCacheBuilder builder;

        string name;
        int offset = 4;

        name = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);

        pivotCaches = workbook.Worksheets.PivotCaches;

        pivotCache = new PivotCacheData(pivotCaches);

        // The cache joins the collection before its id is set.
        pivotCaches.AddInternal(pivotCache);

        builder = new PivotCacheBuilder(pivotCache);

        pivotCache.cacheId = cacheId;

        // With a next id of 3, file id 7 raises the next id to 8, while file id 1 leaves it at 3.
        if (cacheId >= pivotCaches.nextCacheId)
        {
            pivotCaches.nextCacheId = cacheId + 1;
        }

        builder.RangeName = name;
        source.Context.PivotCacheBuilders.Add(builder);
    }

    private void ReadOleSize()
    {
        data = stream.ReadRecordData();
        worksheets.OleSize = BinaryRecordCodec.ReadCellArea(data, 0);
    }

    private void ReadDefinedName()
    {
        data = stream.ReadRecordData();

        Name definedName = new Name(worksheets);
        // Flags are read as 32 bits and cut to the low 16, so 0x00010020 becomes 0x0020.
        definedName.SetFlags((ushort)BitConverter.ToInt32(data, 0));
        definedName.SetShortcutKey(data[4]);

        // The stored sheet index is shifted by one: a stored -1 becomes 0 and a stored 0 becomes
        // 1.
        definedName.SheetIndex = BitConverter.ToInt32(data, 5) + 1;

        int offset = 9;

        string text = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
        // Only names whose built-in type is 0 take the text. The display name falls back to the
        // text when none is set.
        if ((int)definedName.GetBuiltInType() == 0)
        {
            definedName.SetText(text);
        }
        if (definedName.GetDisplayName() == null)
        {
            definedName.SetDisplayName(text);
        }

        // The formula section starts with two 4-byte length fields. Each early return below leaves
        // the name without a formula and unregistered, because AddName is called only at the end.
        if (offset + 8 > data.Length)
        {
            return;
        }

        int formulaLength = BitConverter.ToInt32(data, offset);

        // Rejects a formula length that is negative or leaves no room for the 8 bytes of length
        // fields.
        if (formulaLength < 0 || formulaLength > data.Length - offset - 8)
        {
            return;
        }

        // The second length sits right after the formula bytes, at offset + 4 + formulaLength. The
        // check above keeps this read inside the buffer.
        int extraLength = BitConverter.ToInt32(data, offset + 4 + formulaLength);

        if (extraLength < 0 || extraLength > data.Length - offset - 8 - formulaLength)
        {
            return;
        }

        // The copy keeps both length fields with the bytes: formula length 5 and extra length 0
        // give 13 bytes.
        definedName.SetFormulaData(new byte[formulaLength + 8 + extraLength]);
        Array.Copy(data, offset, definedName.GetFormulaData(), 0, formulaLength + 8 + extraLength);

        // A block holding only the two zero lengths carries no formula, so it is dropped.
        if (definedName.GetFormulaData().Length == 8)
        {
            definedName.SetFormulaData(null);
        }

        // Moves past the copied block to the comment string.
        offset += formulaLength + 8 + extraLength;

        definedName.Comment = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);

        // Four more strings are present only for procedure names that are not built-in.
        if (definedName.IsProcedure() && !definedName.IsBuiltIn())
        {
            definedName.SetCustomMenu(BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset));
            definedName.SetDescription(BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset));
            definedName.SetHelpTopic(BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset));
            definedName.SetStatusText(BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset));
        }

        worksheets.definedNames.AddName(definedName, false);
    }

    private void ReadExternalReferences()
    {
        // Consumes one byte after the group's start code. Both the external link list and the
        // extern sheet list are then cleared so this group rebuilds them.
        stream.Skip(1);
        workbook.Worksheets.GetExternalLinks().Clear();
        worksheets.GetExternSheets().Clear();

        SheetList links = workbook.Worksheets.GetExternalLinks();
        // The most recent link; later records in the group attach to it.
        ExternalLink link = null;

        bool hasInternalLink = false;

        while (true)
        {
            recordType = stream.ReadRecordType();

            switch (recordType)
            {
                // Group end: CompleteExternalReferences runs before returning.
                case 354:
                    {
                        stream.Skip(1);
                        CompleteExternalReferences(links, hasInternalLink);
                        return;
                    }
                case 355:
                    {
                        data = stream.ReadRecordData();
                        string relationshipId = BinaryRecordCodec.ReadStringAt(data, 0);
                        link = new ExternalLink(AddInKind.External);
                        links.Add(link);
                        // Hashtable.Add throws if this relationship id is already present.
                        externalReferences.Add(relationshipId, link);
                        break;
                    }
                case 357:
                    {
                        stream.Skip(1);
                        hasInternalLink = true;
                        link = new ExternalLink(AddInKind.Internal);
                        links.Add(link);
                        // The internal link's position in the list is recorded so that extern
                        // sheet entries can point at it.
                        worksheets.SetInternalLinkIndex(links.Count - 1);
                        break;
                    }
                case 358:
                    {
                        stream.Skip(1);
                        link = new ExternalLink(AddInKind.Same);
                        links.Add(link);
                        break;
                    }
                case 667:
                    {
                        stream.Skip(1);
                        link = new ExternalLink(AddInKind.AddIn);
                        links.Add(link);
                        break;
                    }
                case 361:
                    {
                        data = stream.ReadRecordData();
                        string text = BinaryRecordCodec.ReadStringAt(data, 0);

                        CellFormulaRecord record = new CellFormulaRecord(link);
                        record.SetText(text);
                        // A text record that comes before any link is decoded but kept nowhere.
                        if (link != null)
                        {
                            link.GetLinks().Add(record);
                        }
                        break;
                    }
                case 362:
                    {
                        ReadExternalSheets();
                        break;
                    }
                // These codes and any unknown code are skipped by their length.
                case 356:
                case 359:
                case 360:
                default:
                    {
                        recordLength = stream.ReadRecordLength();

                        stream.Skip(recordLength);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Makes sure an internal link exists, then gives each local sheet a single-sheet extern entry
    /// pointing at it, unless one already exists. For example, three sheets with entries (internal,
    /// 1, 1) and (internal, 0, 2) mark only sheet 1, so entries for sheets 0 and 2 are appended; a
    /// range entry never counts.
    /// </summary>
    private void CompleteExternalReferences(SheetList links, bool hasInternalLink)
    {
        ArrayCellInfo info;

        int sheetIndex, index;

        bool[] referenced;

        MergeAreaCollection externSheets;

        ExternalLink link;

        if (!hasInternalLink)
        {
            link = new ExternalLink(AddInKind.Internal);

            links.Add(link);
            worksheets.SetInternalLinkIndex(links.Count - 1);
        }

        int internalIndex = worksheets.GetInternalLinkIndex();
        externSheets = worksheets.GetExternSheets();

        int count = externSheets.Count;

        // One flag per worksheet. First-sheet values outside the sheet range are ignored by the
        // bounds test below.
        referenced = new bool[worksheets.Count];

        for (index = 0; index < count; index++)
        {
            info = externSheets[index];

            // Every local sheet with an existing single-sheet entry is marked, so it gets no added
            // entry.
            if (info.ExternalBookIndex == internalIndex && info.FirstSheet == info.LastSheet && info.FirstSheet < worksheets.Count && info.FirstSheet >= 0)
            {
                referenced[info.FirstSheet] = true;
            }
        }

        for (sheetIndex = 0; sheetIndex < referenced.Length; sheetIndex++)
        {
            if (!referenced[sheetIndex])
            {
                // Book and sheet indexes are narrowed to ushort when stored.
                worksheets.GetExternSheets().Add((ushort)worksheets.GetInternalLinkIndex(), (ushort)sheetIndex, (ushort)sheetIndex);
            }
        }
    }

    private void ReadExternalSheets()
    {
        data = stream.ReadRecordData();

        // A 32-bit count is followed by 12-byte entries of book index, first sheet and last sheet.
        // For example, entry 2 is read from offsets 28, 32 and 36.
        int count = BitConverter.ToInt32(data, 0);

        for (int index = 0; index < count; index++)
        {
            int bookIndex = BitConverter.ToInt32(data, 4 + index * 12);
            int firstSheet = BitConverter.ToInt32(data, 8 + index * 12);
            int lastSheet = BitConverter.ToInt32(data, 12 + index * 12);

            // Each value is narrowed to 16 bits when stored.
            worksheets.GetExternSheets().Add((ushort)bookIndex, (ushort)firstSheet, (ushort)lastSheet);
        }
    }

    internal void ReadCalculationSettings()
    {
        data = stream.ReadRecordData();

        int offset = 0;

        // The flag bits live at byte 24, apart from the fields read in order from offset 0.
        int flags = BitConverter.ToInt16(data, 24);

        FormulaSettings settings = workbook.InternalSettings.Formulas;

        // Bit 0 set means full calculation on load, and the stored calculation id is not read.
        // When the bit is clear, the id at offset 0 is kept as text.
        if ((flags & 0x01) != 0)
        {
            settings.SetFullCalculationOnLoad(true);
        }
        else
        {
            settings.SetFullCalculationOnLoad(false);

            int calculationId = BitConverter.ToInt32(data, offset);
            settings.CalculationId = EnumStringConverter.FormatInteger(calculationId);
        }

        offset += 4;

        // The mode byte is at offset 4. Any value other than 0, 1 or 2 leaves the current mode
        // unchanged.
        switch (data[offset])
        {
            case 0:
                {
                    settings.CalculationMode = CalcModeType.Manual;
                    break;
                }
            case 1:
                {
                    settings.CalculationMode = CalcModeType.Automatic;

                    break;
                }
            case 2:
                {
                    settings.CalculationMode = CalcModeType.AutomaticExceptTable;

                    break;
                }
        }

        offset += 4;

        // The iteration count at offset 8 and the maximum change, a double at offset 12, are read
        // only when bit 0x04 is set.
        if ((flags & 0x04) != 0)
        {
            settings.EnableIterativeCalculation = true;
            settings.MaxIteration = BitConverter.ToInt32(data, offset);
            settings.MaxChange = BitConverter.ToDouble(data, offset + 4);
        }
        else
        {
            settings.EnableIterativeCalculation = false;
        }

        offset += 12;

        // R1C1 style and precision-as-displayed turn on when their bits are clear. These and the
        // later flags only ever switch a setting on, never off.
        if ((flags & 0x02) == 0)
        {
            settings.SetR1C1ReferenceStyle(true);
        }

        if ((flags & 0x08) == 0)
        {
            settings.PrecisionAsDisplayed = true;
        }

        if ((flags & 0x20) != 0)
        {
            settings.CalculateOnSave = true;
        }

        if ((flags & 0x40) != 0)
        {
            settings.SetMultiThreadedCalculation(true);
        }

        if ((flags & 0x100) != 0)
        {
            settings.ForceFullCalculation = true;
        }
    }

    internal void ReadWriteProtectionSettings()
    {
        data = stream.ReadRecordData();

        WriteProtection protection = workbook.Settings.WriteProtection;

        // Only the exact value 1 in byte 0 recommends read-only. The 16-bit hash is at byte 2 and
        // the author string at byte 4.
        protection.RecommendReadOnly = data[0] == 1;

        protection.SetPasswordHash(BitConverter.ToUInt16(data, 2));

        protection.author = BinaryRecordCodec.ReadStringAt(data, 4);
    }

    internal void ReadWorkbookOptions()
    {
        UpdateLinksType updateLinks;

        DocumentProperties2 properties = workbook.DocumentInfo.ExtendedProperties;

        data = stream.ReadRecordData();

        // Bit 0 can only turn the 1904 date system on; a clear bit leaves the current setting.
        if ((data[0] & 0x01) != 0)
        {
            workbook.Settings.Date1904 = true;
        }

        workbook.Settings.RemovePersonalInformation = (data[0] & 0x08) != 0;

        // Bits 0 and 1 of byte 1 choose the update mode. The value 3 matches no case and keeps
        // UserSet.
        updateLinks = UpdateLinksType.UserSet;

        int value = (data[1] & 0x03);

        switch (value)
        {
            case 0:
                {
                    updateLinks = UpdateLinksType.UserSet;
                    break;
                }
            case 1:
                {
                    updateLinks = UpdateLinksType.Never;
                    break;
                }
            case 2:
                {
                    updateLinks = UpdateLinksType.Always;
                    break;
                }
        }

        workbook.Settings.UpdateLinksType = updateLinks;

        workbook.Settings.HidePivotFieldList = ((data[1] & 0x04) != 0);

        properties.HasPublishedItems = (((data[1] & 0x08) >> 3) != 0);

        // Bits 5 and 6 of byte 1: 0x20 and 0x40 select a display type, while 0 or 0x60 leave the
        // current one.
        value = data[1] & 0x60;

        switch (value)
        {
            case 0x20:
                {
                    workbook.Settings.ShapeDisplayType = ShapeDisplayType.Placeholders;
                    break;
                }
            case 0x40:
                {
                    workbook.Settings.ShapeDisplayType = ShapeDisplayType.None;
                    break;
                }
        }

        int themeVersion = BitConverter.ToInt32(data, 4);

        // A zero theme version is treated as absent and not stored.
        if (themeVersion != 0)
        {
            properties.ThemeVersion = NumberFormatter.FormatInteger(themeVersion);
        }

        int offset = 8;

        string codeName = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);

        // An empty or null code name leaves the collection's code name unchanged.
        if (codeName != null && codeName.Length > 0)
        {
            workbook.Worksheets.SetCodeName(codeName);
        }
    }

    internal void ReadBookViews()
    {
        // Consumes one byte after the group start, then reads views until the closing code 136.
        stream.Skip(1);
        WorksheetViewSettings bookView = null;

        while (true)
        {
            recordType = stream.ReadRecordType();

            switch (recordType)
            {
                case 136:
                    {
                        stream.Skip(1);
                        return;
                    }
                case 158:
                    {
                        // The first view record fills the workbook's default view; each later one
                        // becomes a new view added to the list.
                        if (bookView == null)
                        {
                            bookView = workbook.Settings.GetDefaultBookView();
                        }
                        else
                        {
                            bookView = new WorksheetViewSettings();
                            workbook.Settings.bookViews.Add(bookView);
                        }

                        data = stream.ReadRecordData();

                        // Seven 32-bit fields come in order, followed by a flag byte at offset 28.
                        int offset = 0;

                        bookView.Spacing = BitConverter.ToInt32(data, offset);
                        offset += 4;

                        bookView.Padding = BitConverter.ToInt32(data, offset);
                        offset += 4;

                        bookView.RowHeight = BitConverter.ToInt32(data, offset);
                        offset += 4;

                        bookView.ColumnWidth = BitConverter.ToInt32(data, offset);
                        offset += 4;

                        bookView.ZoomScale = BitConverter.ToInt32(data, offset);
                        offset += 4;

                        bookView.Top = BitConverter.ToInt32(data, offset);
                        offset += 4;

                        bookView.Left = BitConverter.ToInt32(data, offset);

                        // A negative left position is clamped to 0.
                        if (bookView.Left < 0)
                        {
                            bookView.Left = 0;
                        }

                        offset += 4;

                        // Bit 0 clear means visible. Bits 2 to 5 set the hidden, headers, formulas
                        // and gridlines flags.
                        bookView.Visibility = ((data[offset] & 0x01) == 0 ? VisibilityType.Visible : VisibilityType.Hidden);

                        bookView.IsHidden = (data[offset] & 0x04) != 0;
                        bookView.ShowHeaders = (data[offset] & 0x08) != 0;
                        bookView.ShowFormulas = (data[offset] & 0x10) != 0;
                        bookView.ShowGridlines = (data[offset] & 0x20) != 0;

                        break;
                    }
                default:
                    {
                        recordLength = stream.ReadRecordLength();
                        if (recordLength != 0)
                        {
                            stream.Skip(recordLength);
                        }
                        break;
                    }
            }
        }
    }

    internal void ReadObjectProperties()
    {
        data = stream.ReadRecordData();

        int offset = 0;

        ObjectProperties properties = new ObjectProperties();
        worksheets.GetObjectProperties().Add(properties);

        // Positions are stored as edges, and width and height are the differences. For example,
        // left 100 and right 500 give width 400.
        properties.Left = BitConverter.ToInt32(data, offset);
        offset += 4;

        properties.Width = BitConverter.ToInt32(data, offset) - properties.Left;
        offset += 4;

        properties.Top = BitConverter.ToInt32(data, offset);
        offset += 4;

        properties.Height = BitConverter.ToInt32(data, offset) - properties.Top;
        offset += 4;

        properties.TabRatio = BitConverter.ToInt32(data, offset);
        offset += 4;

        properties.ActiveTab = BitConverter.ToInt32(data, offset);
        offset += 4;

        // The view's GUID is 16 raw bytes at offset 24.
        byte[] guidBytes = new byte[16];
        Array.Copy(data, offset, guidBytes, 0, 16);
        properties.ViewGuid = new Guid(guidBytes);
        offset += 16;
        properties.MergeInterval = BitConverter.ToInt16(data, offset);
        offset += 2;

        // A 32-bit flag word at offset 42. Single bits become switches, and two 2-bit fields pick
        // the comment and object display.
        int flags = BitConverter.ToInt32(data, offset);
        properties.SetMinimized((flags & 0x1) != 0);
        properties.SetShowHorizontalScroll((flags & 0x2) != 0);
        properties.SetShowVerticalScroll((flags & 0x4) != 0);
        properties.SetShowSheetTabs((flags & 0x8) != 0);
        properties.SetMaximized((flags & 0x10) != 0);
        properties.SetShowFormulaBar((flags & 0x20) != 0);
        properties.SetShowStatusBar((flags & 0x40) != 0);

        // Comment display uses bits 7 and 8. With both set (0x180) no case matches and the setting
        // is unchanged.
        int mode = flags & 0x180;

        switch (mode)
        {
            case 0:
                {
                    properties.SetCommentDisplay(ImageDisplayMode.None);
                    break;
                }
            case 0x80:
                {
                    properties.SetCommentDisplay(ImageDisplayMode.IndicatorOnly);
                    break;
                }
            case 0x100:
                {
                    properties.SetCommentDisplay(ImageDisplayMode.ShowAll);
                    break;
                }
        }

        // Object display uses bits 9 and 10; 0x600 likewise leaves the setting unchanged.
        mode = flags & 0x600;

        switch (mode)
        {
            case 0:
                {
                    properties.SetObjectDisplay(ShapeDisplayType.All);
                    break;
                }
            case 0x200:
                {
                    properties.SetObjectDisplay(ShapeDisplayType.Placeholders);
                    break;
                }
            case 0x400:
                {
                    properties.SetObjectDisplay(ShapeDisplayType.None);
                    break;
                }
        }

        properties.SetIncludePrintSettings((flags & 0x800) != 0);
        properties.SetIncludeHiddenRowsColumns((flags & 0x1000) != 0);
        properties.SetTimedUpdate((flags & 0x2000) != 0);
        properties.SetAllChanges((flags & 0x4000) != 0);
        properties.SetOnlySync((flags & 0x8000) != 0);
        properties.SetPersonalView((flags & 0x10000) != 0);

        offset += 4;

        // The view name follows the flag word, at offset 46.
        properties.ViewName = BinaryRecordCodec.ReadStringAt(data, offset);
    }

    internal void ReadSheets()
    {
        // Consumes one byte after the group start. The worksheet collection is then cleared, so
        // the sheets come only from this group.
        stream.Skip(1);

        WorkbookInvoker.RunScript(worksheets.GetWorkbook());

        workbook.Worksheets.Clear();

        Worksheet sheet;
        SheetContext3 context;

        int index = 0;
        int tabId;
        // Starts at 1, so the stored maximum is never below 1 even when every tab id is smaller.
        int maxTabId = 1;

        while (true)
        {
            recordType = stream.ReadRecordType();

            if (recordType == 144)
            {
                break;
            }

            // Inside the group only sheet records (156) may appear before the end code 144.
            // Anything else aborts with an invalid-data exception.
            if (recordType != 156)
            {
                throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301089589));
            }

            data = stream.ReadRecordData();

            // The state byte is at 0 and the tab id at 4, followed by the relationship id and
            // sheet name as length-prefixed strings.
            int offset = 4;

            tabId = BitConverter.ToInt32(data, offset);

            offset += 4;

            string relationshipId = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
            string sheetName = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);

            sheet = workbook.Worksheets.Add(sheetName);
            sheet.extension = new SheetExtension();
            sheet.TabId = tabId;

            if (tabId > maxTabId)
            {
                maxTabId = tabId;
            }

            // States 1 and 2 both hide the sheet, differing only in the second argument. Any other
            // value leaves the default visibility.
            if (data[0] == 1)
            {
                sheet.SetVisible(false, false);
            }
            else if (data[0] == 2)
            {
                sheet.SetVisible(false, true);
            }

            // Each context records the sheet's position in read order, its tab id as text and its
            // relationship id. It is registered both in the list and by index.
            context = new SheetContext3(source.Context, sheet);
            context.Worksheet = sheet;
            context.Index = index;
            context.SheetId = NumberFormatter.FormatInteger(tabId);
            context.RelationshipId = relationshipId;
            // An empty or null relationship id is flagged on the sheet extension.
            if (string.IsNullOrEmpty(relationshipId))
            {
                sheet.extension.HasNoRelationship = true;
            }

            source.Context.SheetContexts.Add(context);
            source.Context.SheetContextsByIndex.Add(index, context);
            index++;
        }

        worksheets.maxTabId = maxTabId;

        // Consumes one byte after the end code.
        stream.Skip(1);
    }
}
