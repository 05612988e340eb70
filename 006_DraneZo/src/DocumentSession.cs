/*
 * Holds the per-document state used to load and save a binary document package. That state is a
 * shared string table on which the body, table and font writers are built, a style table, optional
 * parts read from offsets in the package's document index, and bookmark bookkeeping. LoadPackage
 * fills the writers and parts from a source. SavePackage writes them back after turning queued
 * bookmark ids into named bookmarks, and ReleaseParts drops the references to all parts and
 * tables. FlushParts and ReleaseBookmark pair a mark-pending step with a commit step across the
 * string table and the body and table writers.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class DocumentSession
{
    private ParagraphRunIndex bodyWriter;
    private SampleIndex tableWriter;
    private BlockIndex fontWriter;
    private Container stringTable;
    private BlipCollection styleTable;
    private DocumentSaver2 package;
    private RecordTable4 numberingPart;
    private EntryTable3 settingsPart;
    private RecordTable3 headerPart;
    private DocumentPart documentPart;
    private DocumentSaveSettings parentBuilder;
    private List<BookmarkInfo> bookmarks;
    /// <summary>
    /// Groups BookmarkInfo entries by bookmark id; a generated bookmark puts its start and then its
    /// end into the same list.
    /// </summary>
    private Dictionary<long, List<BookmarkInfo>> bookmarksById;
    private ListRecord3 bookmarkTable;
    private LongListWrapper bookmarkPositions;
    private StringListRecord bookmarkNamesPart;
    private ListRecord commentsPart;
    /// <summary>
    /// Queue of ids still to become bookmarks: AddPendingBookmarks consumes and clears it, and
    /// ReleaseBookmark removes the oldest.
    /// </summary>
    private List<long> bookmarkIds = new List<long>();

    public DocumentSession(DocumentSaveSettings settings) : this()
    {
        parentBuilder = settings;
    }

    public DocumentSession()
    {
        // The string table is created first because the body, table and font writers take it in
        // their constructors.
        stringTable = new Container();
        bodyWriter = new ParagraphRunIndex(stringTable);
        tableWriter = new SampleIndex(stringTable);
        styleTable = new BlipCollection();
        fontWriter = new BlockIndex(stringTable);
        bookmarks = new List<BookmarkInfo>();
        bookmarksById = new Dictionary<long, List<BookmarkInfo>>();
    }

    internal Dictionary<long, List<BookmarkInfo>> GetBookmarksById()
    {
        return bookmarksById;
    }

    internal DocumentSaveSettings GetParentBuilder()
    {
        return parentBuilder;
    }

    public DocumentPart GetDocumentPart()
    {
        return documentPart;
    }

    public void SetDocumentPart(DocumentPart value)
    {
        documentPart = value;
    }

    public ListRecord GetCommentsPart()
    {
        return commentsPart;
    }

    public void SetCommentsPart(ListRecord value)
    {
        commentsPart = value;
    }

    public StringListRecord GetBookmarkNamesPart()
    {
        return bookmarkNamesPart;
    }

    public void SetBookmarkNamesPart(StringListRecord value)
    {
        bookmarkNamesPart = value;
    }

    public EntryTable3 GetSettingsPart()
    {
        return settingsPart;
    }

    public void SetSettingsPart(EntryTable3 value)
    {
        settingsPart = value;
    }

    public RecordTable3 GetHeaderPart()
    {
        return headerPart;
    }

    public void SetHeaderPart(RecordTable3 value)
    {
        headerPart = value;
    }

    public RecordTable4 GetNumberingPart()
    {
        return numberingPart;
    }

    public void SetNumberingPart(RecordTable4 value)
    {
        numberingPart = value;
    }

    public DocumentSaver2 GetPackage()
    {
        return package;
    }

    public void SetPackage(DocumentSaver2 value)
    {
        package = value;
    }

    internal void FlushParts()
    {
        stringTable.ckkg();
        bodyWriter.MarkPending();
        tableWriter.MarkPending();
    }

    /// <summary>
    /// Commits what FlushParts marked and drops the oldest queued bookmark id. List.RemoveAt(0)
    /// throws when the queue is empty, so an id must be queued first.
    /// </summary>
    internal void ReleaseBookmark()
    {
        stringTable.ckkh();
        bodyWriter.CommitPending();
        tableWriter.CommitPending();
        bookmarkIds.RemoveAt(0);
    }

    public ParagraphRunIndex GetBodyWriter()
    {
        return bodyWriter;
    }

    public SampleIndex GetTableWriter()
    {
        return tableWriter;
    }

    public BlockIndex GetFontWriter()
    {
        return fontWriter;
    }

    public Container GetStringTable()
    {
        return stringTable;
    }

    public BlipCollection GetStyleTable()
    {
        return styleTable;
    }

    /// <summary>
    /// Loads only the string table, writers and style table from source, in the same order as
    /// LoadPackage, without reading any of the parts.
    /// </summary>
    public void AttachPackage(DocumentSaver2 source)
    {
        package = source;
        stringTable.ckks(source);
        bodyWriter.ReadPages(source);
        tableWriter.Load(source);
        styleTable.ReadFrom(source);
        fontWriter.Load(source);
    }

    public void LoadPackage(DocumentSaver2 source)
    {
        package = source;
        stringTable.ckks(source);
        bodyWriter.ReadPages(source);
        tableWriter.Load(source);
        styleTable.ReadFrom(source);
        fontWriter.Load(source);
        // Each part sits at its own offset in the one content stream, so the stream is
        // re-positioned before every read; the previous read leaves it elsewhere.
        headerPart = new RecordTable3();
        source.GetContentReader().BaseStream.Seek(source.GetDocumentIndex().aetv, SeekOrigin.Begin);
        headerPart.ReadFrom(source.GetContentReader());
        // Comments, both bookmark records, the bookmark positions, numbering and settings are read
        // only when their paired index field (aeva, aevk, aevm, aevo, aezk, aezm) is positive;
        // otherwise the field keeps its prior value. The header and document parts are always
        // read.
        if (source.GetDocumentIndex().aeva > 0L)
        {
            source.GetContentReader().BaseStream.Seek(source.GetDocumentIndex().aeuz, SeekOrigin.Begin);
            // aeva is passed to the constructor before the read, as aevm and aevo are for the
            // other list parts.
            commentsPart = new ListRecord(source.GetDocumentIndex().aeva);
            commentsPart.ReadFrom(source.GetContentReader());
        }
        if (source.GetDocumentIndex().aevk > 0L)
        {
            source.GetContentReader().BaseStream.Seek(source.GetDocumentIndex().aevj, SeekOrigin.Begin);
            bookmarkNamesPart = new StringListRecord();
            bookmarkNamesPart.ReadFrom(source.GetContentReader());
        }
        if (source.GetDocumentIndex().aevm > 0L)
        {
            source.GetContentReader().BaseStream.Seek(source.GetDocumentIndex().aevl, SeekOrigin.Begin);
            bookmarkTable = new ListRecord3(source.GetDocumentIndex().aevm);
            bookmarkTable.ReadFrom(source.GetContentReader());
        }
        if (source.GetDocumentIndex().aevo > 0L)
        {
            source.GetContentReader().BaseStream.Seek(source.GetDocumentIndex().aevn, SeekOrigin.Begin);
            bookmarkPositions = new LongListWrapper(source.GetDocumentIndex().aevo);
            bookmarkPositions.ReadFrom(source.GetContentReader());
        }
        if (source.GetDocumentIndex().aezk > 0L)
        {
            numberingPart = new RecordTable4();
            source.GetContentReader().BaseStream.Seek(source.GetDocumentIndex().aezj, SeekOrigin.Begin);
            numberingPart.ReadFrom(source.GetContentReader());
        }
        if (source.GetDocumentIndex().aezm > 0L)
        {
            settingsPart = new EntryTable3();
            source.GetContentReader().BaseStream.Seek(source.GetDocumentIndex().aezl, SeekOrigin.Begin);
            settingsPart.ReadFrom(source.GetContentReader());
        }
        documentPart = new DocumentPart();
        source.GetContentReader().BaseStream.Seek(source.GetDocumentIndex().aewd, SeekOrigin.Begin);
        documentPart.ReadFrom(source.GetContentReader());
    }

    internal void ApplyPageSetup(MetricsVisitor metrics)
    {
        // Does nothing until a document part is loaded or set. The block count below is cast to
        // short, keeping only its low 16 bits.
        if (documentPart == null)
        {
            return;
        }
        documentPart.GetOwner().gkyj().dmax((short)metrics.GetBlockCount());
        documentPart.GetOwner().gkyj().dmbb(metrics.GetSectionCount());
        documentPart.GetOwner().gkyj().dmaz(metrics.GetLineCount());
        documentPart.GetOwner().gkyj().dmbd(metrics.GetWordCount());
        documentPart.GetOwner().gkyj().dmbf(metrics.GetCharCount());
        // The record count is characters plus spaces: 100 characters and 20 spaces give 120.
        documentPart.RecordCount = metrics.GetCharCount() + metrics.GetSpaceCount();
    }

    public List<long> GetBookmarkIds()
    {
        return bookmarkIds;
    }

    /// <summary>
    /// Creates the three bookmark parts even when no ids are queued, so SavePackage finds them
    /// non-null.
    /// </summary>
    private void AddPendingBookmarks()
    {
        if (bookmarkNamesPart == null)
        {
            bookmarkNamesPart = new StringListRecord();
        }
        if (bookmarkTable == null)
        {
            bookmarkTable = new ListRecord3();
        }
        if (bookmarkPositions == null)
        {
            bookmarkPositions = new LongListWrapper();
        }
        for (int i = 0; i < bookmarkIds.Count; i++)
        {
            // Names number on from the existing name count: with 2 names already stored, the next
            // bookmark gets the fixed prefix followed by 3.
            int number = bookmarkNamesPart.GetEntries().Count + 1;
            bookmarkNamesPart.GetEntries().Add(StringDecoder2.GetString(1580726288) + number.ToString());
            BinaryRecord record = new BinaryRecord();
            // The record id is the child count before adding, so records are numbered 0, 1, 2 in
            // insertion order.
            record.SetRecordId((ushort)bookmarkTable.GetChildren().Count);
            bookmarkTable.GetChildren().Add((BinaryRecord10)record);
            bookmarkTable.GetIds().Add(bookmarkIds[i]);
            bookmarkPositions.GetValues().Add(bookmarkIds[i]);
            // The start and end entries share the name and id, so bookmarksById gets both in one
            // list.
            BookmarkInfo start = new BookmarkInfo();
            start.SetName(StringDecoder2.GetString(1580726288) + number.ToString());
            start.SetBookmarkId(bookmarkIds[i]);
            start.SetKind(Aspose.Doc.DocumentModel.BookmarkType.Start);
            AddBookmark(start);
            BookmarkInfo end = new BookmarkInfo();
            end.SetName(StringDecoder2.GetString(1580726288) + number.ToString());
            end.SetBookmarkId(bookmarkIds[i]);
            end.SetKind(Aspose.Doc.DocumentModel.BookmarkType.End);
            AddBookmark(end);
        }
        // One trailing ckkf() value follows the new ids in both the table and the position list,
        // added once per call rather than once per id.
        if (bookmarkIds.Count > 0)
        {
            bookmarkTable.GetIds().Add(stringTable.ckkf());
            bookmarkPositions.GetValues().Add(stringTable.ckkf());
        }
        // Clearing the queue makes a second call add nothing.
        bookmarkIds.Clear();
    }

    /// <summary>
    /// Appends to the list for this id, creating the list on first use.
    /// </summary>
    private void AddBookmark(BookmarkInfo bookmark)
    {
        if (bookmarksById.ContainsKey(bookmark.GetBookmarkId()))
        {
            bookmarksById[bookmark.GetBookmarkId()].Add(bookmark);
            return;
        }
        bookmarksById.Add(bookmark.GetBookmarkId(), new List<BookmarkInfo>() { bookmark });
    }

    public void SavePackage(DocumentSaver2 target, bool includeBookmarks)
    {
        stringTable.ckkn(target);
        // Runs before the includeBookmarks check, so queued ids are turned into bookmarks and
        // cleared even when the bookmark parts are not written.
        AddPendingBookmarks();
        if (includeBookmarks)
        {
            if (commentsPart != null)
            {
                // When records and longs have equal counts, one ckkf() value is appended so longs
                // holds one more entry than records. A part already in that shape is left alone.
                if (commentsPart.GetRecords().Count == commentsPart.GetLongs().Count)
                {
                    commentsPart.GetLongs().Add(stringTable.ckkf());
                }
                target.RecordObject(commentsPart);
            }
            if (bookmarkNamesPart != null)
            {
                target.RecordObject(bookmarkNamesPart);
            }
            if (bookmarkTable != null)
            {
                target.RecordObject(bookmarkTable);
            }
            if (bookmarkPositions != null)
            {
                target.RecordObject(bookmarkPositions);
            }
        }
        if (numberingPart != null)
        {
            target.RecordObject(numberingPart);
        }
        if (settingsPart != null)
        {
            target.RecordObject(settingsPart);
        }
        // The table, body, style and font data are written after the optional parts, ending with
        // the table writer's index table.
        tableWriter.WriteRecords(target);
        bodyWriter.WriteFkpPages(target);
        styleTable.WriteTo(target);
        fontWriter.Save(target);
        tableWriter.GetIndexTable().fzef(target);
    }

    internal void ReleaseParts()
    {
        bodyWriter = null;
        tableWriter = null;
        fontWriter = null;
        stringTable = null;
        styleTable = null;
        package = null;
        numberingPart = null;
        settingsPart = null;
        headerPart = null;
        documentPart = null;
        parentBuilder = null;
        bookmarks.Clear();
        bookmarks = null;
        bookmarksById.Clear();
        bookmarksById = null;
        bookmarkTable = null;
        bookmarkPositions = null;
        bookmarkNamesPart = null;
        commentsPart = null;
    }
}
