/*
 * Loads a workbook from a zip package by overriding the step hooks of RichValueLoader, and most of
 * those steps read one part or a list of parts. Most steps follow one flow. Build a part path,
 * open it with OpenPart as a RecordStream or with StreamHelper.OpenEntry as an XML token reader,
 * pass it to a reader tied to this loader or its context, Reset the stream, and store the path in
 * context.Bindings with an empty value. Relation lists come from context.GetRecordMap or a sheet's
 * RelationsById, are collected into lists on the context or sheet, and are then walked in order.
 * InitializeLoad prepares the shared worksheetReader that LoadSheetData uses later, and
 * LoadComments reads the path the constructor stores in context.Marker.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Revisions;

/// <summary>
/// Sealed loader that reads through the context, workbook and archive it inherits. After Dispose
/// those are null, so no load step can run again on the same instance.
/// </summary>
internal sealed class ConnectionSource : RichValueLoader
{
    /// <summary>
    /// Built once in the constructor and reused for every sheet in LoadSheetData; InitializeLoad
    /// calls its Prepare.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    readonly WorksheetReader worksheetReader;
    /// <summary>
    /// Set by LoadConnections when that part exists and cleared by Dispose; null before that step
    /// has found its part.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ColorReader2 externalLinkLoader;
    internal ConnectionSource(Workbook workbook, LoadOptions options) : base(workbook, options)
    {
        // The base constructor has already run, so context exists here. Marker holds the part path
        // that LoadComments opens later.
        context.Marker = StringTable.GetString(-301358714);
        context.ParseOnDemand = false;
        // The reader receives this loader, so it reads through the same context.
        worksheetReader = new WorksheetReader(this);
    }

    /// <summary>
    /// Has the same effect as Dispose.
    /// </summary>
    public void Release()
    {
        Dispose();
    }

    /// <summary>
    /// Disposes the context if present and drops the references to workbook, archive and the
    /// connections reader; SuppressFinalize then stops any finalizer from running for this object.
    /// </summary>
    public override void Dispose()
    {
        if (context != null)
            context.Dispose();
        context = null;
        workbook = null;
        archive = null;
        externalLinkLoader = null;
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Returns null when the entry is missing or has size zero, and callers treat null as an absent
    /// part. A part of at most 8192 bytes, or any part when readFully is true, is copied into an
    /// array and its stream closed. A larger part is wrapped as a stream, which stays open under
    /// the returned RecordStream. For example, a 5000-byte entry is buffered, while a 20000-byte
    /// entry with readFully false is streamed.
    /// </summary>
    internal static RecordStream OpenPart(ZipArchive archive, string path, bool readFully)
    {
        ArchiveEntry entry = archive.GetEntry(path);
        if (entry == null || entry.GetSize() == 0)
            return null;
        Stream stream = archive.OpenEntryStream(entry);
        if (readFully || entry.GetSize() <= 8192)
        {
            // The buffer length is the entry's stated size.
            byte[] data = new byte[(int)entry.GetSize()];
            int offset = 0;
            try
            {
                // Read may return fewer bytes than asked, so this loops until the buffer is full
                // or the stream reports no more data.
                while (offset < data.Length)
                {
                    int count = stream.Read(data, offset, data.Length - offset);
                    if (count <= 0)
                        break;
                    offset += count;
                }
            }
            catch
            {
                // On a read failure the stream is closed on a best-effort basis, and the original
                // exception is rethrown rather than any error from Close.
                try
                {
                    stream.Close();
                }
                catch
                {
                }
                throw;
            }
            // Errors from closing after the read are ignored, since the data is already in memory.
            try
            {
                stream.Close();
            }
            catch
            {
            }
            return RecordStream.FromArray(data);
        }
        else
        {
            return RecordStream.FromStream(stream);
        }
    }

    protected override void InitializeLoad()
    {
        // Base setup runs first, then the shared worksheet reader is prepared before any sheet
        // data is read.
        base.InitializeLoad();
        worksheetReader.Prepare();
    }

    /// <summary>
    /// Empty override: no document properties part is read by this loader.
    /// </summary>
    internal override void LoadDocumentProps()
    {
    }

    internal override void LoadDigitalSignature()
    {
        // Only a workbook flagged as signed gets a signature reader, and that reader is given the
        // whole archive rather than one part.
        if (workbook.IsDigitallySigned)
        {
            workbook.SignatureReader = new PackageSignatureReader(archive);
        }
    }

    internal override void LoadMetadata()
    {
        // Only the first name returned by GetPartNames is used.
        string[] paths = GetPartNames(EntryKind2.Metadata, StringTable.GetString(-301089794), false);
        RecordStream records = OpenPart(archive, paths[0], false);
        // A missing metadata part is not an error, and nothing is bound in that case.
        if (records == null)
        {
            return;
        }

        WorksheetRecordReader reader = new WorksheetRecordReader(this);
        reader.ReadRecords(records);
        records.Reset();
        // Records the consumed path in context.Bindings with an empty value, as the steps below
        // also do.
        context.Bindings[paths[0]] = string.Empty;
    }

    /// <summary>
    /// Empty override: custom views are not read here.
    /// </summary>
    internal override void LoadCustomViews()
    {
    }

    /// <summary>
    /// Same flow as LoadMetadata, but WorkbookReader3 reads into the workbook and receives the
    /// context's local names. The path is bound only when the part exists.
    /// </summary>
    internal override void LoadStyles()
    {
        string partName = GetPartNames(EntryKind2.Styles, StringTable.GetString(-301089821), true)[0];
        RecordStream records = OpenPart(archive, partName, false);
        if (records != null)
        {
            WorkbookReader3 reader = new WorkbookReader3(workbook);
            reader.ReadRecords(records, context.GetLocalNames());
            records.Reset();
            context.Bindings[partName] = string.Empty;
        }
    }

    /// <summary>
    /// Works in two passes: it first collects the sheet's relations of one type into sheet.Merged,
    /// then opens and reads each collected part. A sheet without RelationsById is skipped.
    /// </summary>
    internal override void LoadSheetDrawings(SheetContext3 sheet)
    {
        if (sheet.RelationsById == null)
        {
            return;
        }

        // sheet.Merged is created on demand and then appended to, never cleared.
        if (sheet.Merged == null)
        {
            sheet.Merged = new System.Collections.ArrayList();
        }

        System.Collections.IEnumerator enumerator = sheet.RelationsById.Values.GetEnumerator();
        while (enumerator.MoveNext())
        {
            FilePathInfo relation = (FilePathInfo)enumerator.Current;
            if (StringTable.GetString(-301089845).Equals(relation.relationType))
            {
                // A relation with no file name gets a fixed default before it reaches
                // TimelineReader.
                if (string.IsNullOrEmpty(relation.fileName))
                    relation.fileName = StringTable.GetString(-301090035);
                sheet.Merged.Add(relation);
            }
        }

        if (sheet.Merged.Count == 0)
        {
            return;
        }

        {
            int count = sheet.Merged.Count;
            for (int index = 0; index < count; index++)
            {
                FilePathInfo info = (FilePathInfo)sheet.Merged[index];
                // The part path is a fixed prefix joined with what GetFileNameOf returns for
                // resolvedPath.
                string partPath = StringTable.GetString(-301089960) + ExtensionParser.GetFileNameOf(info.resolvedPath);
                XmlTokenReader reader = StreamHelper.OpenEntry(archive, partPath, true);
                // The XML reader is null when the part is absent, and then both binding and
                // reading are skipped.
                if (reader != null)
                {
                    context.Bindings[partPath] = string.Empty;
                    new TimelineReader(context, sheet, info.resolvedPath, info.fileName).ReadTimelines(reader);
                    reader.Close();
                }
            }
        }
    }

    /// <summary>
    /// Uses the same collect-then-read scheme as LoadSheetDrawings, but at workbook level.
    /// Relations of another type from context.GetRecordMap go into context.Extensions, and each is
    /// read with WorksheetReader3.
    /// </summary>
    internal override void LoadChartSheets()
    {
        if (context.GetRecordMap() == null)
        {
            return;
        }

        if (context.Extensions == null)
        {
            context.Extensions = new System.Collections.ArrayList();
        }

        System.Collections.IEnumerator enumerator = context.GetRecordMap().Values.GetEnumerator();
        while (enumerator.MoveNext())
        {
            FilePathInfo relation = (FilePathInfo)enumerator.Current;
            if (StringTable.GetString(-301089972).Equals(relation.relationType))
            {
                if (string.IsNullOrEmpty(relation.fileName))
                    relation.fileName = StringTable.GetString(-301090567);
                context.Extensions.Add(relation);
            }
        }

        if (context.Extensions == null || context.Extensions.Count == 0)
        {
            return;
        }

        {
            int count = context.Extensions.Count;
            for (int index = 0; index < count; index++)
            {
                FilePathInfo info = (FilePathInfo)context.Extensions[index];
                string fileName = ExtensionParser.GetFileNameOf(info.resolvedPath);
                // The reader is built before the part is opened, so it exists even when the part
                // is missing and then goes unused.
                WorksheetReader3 sheetReader = new WorksheetReader3(context, fileName, info.fileName);
                string partPath = StringTable.GetString(-301090604) + fileName;
                XmlTokenReader reader = StreamHelper.OpenEntry(archive, partPath, true);
                if (reader != null)
                {
                    context.Bindings[partPath] = string.Empty;
                    sheetReader.ReadSheet(reader);
                    reader.Close();
                }
            }
        }
    }

    /// <summary>
    /// Reads the same part twice. The first pass is ReadPalette over the stream stored in
    /// recordReader; the second is ReadStyleSheet over a freshly opened stream, because the first
    /// one has been consumed. The path is bound before either pass.
    /// </summary>
    internal override void LoadConnections()
    {
        string partName = GetPartNames(EntryKind2.Connections, StringTable.GetString(-301090765), true)[0];
        RecordStream records = OpenPart(archive, partName, false);
        if (records == null) return;
        context.Bindings[partName] = string.Empty;
        // Kept in the field so the reader remains available after this step.
        externalLinkLoader = new ColorReader2(this);
        externalLinkLoader.recordReader = records;
        externalLinkLoader.ReadPalette();
        records.Reset();
        records = OpenPart(archive, partName, false);
        externalLinkLoader.ReadStyleSheet(records);
        records.Reset();
    }

    internal override void LoadComments()
    {
        // Opens the part whose path the constructor stored in context.Marker.
        string partName = context.Marker;
        var records = OpenPart(archive, partName, false);
        if (records == null)
        {
            // Unlike the other steps, a missing part here sends an IO warning through the
            // workbook's WarningCallback before returning.
            var warning = new WarningInfo(ExceptionType.IO, StringTable.GetString(-301338872));
            workbook.Settings.WarningCallback.Warning(warning);
            return;
        }
        context.Bindings[partName] = string.Empty;
        var reader = new SheetRecordReader(this);
        reader.ReadRecords(records);
        records.Reset();

        // The reader's external references are keyed by relation id, and they are resolved only
        // when the workbook record map exists.
        if (reader.externalReferences.Count > 0 && context.GetRecordMap() != null)
        {

            IEnumerator it = reader.externalReferences.Keys.GetEnumerator();
            while (it.MoveNext())
            {
                var item = it.Current as string;
                var relation = (FilePathInfo)context.GetRecordMap()[item];
                var link = (ExternalLink)reader.externalReferences[item];
                var dictionary = (Hashtable)null;
                var fileName = System.IO.Path.GetFileName(relation.resolvedPath);
                var path = StringTable.GetString(-301090782) + fileName + StringTable.GetString(-301383580);
                // The related part's own relationship table is read only if that entry exists.
                // Otherwise dictionary stays null and the parser receives null.
                if (archive.EntryExists(path, false) != -1)
                {
                    var relsReader = StreamHelper.OpenEntry(archive, path, true);
                    context.Bindings[path] = string.Empty;
                    dictionary = ChartBindingResolver.ReadEntryTable(relsReader, context, path);
                    relsReader.Close();
                }

                // This path joins a prefix with the full resolvedPath, not just its file name.
                var referedPath = StringTable.GetString(-301383600) + relation.resolvedPath;
                var parser = new BiffRecordParser(this, link);
                var linkRecords = OpenPart(archive, referedPath, false);
                if (linkRecords != null)
                {
                    parser.Parse(linkRecords, dictionary);
                    linkRecords.Reset();
                }
                // The path is bound even when the linked part was absent.
                context.Bindings[referedPath] = string.Empty;
            }
        }
        return;
    }

    /// <summary>
    /// Reads the first name from GetPartNames with ConnectionReader; an absent part leaves nothing
    /// bound.
    /// </summary>
    internal override void LoadExternalLinks()
    {
        string partName = GetPartNames(EntryKind2.ExternalLinks, StringTable.GetString(-301090804), true)[0];
        RecordStream records = OpenPart(archive, partName, false);
        if (records != null)
        {
            ConnectionReader reader = new ConnectionReader(this);
            reader.ReadRecords(records);
            records.Reset();
            context.Bindings[partName] = string.Empty;
        }
    }

    /// <summary>
    /// Static, so it works from the archive and options alone and records nothing in Bindings.
    /// options.title is the headers part path and options.description the log part path, and a null
    /// title skips the whole step. Headers are read first so that logs is filled before the per-log
    /// loop below.
    /// </summary>
    internal static void ReadRevisions(Workbook workbook, ZipArchive archive, ReaderOptions options)
    {
        string headersPath = options.title;
        if (headersPath == null)
        {
            return;
        }

        Aspose.Cells.Revisions.RevisionLogCollection logs = workbook.Worksheets.GetRevisionLogs();
        RecordStream records = OpenPart(archive, headersPath, false);
        if (records != null)
        {
            RevisionLogReader3 headerReader = new RevisionLogReader3(logs);
            headerReader.ReadRecords(records);
            records.Reset();
        }

        string logPath = options.description;
        records = OpenPart(archive, logPath, false);
        if (records != null)
        {
            RevisionLogReader2 logReader = new RevisionLogReader2(logs);
            logReader.ReadRecords(records);
            records.Reset();
        }

        Hashtable relations = null;
        // The relationship table is named prefix + headers file name + suffix. If it is missing,
        // relations stays null and no per-log part is read.
        string relsPath = StringTable.GetString(-301090698) + System.IO.Path.GetFileName(headersPath) + StringTable.GetString(-301383580);
        XmlTokenReader relsReader = StreamHelper.OpenEntry(archive, relsPath, true);
        if (relsReader != null)
        {
            relations = ChartBindingResolver.ReadEntryTable(relsReader, null, relsPath);
            relsReader.Close();
        }

        // One RevisionLogReader4 is shared across all logs.
        RevisionLogReader4 revisionReader = new RevisionLogReader4(workbook, options);
        {
            int index;
            for (index = 0; index < logs.Count; index++)
            {
                Aspose.Cells.Revisions.RevisionLog log = logs[index];
                // A log is read only when it has a RelationId and the table exists; the id selects
                // the part from the table.
                if (!string.IsNullOrEmpty(log.LogInfo.RelationId) && relations != null)
                {
                    var str = StringTable.GetString(-301090724) + ((FilePathInfo)relations[log.LogInfo.RelationId]).resolvedPath;
                    records = OpenPart(archive, str, false);
                    if (records != null)
                    {
                        revisionReader.ReadRevisions(records, log);
                        records.Reset();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each PivotCacheBuilder in context.Records must have its RangeName as a key in the record
    /// map, otherwise loading stops with InvalidData. The relation is marked loaded, the cache
    /// definition part is parsed, and BindPivotCache then handles the records part. If the
    /// definition part is missing, the builder's cache is removed from the pivot cache store
    /// instead.
    /// </summary>
    internal override void LoadPivotTables()
    {
        System.Collections.Hashtable recordMap = context.GetRecordMap();
        System.Collections.ArrayList builders = context.Records;
        {
            int index;
            for (index = 0; index < builders.Count; index++)
            {
                PivotCacheBuilder builder = (PivotCacheBuilder)builders[index];
                if (!recordMap.ContainsKey(builder.RangeName))
                {
                    throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301090752) + builder.RangeName + StringTable.GetString(-301090390));
                }

                FilePathInfo relation = (FilePathInfo)recordMap[builder.RangeName];
                relation.isLoaded = true;
                // Path.GetFileName keeps only the last segment, so "a/b/c1.xml" gives "c1.xml".
                // That name is used for both the relationship file and the part path.
                string fileName = System.IO.Path.GetFileName(relation.resolvedPath);
                System.Collections.Hashtable relations = ReadPivotCacheRelations(fileName);
                PivotCacheParser parser = new PivotCacheParser(this, builder, relations);
                string partPath = StringTable.GetString(-301090429) + fileName;
                RecordStream records = OpenPart(archive, partPath, false);
                if (records == null)
                {
                    workbook.Worksheets.PivotCacheStore.RemoveCache(builder.SourceCache);
                }
                else
                {
                    parser.ReadSheetRecords(records);
                    records.Reset();
                    context.Bindings[partPath] = string.Empty;
                    string caption = parser.pivotCaption;
                    int version = parser.cacheVersion;
                    // The parser's pivotCaption value is passed as the relation id, together with
                    // the relationship table and the version read from the definition.
                    BindPivotCache(builder.SourceCache, caption, relations, version);
                }
            }
        }
    }

    /// <summary>
    /// RecordVersion is always set first, and without a table or an id nothing more happens. An id
    /// missing from the table throws InvalidData. A found id is removed, so the table keeps only
    /// relations not yet consumed, and a second call with the same id would throw.
    /// </summary>
    internal void BindPivotCache(PivotCache cache, string relationId, Hashtable relations, int version)
    {
        cache.RecordVersion = version;
        if (relations == null || string.IsNullOrEmpty(relationId))
        {
            return;
        }

        if (!relations.ContainsKey(relationId))
        {
            throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301090314) + relationId + StringTable.GetString(-301090350));
        }

        FilePathInfo relation = (FilePathInfo)relations[relationId];
        relations.Remove(relationId);
        string partPath = StringTable.GetString(-301090429) + System.IO.Path.GetFileName(relation.resolvedPath);
        // If the cache already holds records for this version, only the binding is recorded and no
        // part is read.
        if (cache.HasRecordsForVersion(version))
        {
            context.Bindings[partPath] = string.Empty;
            cache.RecordVersion = version;
            return;
        }

        context.Bindings[partPath] = string.Empty;
        // With record parsing enabled, the part is read into the cache; if that part is missing,
        // nothing is stored. With parsing disabled, the raw bytes are kept in RecordData instead.
        if (context.LoadSettings.ParsingPivotCachedRecords)
        {
            PivotCacheRecordReader reader = new PivotCacheRecordReader(cache);
            RecordStream records = OpenPart(archive, partPath, false);
            if (records != null)
            {
                reader.ReadRecords(records, version);
                records.Reset();
                return;
            }
        }
        else
        {
            cache.RecordData = PackageEntryHelper.ReadEntryBytesByName(archive, partPath, false);
        }
    }

    /// <summary>
    /// Returns the relationship table for a cache definition file name, or null when no such entry
    /// exists. The path is bound only when it is found.
    /// </summary>
    Hashtable ReadPivotCacheRelations(string fileName)
    {
        string relsPath = StringTable.GetString(-301090519) + fileName + StringTable.GetString(-301383580);
        Hashtable relations = null;
        if (archive.EntryExists(relsPath, true) != -1)
        {
            context.Bindings[relsPath] = string.Empty;
            XmlTokenReader reader = StreamHelper.OpenEntry(archive, relsPath, true);
            relations = ChartBindingResolver.ReadEntryTable(reader, context, relsPath);
            reader.Close();
        }

        return relations;
    }

    /// <summary>
    /// Reads sheet.Names[0], the same part that LoadSheetData reads, with ChartSheetReader2. The
    /// path is bound even when the part is missing.
    /// </summary>
    internal override void LoadSheetProperties(SheetContext3 sheet)
    {
        string partName = sheet.Names[0];
        ChartSheetReader2 reader = new ChartSheetReader2(this);
        RecordStream records = OpenPart(archive, partName, false);
        if (records != null)
        {
            reader.Read(sheet, records);
            records.Reset();
        }

        context.Bindings[partName] = string.Empty;
    }

    internal override void LoadPictures(SheetContext3 sheet, FilePathInfo relation)
    {
        // The path comes from resolving relation.resolvedPath against sheet.Names[2]. Only the
        // first result is used, and a null result skips the step.
        string partPath = EnumStringConverter.ResolveRelativePaths(sheet.Names[2], relation.resolvedPath, false)[0];
        if (partPath != null)
        {
            RecordStream records = OpenPart(archive, partPath, false);
            if (records != null)
            {
                SheetRecordReader2 reader = new SheetRecordReader2(this);
                reader.ReadRecords(sheet, records);
                records.Reset();
                context.Bindings[partPath] = string.Empty;
            }
        }
    }

    /// <summary>
    /// When load settings exist, the filter is told a new sheet starts and its options are copied
    /// into context.DataFilter. Options lacking the SheetData flag return early; null settings read
    /// the data unconditionally.
    /// </summary>
    internal override void LoadSheetData(SheetContext3 sheet)
    {
        if (context.LoadSettings != null)
        {
            context.LoadSettings.LoadFilter.StartSheet(sheet.Sheet);
            context.DataFilter = context.LoadSettings.LoadFilter.LoadDataFilterOptions;
            if ((context.DataFilter & LoadDataFilterOptions.SheetData) == 0)
            {
                return;
            }
        }

        if (sheet.Names == null)
        {
            return;
        }

        string partName = sheet.Names[0];
        // Unlike most steps, the binding is recorded before opening, so a missing part is still
        // bound.
        context.Bindings[partName] = string.Empty;
        RecordStream records = OpenPart(archive, partName, false);
        if (records != null)
        {
            // Uses the shared worksheetReader prepared in InitializeLoad.
            worksheetReader.ReadWorksheet(sheet, records);
            records.Reset();
        }
    }
    /// <summary>
    /// sheet.Cells holds FilePathInfo relations here, and a null or empty list does nothing. Each
    /// part is read from a prefix plus the resolvedPath file name, with a new SlicerRecordReader
    /// per part, and is bound only if found.
    /// </summary>
    internal override void LoadControls(SheetContext3 sheet)
    {
        if (sheet.Cells == null || sheet.Cells.Count == 0)
        {
            return;
        }

        {
            int count = sheet.Cells.Count;
            for (int index = 0; index < count; index++)
            {
                FilePathInfo info = (FilePathInfo)sheet.Cells[index];
                string partPath = StringTable.GetString(-301090538) + System.IO.Path.GetFileName(info.resolvedPath);
                RecordStream records = OpenPart(archive, partPath, false);
                if (records != null)
                {
                    SlicerRecordReader reader = new SlicerRecordReader(this, sheet);
                    reader.ProcessRecords(sheet, records, info.resolvedPath, info.fileName);
                    records.Reset();
                    context.Bindings[partPath] = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Reads one relation's part, built from a prefix plus its file name, with ThemeReader against
    /// the sheet; the path is bound only when the part is present.
    /// </summary>
    internal override void LoadThemes(SheetContext3 sheet, FilePathInfo relation)
    {
        string partPath = StringTable.GetString(-301090556) + System.IO.Path.GetFileName(relation.resolvedPath);
        ThemeReader reader = new ThemeReader(this);
        RecordStream records = OpenPart(archive, partPath, false);
        if (records != null)
        {
            reader.Read(sheet, records);
            records.Reset();
            context.Bindings[partPath] = string.Empty;
        }
    }

    /// <summary>
    /// drawing comes from the caller and is handed to QueryTableReader2; LoadVbaModules calls this
    /// with the drawing from its StringReader2.
    /// </summary>
    internal override void LoadExternalData(SheetContext3 sheet, FilePathInfo relation, object drawing)
    {
        string partPath = StringTable.GetString(-301090450) + System.IO.Path.GetFileName(relation.resolvedPath);
        QueryTableReader2 reader = new QueryTableReader2(this, drawing);
        RecordStream records = OpenPart(archive, partPath, false);
        if (records != null)
        {
            reader.ReadRecords(sheet, records);
            records.Reset();
            context.Bindings[partPath] = string.Empty;
        }
    }

    /// <summary>
    /// Reads with WorksheetRecordReader2 over sheet.Sheet and binds the path even when it is
    /// missing. It uses the same prefix as LoadVbaModules.
    /// </summary>
    internal override void LoadImages(SheetContext3 sheet, FilePathInfo relation)
    {
        string partPath = StringTable.GetString(-301090480) + System.IO.Path.GetFileName(relation.resolvedPath);
        WorksheetRecordReader2 reader = new WorksheetRecordReader2(sheet.Sheet);
        RecordStream records = OpenPart(archive, partPath, false);
        if (records != null)
        {
            reader.ReadRecords(records);
            records.Reset();
        }

        context.Bindings[partPath] = string.Empty;
    }

    /// <summary>
    /// Reads the part with StringReader2, then reads its relationship table. Every relation of one
    /// type goes to LoadExternalData with the reader's drawing, and each handled relation's
    /// rootPath is removed from the table.
    /// </summary>
    internal override void LoadVbaModules(SheetContext3 sheet, FilePathInfo relation)
    {
        string partPath = StringTable.GetString(-301090480) + System.IO.Path.GetFileName(relation.resolvedPath);
        var pngWorksheetPart = new StringReader2(this);
        var records = OpenPart(archive, partPath, false);
        if (records != null)
        {
            pngWorksheetPart.Read(sheet, records);
            records.Reset();
        }

        context.Bindings[partPath] = string.Empty;

        Hashtable pngCommentHash = null;

        var path = StringTable.GetString(-301090489) + System.IO.Path.GetFileName(relation.resolvedPath) + StringTable.GetString(-301383580);
        var commentRel = StreamHelper.OpenEntry(archive, path, true);
        if (commentRel != null)
        {
            pngCommentHash = ChartBindingResolver.ReadEntryTable(commentRel, context, path);
            commentRel.Close();
        }

        // pngCommentHash is null when the relationship file is missing, and it is passed to
        // GetEntriesByType as it stands.
        ArrayList relatedParts = ChartBindingResolver.GetEntriesByType(pngCommentHash, StringTable.GetString(-301089112));
        {
            int index = 0;
            while (index < relatedParts.Count)
            {
                var related = (FilePathInfo)relatedParts[index];
                this.LoadExternalData(sheet, related, pngWorksheetPart.GetDrawing());
                if (pngCommentHash != null)
                {
                    // Removing by rootPath keeps handled relations out of the drawing's Relations.
                    pngCommentHash.Remove(related.rootPath);
                }
                index++;
            }
        }
        // Only relations that no step handled remain, and an empty or absent table leaves
        // Relations untouched.
        if ((pngCommentHash != null) && (pngCommentHash.Count > 0))
        {
            pngWorksheetPart.GetDrawing().Relations = pngCommentHash;
        }
    }

    /// <summary>
    /// Empty override: print settings are not read here.
    /// </summary>
    internal override void LoadPrintSettings()
    {
    }

    /// <summary>
    /// Another collect-then-read step. Relations of one type from the record map are appended to
    /// context.Sheets, which is created on the first match, and each is read with a new
    /// SlicerCacheReader using the relation's file name.
    /// </summary>
    internal override void LoadCustomXml()
    {
        if (context.GetRecordMap() == null)
        {
            return;
        }

        System.Collections.IEnumerator enumerator = context.GetRecordMap().Values.GetEnumerator();
        while (enumerator.MoveNext())
        {
            FilePathInfo relation = (FilePathInfo)enumerator.Current;
            if (StringTable.GetString(-301089069).Equals(relation.relationType))
            {
                if (context.Sheets == null)
                {
                    context.Sheets = new System.Collections.ArrayList();
                }

                context.Sheets.Add(relation);

            }
        }

        // No matching relation, or no list at all, ends the step before any part is opened.
        if (context.Sheets == null || context.Sheets.Count == 0)
        {
            return;
        }

        {
            int count = context.Sheets.Count;
            for (int index = 0; index < count; index++)
            {
                FilePathInfo info = (FilePathInfo)context.Sheets[index];
                string fileName = ExtensionParser.GetFileNameOf(info.resolvedPath);
                string partPath = StringTable.GetString(-301089270) + fileName;
                RecordStream records = OpenPart(archive, partPath, false);
                if (records != null)
                {
                    SlicerCacheReader reader = new SlicerCacheReader(this);
                    reader.ReadSlicerCache(records, info.fileName);
                    records.Reset();
                    context.Bindings[partPath] = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Empty override: workbook views are not read here.
    /// </summary>
    internal override void LoadWorkbookViews()
    {
    }

    /// <summary>
    /// Empty override: defined names are not read here.
    /// </summary>
    internal override void LoadDefinedNames()
    {
    }
}
