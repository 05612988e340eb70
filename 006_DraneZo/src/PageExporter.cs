/*
 * Exports a document's pages in one of two ways. Refresh drains a queued pool and writes each page
 * into a bounded cache; ExportAll walks the document's own page list into a PageBatch. Both call
 * TryWriteArtifact for each page, which asks TryPersistArtifact whether to stop, skip or write,
 * and a shared pageCounter decides exclusion. Refresh requires SetCollection and SetEntries to be
 * called first.
 */
using DraneZo;
using System;
using System.Collections.Generic;

internal sealed class PageExporter : ICollectionHolder<SizedItem>, IBufferPool<SizedItem>
{
    private readonly Document document;
    private readonly UnifiedSaveOptions options;
    private readonly List<SizedItem> pages;
    private int pageCounter;
    private QueuedPool<SizedItem> collection;
    private BoundedCache<SizedItem> entries;

    internal PageExporter(Document document, UnifiedSaveOptions options)
    {
        this.document = document;
        this.options = options;
        pages = this.document.GetPageItems() == null ? null : new List<SizedItem>((IEnumerable<SizedItem>)this.document.GetPageItems());
    }

    internal int GetPageCounter()
    {
        return pageCounter;
    }

    public QueuedPool<SizedItem> GetCollection()
    {
        return collection;
    }

    public void SetCollection(QueuedPool<SizedItem> a)
    {
        collection = a;
    }

    public BoundedCache<SizedItem> GetEntries()
    {
        return entries;
    }

    public void SetEntries(BoundedCache<SizedItem> a)
    {
        entries = a;
    }

    public int Order()
    {
        return 1;
    }

    public void OnPageSaved(int a)
    {
    }

    public void Refresh()
    {
        IList<int> targetPageNumbers;
        KeyValuePair<int, SizedItem> valuePair;

        if (collection == null)
            throw new ArgumentException(StringDecoder2.GetString(1581224717));

        if (entries == null)
            throw new ArgumentException(StringDecoder2.GetString(1581224749));

        try
        {
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
            targetPageNumbers = GetSelectedPages();

            // The loop stops on a key of -1, a null page or a stop result; excluded pages let it
            // continue.
            while (true)
            {
                valuePair = collection.TakeNext();

                if (valuePair.Key == -1)
                    break;

                if (valuePair.Value == null)
                    break;

                if (!TryWriteArtifact(valuePair.Key, valuePair.Value, targetPageNumbers, null))
                    break;
            }
        }
        catch (Exception exception)
        {
            entries.OnError(exception);
        }
        finally
        {
            // The cache is closed even after an exception has been handed to OnError.
            entries.Close();
            TraceLog.WriteEntry(StringDecoder2.GetString(1581165370), this);
        }
    }

    internal PdfConversionHelper.PageBatch ExportAll()
    {
        pageCounter = 0;
        var targetPageNumbers = GetSelectedPages();
        var result = new PdfConversionHelper.PageBatch();

        // Resetting the counter above restarts numbering for each export. Page i comes from index
        // i - 1, and the loop body is empty because the condition stops at the first false result.
        for (int i = 1; i <= pages.Count && TryWriteArtifact(i, pages[i - 1], targetPageNumbers, result); i++)
        {
        }

        return result;
    }

    internal IList<int> GetSelectedPages()
    {
        // A copy of the explicit page list is used only when the options implement IPageSetOptions
        // and supply one. Otherwise null is passed to validation and returned.
        var list = options is IPageSetOptions && ((IPageSetOptions)options).ExplicitListOfSavedPages != null ? new List<int>(((IPageSetOptions)options).ExplicitListOfSavedPages) : null;

        PdfPageSaver.ValidatePageList(list, document);

        return list;
    }

    private bool TryWriteArtifact(int pageNumber, SizedItem resource, IList<int> targetPageNumbers, PdfConversionHelper.PageBatch collector)
    {
        int persistenceStatus = TryPersistArtifact(targetPageNumbers);

        switch (persistenceStatus)
        {
            case -1:
                return false;
            case 0:
                return true;
        }

        if (collector == null)
            entries.Write(new AnnotationId(pageNumber), resource, string.Format(StringDecoder2.GetString(1581165515), (object)pageNumber), this);
        else
            collector.Add(resource);

        return true;
    }

    private int TryPersistArtifact(IList<int> targetPageNumbers)
    {
        var nextPageNumber = pageCounter + 1;
        var nextPage = document;

        // A true result from this first check stops the export before the counter moves.
        if ((bool)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetInstance(), ".qi[5Ci+&t", (object)nextPage, nextPageNumber))
            return -1;

        // Because of the post-increment, the document-level check runs only on the first call.
        // pageCounter then holds the 1-based count of pages seen.
        if (pageCounter++ == 0)
        {
            if (!(bool)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetInstance(), "?>+(hCi+''", (object)document))
                return -1;
        }

        // 0 skips the page and 1 writes it. Exclusion is decided on the running count, not on the
        // queue key.
        return PdfPageSaver.IsPageExcluded(pageCounter, targetPageNumbers) ? 0 : 1;
    }
}
