/*
 * Loads a spreadsheet from an XML entry inside a zip archive, then supplies a few small helpers
 * for other parts of the program. SpreadsheetLoader shares one token reader across its methods.
 * Each method consumes exactly one element, so the caller's loop moves on to the next sibling. One
 * instance reads either the structure pass (styles, font faces, sheets, defined names,
 * validations) or the data pass (table contents, database ranges, pivot tables, pending
 * extensions), chosen by a constructor flag. Rich text is collected as FontEntry runs, and
 * adjacent runs with the same Font object are merged. The remaining classes set up a node reader,
 * a package part record, a shape renderer, a cipher-based data writer, a name-carrying binary
 * record and a 256-sized writer base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.ExternalConnections;
using Aspose.Cells.Tables;

/// <summary>
/// Walks the workbook XML with one shared XmlTokenReader and hands tables to SheetLoader (structure
/// pass) or DataSourceLoader (data pass).
/// </summary>
internal sealed class SpreadsheetLoader
{
    /// <summary>
    /// Target workbook, used for warnings during reading; sheets, names and connections are reached
    /// through context.Workbook.
    /// </summary>
    [FieldFlag]
    private Workbook workbook;
    [FieldFlag]
    private WorkbookContext2 context;
    /// <summary>
    /// Cursor shared by all instance readers; ReadRootElement and ReadSheets reassign it to the
    /// reader passed in, and ReadEntry closes it when it finishes.
    /// </summary>
    private XmlTokenReader reader;
    /// <summary>
    /// True for the data pass, false for the structure pass; most element handlers check it and
    /// skip whatever belongs to the other pass.
    /// </summary>
    private bool dataPass;
    /// <summary>
    /// Created lazily by ReadTable in the structure pass and reused for every table; cleared once a
    /// full read of the document ends.
    /// </summary>
    private SheetLoader sheetLoader;
    /// <summary>
    /// Created lazily by ReadTable in the data pass; ApplyExtensions relies on its extensionReader,
    /// so at least one table must have been loaded first.
    /// </summary>
    private DataSourceLoader dataSourceLoader;
    /// <summary>
    /// Position in context.SheetContexts for the next table in the data pass; tables are matched to
    /// sheet contexts purely by their order in the document.
    /// </summary>
    private int sheetIndex;
    /// <summary>
    /// secondPass is stored as dataPass and decides, for each element kind, whether it is read or
    /// skipped.
    /// </summary>
    internal SpreadsheetLoader(Workbook book, WorkbookContext2 workbookContext, bool secondPass)
    {
        workbook = book;
        context = workbookContext;
        dataPass = secondPass;
    }
    /// <summary>
    /// Preload pass over the document, used only by ReadEntry in the structure pass: only the
    /// styles element is read (through PreloadStyles), and every other element is skipped. This way
    /// styles exist before the full pass meets elements that use them. In the data pass even the
    /// styles element is skipped.
    /// </summary>
    internal void ReadWorkbook()
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        if (!DocumentHelpers.AdvanceToStart(reader))
        {
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName().ToLower() == StringTable.GetString(-301332479))
            {
                if (dataPass)
                {
                    reader.SkipElementContent();
                }
                else
                {
                    ChartDataBinder binder = new ChartDataBinder(context, false, context.StyleTable);
                    binder.PreloadStyles(reader);
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        sheetLoader = null;
    }
    /// <summary>
    /// Returns a stream positioned at the start of the entry. A buffered MemoryStream is simply
    /// seeked to 0. Otherwise the current stream is closed and the entry is opened again, so
    /// callers must always switch to the returned stream.
    /// </summary>
    private Stream RewindStream(ZipArchive archive, ArchiveEntry entry, Stream stream, bool buffered)
    {
        if (buffered)
        {
            stream.Seek(0L, SeekOrigin.Begin);
            return stream;
        }
        stream.Close();
        return archive.OpenEntryStream(entry);
    }
    /// <summary>
    /// Reads one archive entry, up to two times in the structure pass and once in the data pass. It
    /// returns true only when the entry is absent; every other path, including a read that ends in
    /// a warning, returns false. Entries under 15,000,000 bytes are copied into memory so later
    /// rewinds are cheap seeks. Larger entries are re-opened from the archive each time.
    /// </summary>
    internal bool ReadEntry(ZipArchive archive)
    {
        ArchiveEntry entry = archive.GetEntry(StringTable.GetString(-301339549));
        if (entry == null)
        {
            return true;
        }
        Stream source = archive.OpenEntryStream(entry);
        Stream stream = source;
        bool buffered = false;
        // Example: a 2,000,000-byte entry is buffered and rewound with Seek, while a
        // 20,000,000-byte entry is streamed and re-opened by RewindStream.
        if (entry.GetLength() < 15000000L)
        {
            buffered = true;
            stream = new MemoryStream();
            try
            {
                StreamUtilities.CopyStream(source, stream);
                source.Close();
            }
            catch (CellsException ex)
            {
                // A copy failure is only reported as a warning; the memory stream is still seeked
                // and used, holding whatever was copied.
                workbook.Settings.WarningCallback.Warning(WarningInfo.FromException(ex));
            }
            stream.Seek(0L, SeekOrigin.Begin);
        }
        // Encoding detection reads from the stream, so the stream is rewound before any reader is
        // opened on it.
        Encoding encoding = StreamHelper.DetectEncoding(stream);
        stream = this.RewindStream(archive, entry, stream, buffered);
        // Structure pass only: the preload through ReadWorkbook runs on its own reader. Any
        // exception it throws is discarded, and the full read below still runs.
        if (!dataPass)
        {
            try
            {
                reader = StreamHelper.OpenReader(stream, encoding);
                this.ReadWorkbook();
            }
            catch
            {
            }
        }
        // Rewind again because the preload, if it ran, has consumed the stream.
        stream = this.RewindStream(archive, entry, stream, buffered);
        reader = StreamHelper.OpenReader(stream, encoding);
        try
        {
            if (reader.IsEmptyElement())
            {
                reader.SkipElementContent();
                return false;
            }
            reader.Read();
            if (!DocumentHelpers.AdvanceToStart(reader))
            {
                return false;
            }
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string name = reader.GetQualifiedName().ToLower();
                if (name == StringTable.GetString(-301332449))
                {
                    if (dataPass)
                    {
                        reader.SkipElementContent();
                    }
                    else
                    {
                        // The root element here carries the font-face declarations that
                        // ReadFontFace stores in context.FontFamilies.
                        this.ReadRootElement(reader);
                    }
                }
                else if (name == StringTable.GetString(-301332479))
                {
                    if (dataPass)
                    {
                        reader.SkipElementContent();
                    }
                    else
                    {
                        ChartDataBinder binder = new ChartDataBinder(context, false, context.StyleTable);
                        // Full style load in the structure pass; the preload earlier used
                        // PreloadStyles on the same element.
                        binder.LoadStyles(reader);
                    }
                }
                else if (name == StringTable.GetString(-301426270))
                {
                    this.ReadSheets(reader);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
            // Sheet loading is finished, so the SheetLoader is dropped; a later structure read
            // creates a fresh one.
            sheetLoader = null;
        }
        catch (CellsException ex)
        {
            workbook.Settings.WarningCallback.Warning(WarningInfo.FromException(ex));
        }
        finally
        {
            reader.Close();
        }
        return false;
    }
    /// <summary>
    /// Reads the children of the root element, passing only font-face elements to ReadFontFace. The
    /// shared reader is set to the given one first because ReadFontFace uses the field.
    /// </summary>
    [BoolFlag(true)]
    internal void ReadRootElement(XmlTokenReader source)
    {
        reader = source;
        if (source.IsEmptyElement())
        {
            source.SkipElementContent();
            return;
        }
        source.Read();
        while (DocumentHelpers.AdvanceToStart(source))
        {
            if (source.GetQualifiedName() == StringTable.GetString(-301310004))
            {
                this.ReadFontFace();
            }
            else
            {
                source.SkipElementContent();
            }
        }
    }
    /// <summary>
    /// Reads a font face's name and family attributes and records the mapping once per name. The
    /// name that is seen first wins, and later duplicates are ignored. A face without a name
    /// attribute is skipped.
    /// </summary>
    [BoolFlag(true)]
    private void ReadFontFace()
    {
        string name = null;
        string family = null;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string attribute = reader.GetQualifiedName();
                if (attribute == StringTable.GetString(-301357850))
                {
                    name = reader.ReadValueString();
                }
                else if (attribute == StringTable.GetString(-301256206))
                {
                    family = reader.ReadValueString();
                }
            }
            // Moves back from the attributes to the element itself, so that SkipElementContent
            // below consumes the whole element.
            reader.ResetToRoot();
        }
        if (name != null)
        {
            // Strips one pair of matching outer quotes, single or double. Example: 'Arial Unicode'
            // (15 chars) becomes Arial Unicode, while 'Arial" keeps its quotes. The length check
            // keeps a one-character value like ' from counting as a pair.
            if (family != null && family.Length >= 2)
            {
                if (family[0] == '\'' && family[family.Length - 1] == '\'' || family[0] == '"' && family[family.Length - 1] == '"')
                {
                    family = family.Substring(1, family.Length - 2);
                }
            }
            if (context.FontFamilies[name] == null)
            {
                context.FontFamilies.Add(name, family);
            }
        }
        reader.SkipElementContent();
    }
    /// <summary>
    /// Reads the sheets container: spreadsheet elements go to ReadSpreadsheet and bare table
    /// elements go straight to ReadTable. sheetIndex is reset so data-pass tables start again at
    /// sheet context 0.
    /// </summary>
    internal void ReadSheets(XmlTokenReader source)
    {
        sheetIndex = 0;
        reader = source;
        if (source.IsEmptyElement())
        {
            source.SkipElementContent();
            return;
        }
        source.Read();
        while (DocumentHelpers.AdvanceToStart(source))
        {
            string name = source.GetQualifiedName().ToLower();
            if (name == StringTable.GetString(-301093496))
            {
                ReadSpreadsheet();
            }
            else if (name == StringTable.GetString(-301234788))
            {
                ReadTable();
            }
            else
            {
                source.SkipElementContent();
            }
        }
        // A document that yields no worksheet still gets one empty worksheet, and in that case no
        // extensions are applied.
        if (context.Workbook.Worksheets.Count == 0)
        {
            context.Workbook.Worksheets.Add();
            return;
        }
        // Extensions are applied only after all tables are loaded, once per sheet context in list
        // order.
        if (dataPass)
        {
            foreach (SheetContext2 sheet in context.SheetContexts)
            {
                this.ApplyExtensions(sheet);
            }
        }
    }
    /// <summary>
    /// Reads one spreadsheet element. First its protection attributes are read, then the child loop
    /// sends tables, named expressions, database ranges, validations and pivot tables to the pass
    /// that handles each. In the structure pass it ends by turning all collected name records into
    /// defined names.
    /// </summary>
    private void ReadSpreadsheet()
    {
        sheetIndex = 0;
        string name;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301093378))
                {
                    // The protection flag only ever turns structure protection on; a false value
                    // leaves the current setting unchanged.
                    if (reader.ReadValueBool(false))
                    {
                        context.Workbook.Worksheets.GetWorkbookProtection().IsStructureProtected = true;
                    }
                }
                else if (name == StringTable.GetString(-301333842))
                {
                    // The raw bytes of this attribute become the workbook password key bytes, with
                    // no further decoding here.
                    context.Workbook.Worksheets.GetWorkbookProtection().GetPasswordInfo().KeyBytes = reader.GetValueBytes();
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        context.SheetOptions[context.CurrentSheetKey] = 15;
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            name = reader.GetQualifiedName().ToLower();
            if (name == StringTable.GetString(-301234788))
            {
                ReadTable();
            }
            else if (name == StringTable.GetString(-301093957))
            {
                if (!dataPass)
                {
                    // Named expressions are only collected here with sheet index 0; they become
                    // defined names after the child loop, once every table in this element has
                    // been read.
                    ReadNameRefs(reader, context.NameRefs, 0);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
            else if (name == StringTable.GetString(-301093404))
            {
                if (dataPass)
                {
                    ReadDatabaseRanges();
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
            else if (name == StringTable.GetString(-301093426))
            {
                if (dataPass)
                {
                    reader.SkipElementContent();
                }
                else
                {
                    ReadValidations();
                }
            }
            else if (name == StringTable.GetString(-301093580))
            {
                if (dataPass)
                {
                    ReadPivotTables();
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // Both formula parsers, if already created, are put into header parse mode and cleared
        // before the collected names are parsed by AddName.
        if (!dataPass)
        {
            if (context.OdfParser != null)
            {
                context.OdfParser.SetHeaderParseMode();
                context.OdfParser.ClearCachedState();
            }
            if (context.ExcelParser != null)
            {
                context.ExcelParser.SetHeaderParseMode();
                context.ExcelParser.ClearCachedState();
            }
            // context.NameRefs is not cleared here, so a second spreadsheet element in the same
            // read submits earlier records again; AddName ignores any name that already exists in
            // its scope.
            foreach (KeyValueRecord record in context.NameRefs)
            {
                this.AddName(record);
            }
        }
    }
    private void ReadPivotTables()
    {
        PivotTableReader pivotReader = new PivotTableReader(context);
        pivotReader.ReadPivotTables(reader);
    }
    /// <summary>
    /// Loads one table element. In the data pass, a table whose name is in context.ExcludedTables
    /// is skipped without using up a sheet context. Every other table takes the next sheet context
    /// in order. In the structure pass the shared SheetLoader loads it.
    /// </summary>
    private void ReadTable()
    {
        if (dataPass)
        {
            if (dataSourceLoader == null)
            {
                dataSourceLoader = new DataSourceLoader(context);
            }
            string name = reader.GetAttributeValue(StringTable.GetString(-301357850), null);
            if (!string.IsNullOrEmpty(name) && context.ExcludedTables[name] != null)
            {
                reader.SkipElementContent();
                return;
            }
            // Needs one sheet context per non-excluded table, in document order; a table beyond
            // the end of context.SheetContexts makes the indexer throw.
            SheetContext2 sheet = (SheetContext2)context.SheetContexts[sheetIndex++];
            dataSourceLoader.Load(reader, sheet);
            return;
        }
        if (sheetLoader == null)
        {
            sheetLoader = new SheetLoader(context);
        }
        sheetLoader.LoadSheet(reader);
    }
    /// <summary>
    /// Data pass only: passes each database-range child to ReadDatabaseRange and skips the rest.
    /// </summary>
    private void ReadDatabaseRanges()
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName().ToLower() == StringTable.GetString(-301093604))
            {
                ReadDatabaseRange();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }
    /// <summary>
    /// Turns one database range into an auto-filter, a table (ListObject) with an optional
    /// query-table connection, or a plain defined name. Its address is resolved first, and if that
    /// fails it is parsed; an address that yields no range makes the element be skipped. Only the
    /// first resolved range is used.
    /// </summary>
    private void ReadDatabaseRange()
    {
        Range range;
        QueryTable queryTable;
        Range[] ranges;
        ListObject table = null;
        DBConnection connection;
        int index;
        string name = null;
        string text;
        string address = null;
        string attribute;
        bool uniqueHeaders;
        int column;
        Header header;
        CellArea area;
        ListColumn listColumn;
        bool hasHeader = false;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                attribute = reader.GetQualifiedName();
                if (attribute == StringTable.GetString(-301357850))
                {
                    name = reader.ReadValueString();
                }
                else if (attribute == StringTable.GetString(-301334171))
                {
                    address = reader.GetValue();
                }
                else if (attribute == StringTable.GetString(-301093625))
                {
                    reader.ReadValueBool(true);
                }
                else if (attribute == StringTable.GetString(-301093527))
                {
                    reader.ReadValueBool(true);
                    hasHeader = true;
                }
            }
            reader.ResetToRoot();
        }
        // ResolveRanges is tried first and ParseRanges is the fallback; both use the same context
        // for sheet lookup.
        ranges = ConversionHelper.ResolveRanges(address, context, null, null);
        if (ranges == null || ranges.Length == 0)
        {
            ranges = ConversionHelper.ParseRanges(address, context, null);
        }
        if (ranges == null || ranges.Length == 0)
        {
            reader.SkipElementContent();
            return;
        }
        range = ranges[0];
        Hashtable headers;
        Cell cell;
        int tableIndex;
        bool hasSource;
        Row headerRow;
        // Unnamed ranges, and names that contain the marker substring, become the sheet's
        // auto-filter. Example: FirstRow 2, FirstColumn 1, RowCount 10, ColumnCount 3 gives a
        // filter over rows 2 to 11 and columns 1 to 3.
        if (name == null || name.IndexOf(StringTable.GetString(-301093548)) != -1)
        {
            range.Worksheet.AutoFilter.SetFilterRange(range.FirstRow, range.FirstColumn, range.FirstRow + range.RowCount - 1, range.FirstColumn + range.ColumnCount - 1, false, false);
        }
        else if (hasHeader)
        {
            area = range.GetCellArea();
            headerRow = range.ParentCells.Rows[area.StartRow];
            headers = new Hashtable();
            uniqueHeaders = true;
            for (column = area.StartColumn; column <= area.EndColumn; column++)
            {
                cell = headerRow.GetCellOrNull(column);
                if (cell == null)
                {
                    uniqueHeaders = false;
                    break;
                }
                text = cell.StringValue;
                if (string.IsNullOrEmpty(text))
                {
                    uniqueHeaders = false;
                    break;
                }
                text = text.ToLower();
                if (headers[text] != null)
                {
                    uniqueHeaders = false;
                    break;
                }
                headers.Add(text, text);
            }
            if (uniqueHeaders)
            {
                ListObjectCollection tables = range.Worksheet.GetListObjects();
                // The table spans the whole range and the last argument is true;
                // tables[tableIndex] is then named after the database range.
                tableIndex = tables.Add(range.FirstRow, range.FirstColumn, range.FirstRow + range.RowCount - 1, range.FirstColumn + range.ColumnCount - 1, true);
                tables[tableIndex].SetDisplayName(name);
                table = tables[tableIndex];
            }
        }
        KeyValueRecord record;
        // With no table, the range is kept as a workbook-level defined name (sheet 0) through
        // AddName. Elements without children are skipped here as well.
        if (reader.IsEmptyElement() || table == null)
        {
            if (table == null)
            {
                record = new KeyValueRecord(0, name, address, null);
                this.AddName(record);
            }
            reader.SkipElementContent();
            return;
        }
        hasSource = false;
        reader.Read();
        string databaseName, tableName;
        int nameIndex;
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            // A source child links the table to a new data connection and query table. Its
            // database and table attributes become the connection's ConnectionInfo and Command,
            // and the element is then skipped.
            if (reader.GetQualifiedName() == StringTable.GetString(-301312403))
            {
                hasSource = true;
                databaseName = reader.GetAttributeValue(StringTable.GetString(-301096257), null);
                tableName = reader.GetAttributeValue(StringTable.GetString(-301096285), null);
                reader.SkipElementContent();
                bool error = false;
                connection = (DBConnection)context.Workbook.DataConnections.CreateConnection(0, 5, context.Workbook, null, out error);
                connection.ConnectionInfo = databaseName;
                connection.Command = tableName;
                connection.CommandType = OLEDBCommandType.TableName;
                connection.SourceKind = 3;
                connection.BackgroundRefresh = true;
                connection.SaveData = true;
                queryTable = new QueryTable(table);
                ranges[0].Worksheet.GetQueryTables().AddQueryTable(queryTable);
                queryTable.InternalConnectionName = connection.InternalName;
                queryTable.InternalConnectionId = connection.InternalId;
                queryTable.InternalFlags = 0;
                queryTable.SetRefreshOnLoad(false);
                queryTable.SetFillFormulas(false);
                queryTable.SetAdjustColumnWidth(false);
                queryTable.SetRemoveDataOnSave(false);
                queryTable.SetDisableEdit(false);
                queryTable.SetDisableRefresh(false);
                // Field ids are 1-based and NextFieldId is one past the last. Example: 3 columns
                // give ids 1, 2, 3 and NextFieldId 4, and the same index fills each column's id,
                // unique name and header TableColumnId.
                queryTable.NextFieldId = table.ListColumns.Count + 1;
                table.SourceType = TableDataSourceType.QueryTable;
                table.SourceQueryTable = queryTable;
                for (index = 0; index < table.ListColumns.Count; index++)
                {
                    listColumn = table.ListColumns[index];
                    listColumn.SetId(index + 1);
                    listColumn.SetUniqueName(NumberFormatter.FormatIndex(index + 1) ?? string.Empty);
                    header = new Header();
                    header.Id = index + 1;
                    header.Name = listColumn.Name;
                    header.TableColumnId = index + 1;
                    queryTable.GetFields().Add(header);
                }
                // A defined name equal to the connection's internal name is pointed at the first
                // range's cell area on its worksheet.
                nameIndex = ranges[0].Worksheet.ParentCollection.NameList.AddName(0, connection.InternalName);
                ranges[0].Worksheet.ParentCollection.NameList[nameIndex].SetRange(ranges[0].Worksheet.Index, ranges[0].GetCellArea());
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        if (!hasSource && table == null)
        {
            record = new KeyValueRecord(0, name, address, null);
            this.AddName(record);
        }
    }
    /// <summary>
    /// Applies a sheet's pending extensions only when it has some, using the extension reader owned
    /// by dataSourceLoader.
    /// </summary>
    private void ApplyExtensions(SheetContext2 sheet)
    {
        if (sheet.PendingExtensions.Count > 0)
        {
            dataSourceLoader.extensionReader.Apply(sheet);
        }
    }
    /// <summary>
    /// Structure pass only: passes each validation child to ReadValidation and skips the rest.
    /// </summary>
    private void ReadValidations()
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301096311))
            {
                ReadValidation();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }
    /// <summary>
    /// Builds one validation rule from its attributes and its input and error message children. A
    /// rule without a label is read but not stored. A labelled rule that IsSameAs an existing rule
    /// is replaced by that instance, so several labels can map to one shared rule object.
    /// </summary>
    private void ReadValidation()
    {
        DataValidationRule rule = new DataValidationRule();
        string name;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301357850))
                {
                    rule.Label = reader.ReadValueString();
                }
                else if (name == StringTable.GetString(-301321031))
                {
                    rule.Formula = reader.ReadValueString();
                }
                else if (name == StringTable.GetString(-301096208))
                {
                    rule.IgnoreBlank = reader.ReadValueBool(false);
                }
                else if (name == StringTable.GetString(-301332852))
                {
                    rule.Comment = reader.GetValue();
                }
                else if (name == StringTable.GetString(-301096231))
                {
                    rule.ImageKey = reader.ReadValueString();
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301096242))
                {
                    this.ReadValidationMessage(rule, true);
                }
                else if (name == StringTable.GetString(-301096397))
                {
                    this.ReadValidationMessage(rule, false);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        if (rule.Label != null)
        {
            string key = rule.Label;
            foreach (DataValidationRule existing in context.ValidationRules.Values)
            {
                if (rule.IsSameAs(existing))
                {
                    rule = existing;
                    break;
                }
            }
            // Stored under its own label even when an existing rule is reused; a repeated label
            // overwrites the earlier entry.
            context.ValidationRules[key] = rule;
        }
    }
    /// <summary>
    /// Fills either the input or the error side of a rule, as isInput selects. The alert level
    /// attribute is set from both kinds of message. Each text child is flattened by ReadText, and a
    /// later one overwrites an earlier one.
    /// </summary>
    private void ReadValidationMessage(DataValidationRule rule, bool isInput)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301096409))
                {
                    rule.AlertLevel = reader.ReadValueString();
                }
                else if (name == StringTable.GetString(-301426609))
                {
                    if (isInput)
                    {
                        rule.InputTitle = reader.ReadValueString();
                    }
                    else
                    {
                        rule.ErrorTitle = reader.ReadValueString();
                    }
                }
                else if (name == StringTable.GetString(-301255878))
                {
                    if (isInput)
                    {
                        rule.ShowInput = reader.ReadValueBool(false);
                    }
                    else
                    {
                        rule.ShowError = reader.ReadValueBool(false);
                    }
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301225878))
            {
                string message = ReadText();
                if (isInput)
                {
                    rule.InputMessage = message;
                }
                else
                {
                    rule.ErrorMessage = message;
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }
    /// <summary>
    /// Returns the plain text of a rich-text element by joining the labels of its runs; fonts are
    /// dropped.
    /// </summary>
    internal string ReadText()
    {
        List<FontEntry> runs = new List<FontEntry>();
        this.ReadRichRuns(runs, 0);
        StringBuilder text = new StringBuilder();
        foreach (FontEntry run in runs)
        {
            text.Append(run.Label);
        }
        return text.ToString();
    }
    /// <summary>
    /// Collects text runs from the current element into runs. When paragraphIndex is non-zero, a
    /// separator is first added to the last run, or as a new run if the list is empty. Text nodes,
    /// span elements (through ReadRunsWithFont) and space elements are handled, and every other
    /// element is skipped.
    /// </summary>
    internal void ReadRichRuns(List<FontEntry> runs, int paragraphIndex)
    {
        FontEntry spaces;
        int count, index;
        if (paragraphIndex != 0)
        {
            if (runs.Count != 0)
            {
                runs[runs.Count - 1].Label += StringTable.GetString(-301373166);
            }
            else
            {
                FontEntry first = new FontEntry();
                first.Label = StringTable.GetString(-301373166);
                runs.Add(first);
            }
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        // Loops until the closing tag of this element; SkipNode after the loop consumes that end
        // tag.
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                if (reader.GetNodeType() == NodeKind2.Text)
                {
                    FontEntry run = new FontEntry();
                    run.Label = reader.ReadValueString();
                    AppendRun(runs, run);
                }
                // After text is read, SkipElementContent moves past the current node, so the loop
                // always advances.
                reader.SkipElementContent();
            }
            else
            {
                string name = reader.GetQualifiedName().ToLower();
                if (name == StringTable.GetString(-301351551))
                {
                    this.ReadRunsWithFont(runs, null);
                }
                else if (name == StringTable.GetString(-301457276))
                {
                    spaces = new FontEntry();
                    // The count attribute gives the number of spaces; -1 when it is absent. Only 1
                    // to 4095 builds that many spaces (count 3 gives three spaces). Zero, absence
                    // or 4096 and above keep the default label from the string table.
                    count = reader.GetAttributeInt(StringTable.GetString(-301284523), null, -1);
                    spaces.Label = StringTable.GetString(-301352415);
                    if (count > 0 && count < 4096)
                    {
                        StringBuilder builder = new StringBuilder();
                        for (index = 0; index < count; index++)
                        {
                            builder.Append(' ');
                        }
                        spaces.Label = builder.ToString();
                    }
                    AppendRun(runs, spaces);
                    reader.SkipElementContent();
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        reader.SkipNode();
    }
    /// <summary>
    /// Reads one span: its style attribute picks a Font from context.FontTable, and a missing entry
    /// gives null. Text and spaces inside take that font, or parentFont when the span has none.
    /// Nested spans are read recursively with this span's own font as their parent.
    /// </summary>
    internal void ReadRunsWithFont(List<FontEntry> runs, Font parentFont)
    {
        FontEntry span = new FontEntry();
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301333610))
                {
                    span.TextFont = (Font)context.FontTable[reader.ReadValueString()];
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            FontEntry spaces;
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                if (reader.GetNodeType() == NodeKind2.Text)
                {
                    FontEntry run = new FontEntry();
                    run.TextFont = span.TextFont == null ? parentFont : span.TextFont;
                    run.Label = reader.ReadValueString();
                    AppendRun(runs, run);
                }
                reader.SkipElementContent();
            }
            else
            {
                int index;
                string name = reader.GetQualifiedName().ToLower();
                if (name == StringTable.GetString(-301351551))
                {
                    this.ReadRunsWithFont(runs, span.TextFont);
                }
                else if (name == StringTable.GetString(-301457276))
                {
                    spaces = new FontEntry();
                    int count = reader.GetAttributeInt(StringTable.GetString(-301284523), null, -1);
                    spaces.Label = StringTable.GetString(-301352415);
                    if (count > 0 && count < 4096)
                    {
                        StringBuilder builder = new StringBuilder();
                        for (index = 0; index < count; index++)
                        {
                            builder.Append(' ');
                        }
                        spaces.Label = builder.ToString();
                    }
                    spaces.TextFont = span.TextFont == null ? parentFont : span.TextFont;
                    AppendRun(runs, spaces);
                    reader.SkipElementContent();
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        reader.SkipNode();
    }
    /// <summary>
    /// Appends a run, merging it into the last run when both refer to the same Font object or both
    /// are null. Example: last ("ab", F) and new ("c", F) give ("abc", F). Two distinct Font
    /// objects with equal settings are not merged.
    /// </summary>
    private static void AppendRun(List<FontEntry> runs, FontEntry run)
    {
        if (runs.Count > 0)
        {
            FontEntry last = runs[runs.Count - 1];
            if ((object)last.TextFont == (object)run.TextFont)
            {
                if (last.Label == null)
                {
                    last.Label = run.Label;
                    return;
                }
                last.Label = last.Label + run.Label;
                return;
            }
        }
        runs.Add(run);
    }
    /// <summary>
    /// Reads a named-expression container, passing either of two accepted child names to
    /// ReadNameRef and skipping the rest; every record gets the given sheet index.
    /// </summary>
    internal static void ReadNameRefs(XmlTokenReader source, List<KeyValueRecord> records, int sheet)
    {
        if (source.IsEmptyElement())
        {
            source.SkipElementContent();
            return;
        }
        source.Read();
        while (DocumentHelpers.AdvanceToStart(source))
        {
            string name = source.GetQualifiedName().ToLower();
            if (name == StringTable.GetString(-301096428) || name == StringTable.GetString(-301096323))
            {
                ReadNameRef(source, records, sheet);
            }
            else
            {
                source.SkipElementContent();
            }
        }
    }
    /// <summary>
    /// Reads name, range address and expression attributes, skips the element body, and always adds
    /// a record; null fields are filtered later by AddName.
    /// </summary>
    private static void ReadNameRef(XmlTokenReader source, List<KeyValueRecord> records, int sheet)
    {
        string name = null;
        string rangeAddress = null;
        string expression = null;
        string attribute;
        if (source.HasAttributes())
        {
            while (source.MoveToNextAttribute())
            {
                attribute = source.GetQualifiedName();
                if (attribute == StringTable.GetString(-301357850))
                {
                    name = source.ReadValueString();
                }
                else if (attribute == StringTable.GetString(-301312242))
                {
                    rangeAddress = source.GetValue();
                }
                else if (attribute == StringTable.GetString(-301333398))
                {
                    expression = source.GetValue();
                }
            }
            source.ResetToRoot();
        }
        source.SkipElementContent();
        KeyValueRecord record = new KeyValueRecord(sheet, name, rangeAddress, expression);
        records.Add(record);
    }
    /// <summary>
    /// Turns one collected record into a defined name. Null names, names with the excluded prefix
    /// and records without an address or formula are dropped. A six-character prefix is stripped
    /// from the name. A non-empty range address takes precedence over the formula. A name that
    /// already exists in the scope given by sheet - 1 is left untouched.
    /// </summary>
    private void AddName(KeyValueRecord record)
    {
        string expression, name;
        Name definedName;
        Range range;
        int sheet = record.SheetIndex;
        name = record.Key;
        string rangeAddress = record.Value;
        string formula = record.Formula;
        if (name == null)
        {
            return;
        }
        if (name.StartsWith(StringTable.GetString(-301096349)))
        {
            return;
        }
        if (name.StartsWith(StringTable.GetString(-301460148)))
        {
            name = name.Substring(6);
        }
        expression = string.Empty;
        if (!string.IsNullOrEmpty(rangeAddress))
        {
            expression = rangeAddress;
        }
        else if (!string.IsNullOrEmpty(formula))
        {
            expression = formula;
        }
        else
        {
            return;
        }
        if (context.Workbook.Worksheets.NameList.IndexOf(name, sheet - 1, false) != -1)
        {
            return;
        }
        // The name is registered before its formula is parsed, so a formula that refers to its own
        // name can resolve it.
        definedName = new Name(context.Workbook.Worksheets, name, sheet);
        context.Workbook.Worksheets.NameList.AddName(definedName, true);
        FormulaParser3 parser;
        // One prefix selects the Excel-style parser and is removed by the six-character substring.
        // Any other expression goes to the ODF parser after an optional five- or three-character
        // prefix is removed. Each parser is created on first use and set to header parse mode.
        if (expression.StartsWith(StringTable.GetString(-301334415)))
        {
            if (context.ExcelParser == null)
            {
                context.CreateParser(false);
                context.ExcelParser.SetHeaderParseMode();
            }
            expression = expression.Substring(6);
            parser = context.ExcelParser;
        }
        else
        {
            if (context.OdfParser == null)
            {
                context.CreateParser(true);
                context.OdfParser.SetHeaderParseMode();
            }
            parser = context.OdfParser;
            if (expression.StartsWith(StringTable.GetString(-301320557)))
            {
                expression = expression.Substring(5);
            }
            else if (expression.StartsWith(StringTable.GetString(-301320571)))
            {
                expression = expression.Substring(3);
            }
        }
        // The ODF parser's target is set even when the Excel-prefixed parser does the parsing, so
        // the ODF parser is created here if it does not exist yet.
        if (context.OdfParser == null)
        {
            context.CreateParser(true);
            context.OdfParser.SetHeaderParseMode();
        }
        context.OdfParser.TargetName = definedName.Definition;
        definedName.Definition.FormulaBytes = parser.ParseFormulaStringToBytes(expression, false);
        range = definedName.GetRange(false);
        // A range starting at column 0 and spanning exactly 1024 columns (0 to 1023) is widened so
        // that EndColumn becomes 16383, with rows and worksheet unchanged.
        if (range != null && range.FirstColumn == 0 && range.ColumnCount == 1024)
        {
            CellArea area = range.Area;
            area.EndColumn = 16383;
            definedName.SetRange(range.Worksheet.Index, area);
        }
    }
}

/// <summary>
/// Passes 0 and the given byte stream straight to CryptoStreamBase; all behaviour is inherited.
/// </summary>
internal sealed class NodeReader : CryptoStreamBase
{
    public NodeReader(IByteStream stream) : base(0, stream)
    {
    }
}

/// <summary>
/// Plain record of one package part: its name, stream, content type, location and a start/end
/// offset pair. It has no behaviour of its own.
/// </summary>
internal sealed class PackagePart
{
    internal string partName;
    internal System.IO.Stream stream;
    internal string contentType;
    internal string location;
    internal int startOffset;
    internal int endOffset;
}

internal sealed class ShapeRenderer4 : ShapeRenderBase
{
    internal ShapeRenderer4(RenderContext canvas, float offsetX, float offsetY, ShapeOptions2 options) : base(canvas, offsetX, offsetY, options)
    {
    }
    /// <summary>
    /// Builds paths from the shape's bounds. It fills paths[0] only when the fill is not none,
    /// always outlines paths[1] with the line pen, and draws the text last so it sits on top. The
    /// brush is created from paths[0] even when no fill is painted.
    /// </summary>
    internal override void Render()
    {
        System.Drawing.Drawing2D.GraphicsPath[] paths = ShapeRenderBase.BuildPaths(Shape, new System.Drawing.RectangleF(Shape.GetLeft(), Shape.GetTop(), Shape.GetWidth(), Shape.GetHeight()));
        System.Drawing.Brush brush = ShapeGeometry.CreateFillBrush(Shape.GetFill(), paths[0]);
        LinePen pen = ShapeGeometry.CreatePen(Shape.GetLine());
        if (!Shape.GetFill().IsNone())
        {
            Canvas.FillPath(brush, paths[0]);
        }
        Canvas.DrawPath(pen, paths[1]);
        RenderText();
    }
}

internal sealed class StreamWriter2 : StreamWriterBase
{
    public StreamWriter2(CryptoFactory2 factory, PrimeGroupParameters parameters) : base(factory, parameters)
    {
    }
    /// <summary>
    /// Passes data through a cipher channel over a new ChecksumImpl stream and returns the
    /// channel's TryWrite result for the image's stored data. The image's encoder, when present,
    /// must report mode 1 and supplies the engine; without one, an AES block cipher writer is used.
    /// </summary>
    public override bool WriteData(CompressedImage image, byte[] data)
    {
        IByteStream checksum = new ChecksumImpl();
        Codec codec = image.GetEncoder();
        IBinaryChannel channel;
        if (codec != null)
        {
            // Any other mode throws InvalidOperationException whose message ends with the codec's
            // ToString text.
            if (codec.GetMode() != 1)
            {
                string message = StringTable.GetString(-301378008);
                throw new System.InvalidOperationException(message + codec.ToString());
            }
            channel = new CipherOutput(checksum, BinaryHelper3.CreateEngine(codec.GetParameters()));
        }
        else
        {
            channel = new EncryptedStreamWriter(new BlockCipher((CipherBase5)new AesEngine()), checksum);
        }
        // The channel is configured with false and the inherited KeyParameters before any bytes
        // are written.
        channel.Configure(false, (CipherParameters)KeyParameters);
        channel.WriteBytes(data, 0, data.Length);
        return channel.TryWrite(image.GetData());
    }
}

/// <summary>
/// Builds a record of type 1128 that carries a style's name. The first 4 bytes stay zero from array
/// creation, and the name, when present, is written starting at offset 4.
/// </summary>
internal sealed class NamedStringRecord : RecordBase
{
    internal NamedStringRecord(TableStyleWrapper style)
    {
        RecordType = 1128;
        int size = 4;
        string name = style.GetName();
        if (name != null)
        {
            // The name adds two bytes per character plus 4 more. Example: a 3-character name gives
            // 4 + 6 + 4 = 14 bytes, and a null name leaves a 4-byte record.
            size += name.Length * 2 + 4;
        }
        Data = new byte[size];
        int offset = 4;
        if (name != null)
        {
            offset = BinaryRecordCodec.WriteEmptyableString(Data, offset, name);
        }
    }
}

/// <summary>
/// Passes the random source and 256 to RecordBase3; all behaviour is inherited.
/// </summary>
internal sealed class BufferedStreamWriter : RecordBase3
{
    public BufferedStreamWriter(RandomSource3 random) : base(random, 256)
    {
    }
}
