/*
 * Keeps a paged document model in which each page (PageKey) holds a list of items (AssemblyNode),
 * and a ParameterBox cursor tracks the current page and the current item as 1-based key/value
 * pairs. A document starts either blank, from an XPS stream read into a SymbolTable, or from a PDF
 * that is converted page by page into a fixed document, serialized to memory and read back the
 * same way. Both loaded paths end in Init, which selects page 1, item 1 and loads that item. The
 * insert and remove methods shift the cursor's indices so the selection keeps naming the same
 * node, or a neighbour when the selected node is removed. Most drawing factories forward to the
 * current item's layout item together with the cursor, so the selection decides where new objects
 * belong. Saving first runs an invoker check that may call ReadDocument, then builds a package or
 * renders to a target and reports savedLength.
 */
using System.Collections.Generic;
using System.IO;
using System;

internal sealed partial class PageDocument : XpsModelBaseContainer, IDisposable
{
    /// <summary>
    /// Builds an empty document. The store and the cursor are created before InitNewDocument
    /// because the PageCollection takes the cursor. Indexing page 0 relies on that new collection
    /// holding at least one page. One item is then appended and selected.
    /// </summary>
    public PageDocument()
    {
        bindings = new Dictionary<LocalizedLayoutItem, FieldNode>();
        store = new SymbolTable();
        cursor = new ParameterBox(store);
        InitNewDocument();
        cursor.SetCurrentPage(new KeyValuePair<int, PageKey>(1, pageList.GetPages()[0]));
        // The item uses the same default sizes as AddItem. It is added with select set to true, so
        // it becomes the current item.
        AddItemAt(816f, 1056f, true);
        // Created is the only origin for which SaveToStream and SaveToWriter overwrite savedLength
        // with the size of the output.
        saveMode = DocumentOrigin.Created;
    }

    /// <summary>
    /// The file is opened read-only and shared for reading only. The stream is disposed as soon as
    /// Init returns.
    /// </summary>
    public PageDocument(string path, LoadOptions options)
    {
        bindings = new Dictionary<LocalizedLayoutItem, FieldNode>();
        using (FileStream inputStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            Init(inputStream, options);
        }
    }

    /// <summary>
    /// The caller keeps ownership of the stream, and it is not disposed here. The XPS path seeks on
    /// it, so that path needs a seekable stream.
    /// </summary>
    public PageDocument(Stream inputStream, LoadOptions options)
    {
        bindings = new Dictionary<LocalizedLayoutItem, FieldNode>();
        Init(inputStream, options);
    }

    /// <summary>
    /// The format reported by the options picks how the store is filled. Every branch that does not
    /// throw leaves store and savedLength set before the shared setup that follows the switch.
    /// </summary>
    private void Init(Stream inputStream, LoadOptions options)
    {
        switch (options.GetDocumentFormat())
        {
            case XpsDocumentFormat.Xps:
                {
                    // The stream is rewound, so a stream that was already read or written is
                    // parsed from its first byte. savedLength becomes the full input size.
                    inputStream.Seek(0, SeekOrigin.Begin);
                    store = new SymbolTable(inputStream);
                    savedLength = inputStream.Length;
                    break;
                }
            case XpsDocumentFormat.Pdf:
                {
                    // Converted keeps savedLength at the size of the converted XPS data, because
                    // later saves only overwrite it for Created.
                    saveMode = DocumentOrigin.Converted;
                    // The "as" cast turns a result of any other type into null, and that null is
                    // reported as an ArgumentException instead of a NullReferenceException.
                    PdfSourceDocument pdfDocument = new PdfFileReader().Read(inputStream) as PdfSourceDocument;
                    if (pdfDocument == null)
                    {
                        throw new ArgumentException(StringTable.GetString(408429844));
                    }
                    PdfReader reader = new PdfReader(new UriResolver(), new FileMap(), false);
                    // Each page must be a RenderItem. For a failing page the message is formatted
                    // with its 1-based number, i + 1, so the third page reports 3.
                    for (int i = 0; i < pdfDocument.GetPageCount(); i++)
                    {
                        RenderItem pdfPage = pdfDocument[i] as RenderItem;
                        if (pdfPage == null)
                        {
                            throw new ArgumentException(String.Format(StringTable.GetString(408470812), i + 1));
                        }
                        reader.ProcessPage(pdfPage);
                    }
                    // FinalizePages runs once, after every page has been processed. The resulting
                    // fixed document is serialized into memory, its length is recorded, and the
                    // stream is rewound before the SymbolTable reads it.
                    reader.FinalizePages();
                    using (MemoryStream tempStream = new MemoryStream())
                    {
                        reader.GetFixedDocument().SaveHierarchyToStream(tempStream);
                        savedLength = tempStream.Length;
                        tempStream.Seek(0, SeekOrigin.Begin);
                        store = new SymbolTable(tempStream);
                    }
                    break;
                }
            default:
                throw new ArgumentException(StringTable.GetString(408470850));
        }
        // The cursor is created only after the store exists because it is built from the store.
        // InitLoadedDocument needs both of them.
        cursor = new ParameterBox(store);
        InitLoadedDocument();

        // The loaded document must have at least one page, and its first page at least one item,
        // or these indexers fail.
        cursor.SetCurrentPage(new KeyValuePair<int, PageKey>(1, pageList.GetPages()[0]));
        cursor.SetCurrentItem(new KeyValuePair<int, AssemblyNode>(1, cursor.GetCurrentPage().Value.GetItems()[0]));

        // This loads the first item. The returned page is not needed here.
        LoadCurrentPage();
    }

    private void InitNewDocument()
    {
        pageList = new PageCollection(cursor);
    }

    private void InitLoadedDocument()
    {
        pageList = new PageCollection(store, cursor);
    }

    /// <summary>
    /// The settings are applied through the Reflector invoker, which receives this document and the
    /// settings as its two arguments.
    /// </summary>
    internal override void ApplySettings(DocumentSettings settings)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = settings;
        Reflector.GetInvoker().Execute(Reflector.GetCodeStream(), "hV[,>h:UB5", args);
    }

    /// <summary>
    /// The settings are read back through the same invoker with this document as the only argument,
    /// and the result is cast to DocumentSettings.
    /// </summary>
    internal override DocumentSettings GetSettings()
    {
        object[] args = new object[1];
        args[0] = this;
        return (DocumentSettings)Reflector.GetInvoker().Invoke(Reflector.GetCodeStream(), "hV[+nh:UB5", args);
    }

    private PageKey LoadCurrentPage()
    {
        LoadCurrentItem();
        return cursor.GetCurrentPage().Value;
    }

    /// <summary>
    /// Loads the current node with false and then returns its layout item. Every selection change
    /// that must show a different item goes through here.
    /// </summary>
    private LocalizedLayoutItem LoadCurrentItem()
    {
        cursor.GetCurrentItem().Value.Load(false);
        return cursor.GetCurrentItem().Value.GetLayoutItem();
    }

    /// <summary>
    /// Page numbers are 1-based and valid from 1 to the page count. SetActiveIndex is called even
    /// when the method returns early.
    /// </summary>
    public void SelectPage(int currentPage)
    {
        ThrowIfDisposed();

        if (currentPage < 1 || currentPage > pageList.GetPages().Count)
        {
            throw new ArgumentException(string.Format(StringTable.GetString(408470885), currentPage));
        }
        cursor.SetActiveIndex(currentPage);
        // The method returns without reloading only when the requested page is already current and
        // item 1 is selected. For example, if page 2 is current with item 3 selected,
        // SelectPage(2) still resets the selection to item 1 and loads it.
        if (cursor.GetCurrentPage().Key == currentPage && cursor.GetCurrentItem().Key == 1) return;
        cursor.SetCurrentPage(new KeyValuePair<int, PageKey>(currentPage, pageList.GetPages()[currentPage - 1]));
        cursor.SetCurrentItem(new KeyValuePair<int, AssemblyNode>(1, cursor.GetCurrentPage().Value.GetItems()[0]));
        LoadCurrentItem();
    }

    /// <summary>
    /// Item numbers are 1-based and checked against the current page only. If the requested item is
    /// already current, its layout item is returned without calling Load again.
    /// </summary>
    public LocalizedLayoutItem SelectItem(int currentItem)
    {
        ThrowIfDisposed();

        if (currentItem < 1 || currentItem > cursor.GetCurrentPage().Value.GetItems().Count)
        {
            throw new ArgumentException(string.Format(StringTable.GetString(408470912), currentItem));
        }
        cursor.SetActiveIndex(currentItem);

        if (cursor.GetCurrentItem().Key == currentItem)
        {
            return cursor.GetCurrentItem().Value.GetLayoutItem();
        }

        cursor.SetCurrentItem(new KeyValuePair<int, AssemblyNode>(currentItem, cursor.GetCurrentPage().Value.GetItems()[currentItem - 1]));
        return LoadCurrentItem();
    }

    internal PageKey CurrentPage()
    {
        return cursor.GetCurrentPage().Value;
    }

    public int CurrentPageNumber()
    {
        ThrowIfDisposed();

        return cursor.GetCurrentPage().Key;
    }

    public int CurrentItemNumber()
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Key;
    }

    public LocalizedLayoutItem CurrentItem()
    {
        ThrowIfDisposed();
        return cursor.GetCurrentItem().Value.GetLayoutItem();
    }

    /// <summary>
    /// Moves newFilePath onto oldFilePath, deleting any file already at oldFilePath first. It
    /// returns true only when the move took place. A missing source, or any exception, gives false.
    /// </summary>
    private bool TryToSwapFileIfExists(string newFilePath, string oldFilePath)
    {
        try
        {
            if (!System.IO.File.Exists(newFilePath)) return false;
            if (System.IO.File.Exists(oldFilePath))
            {
                System.IO.File.Delete(oldFilePath);
            }

            System.IO.File.Move(newFilePath, oldFilePath);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Does the same delete and move as TryToSwapFileIfExists, but lets exceptions reach the
    /// caller.
    /// </summary>
    private void SwapFiles(string newFilePath, string oldFilePath)
    {
        if (System.IO.File.Exists(oldFilePath))
        {
            System.IO.File.Delete(oldFilePath);
        }
        System.IO.File.Move(newFilePath, oldFilePath);
    }

    /// <summary>
    /// Writes through a backup. Any existing document is first moved to a temporary name built from
    /// the directory, a table string, the file name without its extension, a second table string
    /// and the extension.
    /// </summary>
    public void SaveToFile(string documentPath)
    {
        ThrowIfDisposed();

        string tmpFileName = Path.GetDirectoryName(documentPath) + StringTable.GetString(408895619) +
            Path.GetFileNameWithoutExtension(documentPath) + StringTable.GetString(408470947) + Path.GetExtension(documentPath);

        // The argument order moves the current document aside to tmpFileName. True means a backup
        // exists that can be restored.
        bool tmpFileExists = TryToSwapFileIfExists(documentPath, tmpFileName);

        try
        {
            // FileMode.Create truncates or creates the file, so a failed save leaves a partial
            // file until the backup is moved back.
            using (Stream outputStream = System.IO.File.Open(documentPath, FileMode.Create))
            {
                SaveToStream(outputStream);
            }
        }
        catch (Exception e)
        {
            // The backup is moved back over the partial output only if one was made. The stack
            // trace is then written to standard error before the exception is rethrown.
            if (tmpFileExists)
            {
                SwapFiles(tmpFileName, documentPath);
            }

            Console.Error.WriteLine(e.StackTrace);
            throw e;
        }

        // On success the backup is removed. File.Delete does nothing when no backup was made.
        System.IO.File.Delete(tmpFileName);
    }

    /// <summary>
    /// The invoker result decides whether ReadDocument walks the pages first. PackageBuilder then
    /// produces a new symbol table from this document, and that table is written to the stream.
    /// </summary>
    public void SaveToStream(Stream stream)
    {
        ThrowIfDisposed();

        object[] args = new object[1];
        args[0] = cursor;
        if (!(bool)Reflector.GetInvoker().Invoke(Reflector.GetCodeStream(), "hV[,De(E=+", args))
        {
            ReadDocument();
        }

        PackageBuilder builder = new PackageBuilder(this, new ModelSource());
        builder.Execute();
        builder.GetSymbolTable().SaveHierarchyToStream(stream);

        // Only a document created from scratch records the output size, so the stream must support
        // Length here. For loaded documents the size recorded at load time is reported.
        if (saveMode == DocumentOrigin.Created)
        {
            savedLength = stream.Length;
        }
        ProcessDocumentSaveWarnings.SaveDumpInfo(savedLength);
    }

    /// <summary>
    /// PrepareSave applies the settings to the target and may read the document. The renderer then
    /// writes to the target. savedLength follows the same rule as in SaveToStream.
    /// </summary>
    public override void SaveToWriter(RenderTarget target, SourceDocument source)
    {
        ThrowIfDisposed();

        PrepareSave(target);
        new XpsRenderer(this, target, source).Execute();
        if (saveMode == DocumentOrigin.Created)
        {
            savedLength = target.GetLength();
        }
        ProcessDocumentSaveWarnings.SaveDumpInfo(savedLength);
    }

    /// <summary>
    /// Appends every page of each listed file to this document, then renders the result to the
    /// target. Only a ZipRenderTarget is accepted, and that check comes before the disposal check.
    /// </summary>
    public void MergeToWriter(string[] paths, RenderTarget target, SourceDocument source)
    {
        if (!(target is ZipRenderTarget))
        {
            throw new ArgumentException(StringTable.GetString(408470966));
        }

        ThrowIfDisposed();

        PrepareSave(target);

        PageDocument doc;

        // pageCount starts at 1 and grows by one for each copied page. Merging files of 2 and 3
        // pages therefore reports 6.
        int pageCount = 1;
        foreach (string path in paths)
        {
            doc = new PageDocument(path);
            savedLength += doc.savedLength;
            for (int i = 1; i <= doc.PageCount(); i++)
            {
                // The selected new page comes with one blank item. Every source item is copied
                // after it. The source items belong to another cursor, so AddExistingItem clones
                // them.
                AddPage(true);
                doc.SelectPage(i);

                for (int j = 1; j <= doc.ItemCount(); j++)
                {
                    doc.SelectItem(j);
                    AddExistingItem(doc.CurrentItem(), false);
                }
                // Removing item 1 drops the blank item, leaving only the copies. RemoveItem throws
                // when the page holds a single item, so a source page without items ends the merge
                // with an exception.
                RemoveItem(1);
                pageCount++;
            }
            // Each source document is disposed once all of its pages have been copied. Its
            // savedLength has already been added to the running total.
            doc.Dispose();
        }

        new XpsRenderer(this, target, source).Execute();
        ProcessDocumentSaveWarnings.SaveDumpInfo(savedLength, pageCount);
    }

    /// <summary>
    /// Copies pages the same way as MergeToWriter, but with no page counter, and then writes the
    /// combined document with SaveToStream.
    /// </summary>
    public void MergeToStream(string[] paths, Stream outputStream)
    {
        ThrowIfDisposed();

        PageDocument doc;
        foreach (string path in paths)
        {
            doc = new PageDocument(path);
            savedLength += doc.savedLength;
            for (int i = 1; i <= doc.PageCount(); i++)
            {
                AddPage(true);
                doc.SelectPage(i);
                for (int j = 1; j <= doc.ItemCount(); j++)
                {
                    doc.SelectItem(j);
                    AddExistingItem(doc.CurrentItem(), false);
                }
                RemoveItem(1);
            }
            doc.Dispose();
        }
        SaveToStream(outputStream);
    }

    /// <summary>
    /// Pushes the document Settings to the target and the Options to the cursor. It then runs the
    /// same invoker check as SaveToStream, which may trigger ReadDocument.
    /// </summary>
    internal void PrepareSave(RenderTarget target)
    {
        target.ApplySettings(Settings);
        cursor.SetOptions(Options);
        object[] args = new object[1];
        args[0] = cursor;
        if (!(bool)Reflector.GetInvoker().Invoke(Reflector.GetCodeStream(), "hV[,De(E=+", args))
        {
            ReadDocument();
        }
    }

    /// <summary>
    /// A property value is read from the table and discarded. The page list is then reloaded from
    /// the table through the cursor.
    /// </summary>
    internal void ApplyStoreSettings(SymbolTable table)
    {
        table.GetProperties().GetValue(StringTable.GetString(408548399), StringTable.GetString(408549224), false);
        pageList.Load(cursor, table);
    }

    /// <summary>
    /// Visits pages and items by selecting each one, so each visited item is loaded and the
    /// selection is left on the last page visited.
    /// </summary>
    private void ProcessElements()
    {
        int k = 1;
        for (int i = 0; i < pageList.GetPages().Count; i++)
        {
            SelectPage(i + 1);
            for (int j = 0; j < cursor.GetCurrentPage().Value.GetItems().Count; j++)
            {
                SelectItem(j + 1);
                ProcessCurrentElements();
                // k counts processed items across all pages, but the break leaves only the inner
                // loop. For example, once the fourth item has been processed k reaches 5, so every
                // later page processes only its first item.
                k++;
                if (k > 4) break;
            }
        }
    }

    /// <summary>
    /// The walk runs between BeginUpdate and EndUpdate. The finally block ends the update even when
    /// processing throws.
    /// </summary>
    private void ReadDocument()
    {
        cursor.BeginUpdate();
        try
        {
            ProcessElements();
        }
        finally
        {
            cursor.EndUpdate();
        }
    }

    internal ParameterBox GetCursor()
    {
        return cursor;
    }

    public int PageCount()
    {
        ThrowIfDisposed();

        return pageList.GetPages().Count;
    }

    public int GetPageIndex()
    {
        ThrowIfDisposed();

        return pageList.GetIndex();
    }

    public int ItemCount()
    {
        ThrowIfDisposed();

        return cursor.GetCurrentPage().Value.GetItems().Count;
    }

    /// <summary>
    /// A missing extension gives null. An extension of another type is wrapped in a new
    /// PageExtension and stored through SetPageExtension, so the cursor and the page list both hold
    /// the wrapper.
    /// </summary>
    public PageExtension GetPageExtension()
    {
        ThrowIfDisposed();

        ExtensionBase extension = cursor.GetExtension(pageList);
        if (extension == null)
        {
            return null;
        }
        if (extension is PageExtension)
        {
            return (PageExtension)extension;
        }
        extension = new PageExtension(extension);
        SetPageExtension((PageExtension)extension);
        return (PageExtension)extension;
    }

    /// <summary>
    /// The same value is stored in two places: on the cursor keyed by the page list, and on the
    /// page list itself.
    /// </summary>
    public void SetPageExtension(PageExtension value)
    {
        ThrowIfDisposed();

        cursor.SetExtension(pageList, value);
        pageList.SetExtension(value);
    }

    /// <summary>
    /// pageNumber is 1-based and not range-checked here, so an invalid number fails in the
    /// collection indexer. Wrapping and storing work as in GetPageExtension.
    /// </summary>
    public ItemExtension GetItemExtension(int pageNumber)
    {
        ThrowIfDisposed();

        ExtensionBase extension = cursor.GetExtension(pageList.GetPages()[pageNumber - 1]);
        if (extension == null)
        {
            return null;
        }
        if (extension is ItemExtension)
        {
            return (ItemExtension)extension;
        }
        extension = new ItemExtension(extension);
        SetItemExtension(pageNumber, (ItemExtension)extension);
        return (ItemExtension)extension;
    }

    public void SetItemExtension(int pageNumber, ItemExtension value)
    {
        ThrowIfDisposed();

        cursor.SetExtension(pageList.GetPages()[pageNumber - 1], value);
        pageList.GetPages()[pageNumber - 1].SetExtension(value);
    }

    /// <summary>
    /// Both numbers are 1-based and unchecked. An extension of another type is wrapped as an
    /// ElementExtension and stored on the cursor and on the item node.
    /// </summary>
    public ElementExtension GetElementExtension(int pageNumber, int itemNumber)
    {
        ThrowIfDisposed();

        ExtensionBase extension = cursor.GetExtension(pageList.GetPages()[pageNumber - 1].GetItems()[itemNumber - 1]);
        if (extension == null)
        {
            return null;
        }
        if (extension is ElementExtension)
        {
            return (ElementExtension)extension;
        }
        extension = new ElementExtension(extension);
        SetElementExtension(pageNumber, itemNumber, (ElementExtension)extension);
        return (ElementExtension)extension;
    }

    public void SetElementExtension(int pageNumber, int itemNumber, ElementExtension value)
    {
        ThrowIfDisposed();

        cursor.SetExtension(pageList.GetPages()[pageNumber - 1].GetItems()[itemNumber - 1], value);
        pageList.GetPages()[pageNumber - 1].GetItems()[itemNumber - 1].SetExtension(value);
    }

    public PageElement GetFontAt(int index)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().GetFontAt(index);
    }

    /// <summary>
    /// The active index is set to the 1-based position the page is about to take, Count + 1,
    /// computed before Add. Selecting changes only the current page. The caller must set the
    /// current item.
    /// </summary>
    private PageKey AppendPage(PageKey page, bool select)
    {
        ThrowIfDisposed();

        cursor.SetActiveIndex(pageList.GetPages().Count + 1);
        pageList.GetPages().Add(page);
        if (select)
        {
            cursor.SetCurrentPage(new KeyValuePair<int, PageKey>(pageList.GetPages().Count, page));
        }
        return page;
    }

    public void AddPage(bool select)
    {
        AddPageWithSize(816f, 1056f, select);
    }

    /// <summary>
    /// Every new page gets exactly one item of the given size. That item is selected only when the
    /// page is, and it is not loaded here.
    /// </summary>
    public void AddPageWithSize(float height, float width, bool select)
    {
        PageKey page = AppendPage(new PageKey(), select);
        AssemblyNode item = new AssemblyNode(cursor);
        item.GetLayoutItem().SetHeight(height);
        item.GetLayoutItem().SetWidth(width);
        page.GetItems().Add(item);
        if (select)
        {
            cursor.SetCurrentItem(new KeyValuePair<int, AssemblyNode>(1, item));
        }
    }

    /// <summary>
    /// Valid positions are 1 to Count, so inserting always places a page before an existing one and
    /// never appends. The selection shifts when it sits at or after the insert point. For example,
    /// with page 3 current, inserting at 2 makes it page 4, while inserting at 4 leaves it as page
    /// 3.
    /// </summary>
    private PageKey InsertPageCore(int pageIndex, PageKey page, bool select)
    {
        ThrowIfDisposed();

        if (pageIndex < 1 || pageIndex > pageList.GetPages().Count)
        {
            throw new ArgumentException(String.Format(StringTable.GetString(408470885), pageIndex));
        }
        cursor.SetActiveIndex(pageList.GetPages().Count + 1);
        int oldSelection = cursor.GetCurrentPage().Key;
        int newSelection = oldSelection;
        if (cursor.GetCurrentPage().Key >= pageIndex)
        {
            newSelection++;
        }

        pageList.GetPages().Insert(pageIndex - 1, page);
        // Selecting sets only the current page here. InsertPage sets the current item afterwards.
        if (select)
        {
            cursor.SetCurrentPage(new KeyValuePair<int, PageKey>(pageIndex, page));
        }
        else if (oldSelection != newSelection)
        {
            cursor.SetCurrentPage(new KeyValuePair<int, PageKey>(newSelection, pageList.GetPages()[newSelection - 1]));
        }
        return page;
    }

    public void InsertPage(int pageIndex, bool select)
    {
        InsertPage(pageIndex, 816f, 1056f, select);
    }

    /// <summary>
    /// The index is validated here as well as in InsertPageCore. Afterwards the new page receives
    /// one item of the given size, and that item is selected together with the page.
    /// </summary>
    public void InsertPage(int pageIndex, float height, float width, bool select)
    {
        if (pageIndex < 1 || pageIndex > pageList.GetPages().Count)
        {
            throw new ArgumentException(String.Format(StringTable.GetString(408470885), pageIndex));
        }
        PageKey page = InsertPageCore(pageIndex, new PageKey(), select);
        AssemblyNode item = new AssemblyNode(cursor);
        item.GetLayoutItem().SetHeight(height);
        item.GetLayoutItem().SetWidth(width);
        page.GetItems().Add(item);
        if (select)
        {
            cursor.SetCurrentItem(new KeyValuePair<int, AssemblyNode>(1, item));
        }
    }

    /// <summary>
    /// Selection rules: a current page after the removed one moves down by one. A removed current
    /// page that was last gives way to the one before it. A removed current page that was not last
    /// leaves the same number, which now names the following page.
    /// </summary>
    private PageKey RemovePageCore(int index, PageKey page)
    {
        ThrowIfDisposed();

        cursor.SetActiveIndex(index);
        int oldSelection = cursor.GetCurrentPage().Key;
        int newSelection = oldSelection;
        if (oldSelection > index ||
            (oldSelection == index && index == pageList.GetPages().Count))
        {
            newSelection--;
        }
        pageList.GetPages().Remove(page);
        // For example, with 3 pages and page 1 current, removing page 3 changes nothing and
        // nothing is reloaded. With page 2 current, removing page 2 keeps number 2 but reloads
        // item 1 of the page that moved into that position.
        if (newSelection != oldSelection || index == oldSelection)
        {
            cursor.SetCurrentPage(new KeyValuePair<int, PageKey>(newSelection, pageList.GetPages()[newSelection - 1]));
            cursor.SetCurrentItem(new KeyValuePair<int, AssemblyNode>(1, cursor.GetCurrentPage().Value.GetItems()[0]));
            LoadCurrentItem();
        }
        return page;
    }

    /// <summary>
    /// The last remaining page cannot be removed, so a current page always exists.
    /// </summary>
    public void RemovePage(int index)
    {
        if (pageList.GetPages().Count == 1)
        {
            throw new ArgumentException(StringTable.GetString(408471010));
        }
        if (index < 1 || index > pageList.GetPages().Count)
        {
            throw new ArgumentException(String.Format(StringTable.GetString(408470885), index));
        }
        RemovePageCore(index, pageList.GetPages()[index - 1]);
    }

    /// <summary>
    /// Appends to the current page. The active index is the new item's 1-based position, computed
    /// before Add.
    /// </summary>
    private AssemblyNode AppendItem(AssemblyNode item, bool select)
    {
        ThrowIfDisposed();

        cursor.SetActiveIndex(cursor.GetCurrentPage().Value.GetItems().Count + 1);
        cursor.GetCurrentPage().Value.GetItems().Add(item);
        if (select)
        {
            cursor.SetCurrentItem(new KeyValuePair<int, AssemblyNode>(cursor.GetCurrentPage().Value.GetItems().Count, item));
        }
        return item;
    }

    public LocalizedLayoutItem AddItem(bool select)
    {
        return AddItemAt(816f, 1056f, select);
    }

    public LocalizedLayoutItem AddItemAt(float height, float width, bool select)
    {
        LocalizedLayoutItem item = AppendItem(new AssemblyNode(cursor), select).GetLayoutItem();
        item.SetHeight(height);
        item.SetWidth(width);
        return item;
    }

    /// <summary>
    /// An item from this cursor gets a new node that wraps the same layout item. An item from
    /// another cursor has its parent container cloned for this cursor before it is appended.
    /// </summary>
    public LocalizedLayoutItem AddExistingItem(LocalizedLayoutItem item, bool select)
    {
        AssemblyNode node;
        if (item.Owner == cursor)
        {
            node = new AssemblyNode(cursor, item);
        }
        else
        {
            node = item.GetParentContainer().CloneFor(cursor);
        }
        return AppendItem(node, select).GetLayoutItem();
    }

    public LocalizedLayoutItem DuplicateItem(LocalizedLayoutItem item)
    {
        ThrowIfDisposed();

        if (cursor.GetCurrentPage().Value.GetItems().Count == 1)
        {
            throw new ArgumentException(StringTable.GetString(408484360));
        }
        item.ReleaseBrushes(false);
        return RemoveItemCore(cursor.GetCurrentPage().Value.GetItems().IndexOf(item.GetParentContainer()) + 1, item.GetParentContainer()).GetLayoutItem();
    }

    /// <summary>
    /// Works like InsertPageCore but for items on the current page. A selected item at or after the
    /// insert point moves up by one, so selected item 2 becomes item 3 when a new item is inserted
    /// at 1 or 2.
    /// </summary>
    private AssemblyNode InsertItemCore(int index, AssemblyNode item, bool select)
    {
        ThrowIfDisposed();

        if (index < 1 || index > cursor.GetCurrentPage().Value.GetItems().Count)
        {
            throw new ArgumentException(String.Format(StringTable.GetString(408470912), index));
        }
        cursor.SetActiveIndex(cursor.GetCurrentPage().Value.GetItems().Count + 1);
        int oldSelection = cursor.GetCurrentItem().Key;
        int newSelection = oldSelection;
        if (oldSelection >= index)
        {
            newSelection++;
        }

        cursor.GetCurrentPage().Value.GetItems().Insert(index - 1, item);
        if (select)
        {
            cursor.SetCurrentItem(new KeyValuePair<int, AssemblyNode>(index, item));
        }
        else if (oldSelection != newSelection)
        {
            cursor.SetCurrentItem(new KeyValuePair<int, AssemblyNode>(newSelection, cursor.GetCurrentPage().Value.GetItems()[newSelection - 1]));
        }
        return item;
    }

    public LocalizedLayoutItem InsertItem(int index, bool select)
    {
        return InsertItemAt(index, 816f, 1056f, select);
    }

    public LocalizedLayoutItem InsertItemAt(int index, float height, float width, bool select)
    {
        if (index < 1 || index > cursor.GetCurrentPage().Value.GetItems().Count)
        {
            throw new ArgumentException(String.Format(StringTable.GetString(408470912), index));
        }
        LocalizedLayoutItem item = InsertItemCore(index, new AssemblyNode(cursor), select).GetLayoutItem();
        item.SetHeight(height);
        item.SetWidth(width);
        return item;
    }

    /// <summary>
    /// Chooses the node the same way as AddExistingItem, then inserts it at the 1-based index,
    /// which InsertItemCore validates.
    /// </summary>
    public LocalizedLayoutItem InsertExistingItem(int index, LocalizedLayoutItem item, bool select)
    {
        AssemblyNode node;
        if (item.Owner == cursor)
        {
            node = new AssemblyNode(cursor, item);
        }
        else
        {
            node = item.GetParentContainer().CloneFor(cursor);
        }
        return InsertItemCore(index, node, select).GetLayoutItem();
    }

    /// <summary>
    /// Uses the same selection rules as RemovePageCore, applied to items. Whenever the selection
    /// moves, or the selected item itself is removed, the item now at that position is selected and
    /// loaded.
    /// </summary>
    private AssemblyNode RemoveItemCore(int index, AssemblyNode item)
    {
        ThrowIfDisposed();

        cursor.SetActiveIndex(index);
        int oldSelection = cursor.GetCurrentItem().Key;
        int newSelection = oldSelection;
        if (oldSelection > index ||
            (oldSelection == index && index == cursor.GetCurrentPage().Value.GetItems().Count))
        {
            newSelection--;
        }
        cursor.GetCurrentPage().Value.GetItems().Remove(item);
        if (newSelection != oldSelection || index == oldSelection)
        {
            cursor.SetCurrentItem(new KeyValuePair<int, AssemblyNode>(newSelection, cursor.GetCurrentPage().Value.GetItems()[newSelection - 1]));
            LoadCurrentItem();
        }
        return item;
    }

    /// <summary>
    /// A page must keep at least one item, so removing the only one throws. The removed node's
    /// layout item is returned to the caller.
    /// </summary>
    public LocalizedLayoutItem RemoveItem(int index)
    {
        if (cursor.GetCurrentPage().Value.GetItems().Count == 1)
        {
            throw new ArgumentException(StringTable.GetString(408484360));
        }
        if (index < 1 || index > cursor.GetCurrentPage().Value.GetItems().Count)
        {
            throw new ArgumentException(String.Format(StringTable.GetString(408470912), index));
        }
        return RemoveItemCore(index, cursor.GetCurrentPage().Value.GetItems()[index - 1]).GetLayoutItem();
    }

    /// <summary>
    /// These factories act on the current item's layout item, so what they create belongs to
    /// whichever page and item are selected when they are called.
    /// </summary>
    public EdgeModeShape GetTextBox()
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().GetTextBox(cursor);
    }

    public StrokeStyledShape GetImageBox(PathGeometry geometry)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().GetImageBox(cursor, geometry);
    }

    public FieldNode AddFieldNode(string fontFamily, float fontSize, System.Drawing.FontStyle fontStyle, float originX, float originY, string text)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().AddFieldNode(cursor, fontFamily, fontSize, fontStyle, originX, originY, text);
    }

    public FieldNode AddFieldNode(FontResource font, float fontSize, float originX, float originY, string text)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().AddFieldNode(cursor, font, fontSize, originX, originY, text);
    }

    public AttributeNode CreateAttributeNode(float m11, float m12, float m21, float m22, float offsetX, float offsetY)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateAttributeNode(cursor, m11, m12, m21, m22, offsetX, offsetY);
    }

    public PathGeometry CreatePathGeometry()
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreatePathGeometry(cursor);
    }

    public PathGeometry CreatePathGeometry(List<ShapeElement> shapes)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreatePathGeometry(cursor, shapes);
    }

    public PathGeometry CreatePathGeometry(string geometry)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreatePathGeometry(cursor, geometry);
    }

    public ShapeElement CreateShapeElement(System.Drawing.PointF startPoint, bool isClosed)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateShapeElement(cursor, startPoint, isClosed);
    }

    public ShapeElement CreateShapeElement(System.Drawing.PointF startPoint, List<ChildNode> children, bool isClosed)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateShapeElement(cursor, startPoint, children, isClosed);
    }

    public ArcSegment CreateArcSegment(System.Drawing.PointF point, System.Drawing.SizeF size, float rotationAngle, bool isLargeArc, Aspose.Page.XPS.XpsModel.XpsSweepDirection sweepDirection, bool isStroked)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateArcSegment(cursor, point, size, rotationAngle, isLargeArc, sweepDirection, isStroked);
    }

    public ClipNode CreateClipNode(System.Drawing.PointF[] points, bool isStroked)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateClipNode(cursor, points, isStroked);
    }

    public PartSnapshot CreatePartSnapshot(System.Drawing.PointF[] points, bool isStroked)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreatePartSnapshot(cursor, points, isStroked);
    }

    public ConstantNode CreateConstantNode(System.Drawing.PointF[] points, bool isStroked)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateConstantNode(cursor, points, isStroked);
    }

    public TypeReferenceNode CreateTypeReferenceNode(ColorValue color)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateTypeReferenceNode(cursor, color);
    }

    public TypeReferenceNode CreateTypeReferenceNode(System.Drawing.Color color)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateTypeReferenceNode(cursor, color);
    }

    public BrushSegment CreateBrushSegment(ColorValue color, float offset)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateBrushSegment(cursor, color, offset);
    }

    public BrushSegment CreateBrushSegment(System.Drawing.Color color, float offset)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateBrushSegment(color, offset);
    }

    public GroupNode CreateGroupNode(List<BrushSegment> segments, System.Drawing.PointF startPoint, System.Drawing.PointF endPoint)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateGroupNode(cursor, segments, startPoint, endPoint);
    }

    public GroupNode CreateGroupNode(System.Drawing.PointF startPoint, System.Drawing.PointF endPoint)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateGroupNode(cursor, startPoint, endPoint);
    }

    public BlockNode CreateBlockNode(List<BrushSegment> segments, System.Drawing.PointF center, System.Drawing.PointF origin, float radiusX, float radiusY)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateBlockNode(cursor, segments, center, origin, radiusX, radiusY);
    }

    public BlockNode CreateBlockNode(System.Drawing.PointF center, System.Drawing.PointF origin, float radiusX, float radiusY)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateBlockNode(cursor, center, origin, radiusX, radiusY);
    }

    public StatementNode CreateStatementNode(PageElement element, System.Drawing.RectangleF viewbox, System.Drawing.RectangleF viewport)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateStatementNode(cursor, element, viewbox, viewport);
    }

    public ResourcePart CreateResourcePart(ImageResource image, System.Drawing.RectangleF viewbox, System.Drawing.RectangleF viewport)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateResourcePart(cursor, image, viewbox, viewport);
    }

    public ResourcePart CreateResourcePart(string imagePath, System.Drawing.RectangleF viewbox, System.Drawing.RectangleF viewport)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateResourcePart(cursor, imagePath, viewbox, viewport);
    }

    public ColorValue CreateColor(System.Drawing.Color color)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateColor(color);
    }

    public ColorValue CreateColor(int alpha, int red, int green, int blue)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateColor(alpha, red, green, blue);
    }

    public ColorValue CreateColor(int red, int green, int blue)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateColor(red, green, blue);
    }

    public ColorValue CreateColor(float alpha, float red, float green, float blue)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateColor(alpha, red, green, blue);
    }

    public ColorValue CreateColor(float red, float green, float blue)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateColor(red, green, blue);
    }

    public ColorValue CreateColor(string profilePath, float[] components)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateColor(cursor, profilePath, components);
    }

    public ColorValue CreateColor(ColorProfile profile, float[] components)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateColor(cursor, profile, components);
    }

    public ImageResource CreateImage(string path)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateImage(cursor, path);
    }

    public ImageResource CreateImage(Stream stream)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateImage(cursor, stream);
    }

    public ColorProfile CreateColorProfile(string path)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateColorProfile(cursor, path);
    }

    public ColorProfile CreateColorProfile(Stream stream)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateColorProfile(cursor, stream);
    }

    public FontResource CreateFont(string fontFamily, System.Drawing.FontStyle fontStyle)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateFont(cursor, fontFamily, fontStyle);
    }

    public FontResource CreateFont(Stream stream)
    {
        ThrowIfDisposed();

        return cursor.GetCurrentItem().Value.GetLayoutItem().CreateFont(cursor, stream);
    }

    /// <summary>
    /// Records are grouped per current page in the cursor's dictionary. A page's list is created
    /// and registered the first time a record is added for it.
    /// </summary>
    public void AddRecord(string description, int level, RenderElement target)
    {
        ThrowIfDisposed();

        ElementRecord record = new ElementRecord(description, level, target);
        IList<ElementRecord> records = null;
        if (!cursor.GetRecords().TryGetValue(cursor.GetCurrentPage().Value, out records))
        {
            Dictionary<PageKey, IList<ElementRecord>> dictionary = cursor.GetRecords();
            PageKey value = cursor.GetCurrentPage().Value;
            List<ElementRecord> list = new List<ElementRecord>();
            records = list;
            dictionary.Add(value, list);
        }
        records.Add(record);
        // A NamedElement target adds two references to the current item: the record under
        // ResourceDictionary, and the element's target under PartResources.
        if (target is NamedElement)
        {
            cursor.GetCurrentItem().Value.AddReference(record, CallType.ResourceDictionary, true);
            cursor.GetCurrentItem().Value.AddReference(((NamedElement)target).GetTarget(), CallType.PartResources, true);
        }
    }

    /// <summary>
    /// Most public members call this first. Once disposed is set, they throw
    /// InvalidOperationException.
    /// </summary>
    private void ThrowIfDisposed()
    {
        if (!disposed) return;
        throw new InvalidOperationException(StringTable.GetString(408484420));
    }
}
