/*
 * Walks the pages of a DraneZo.Document and decides, page by page, whether each one is emitted,
 * skipped or ends the run. Pages come from one of two sources. Reset takes them from an
 * IndexedPageQueue set through SetStore and pushes them one at a time to an IFrameSink set through
 * SetCache. CollectPages takes them from the list copied in the constructor and gathers them into
 * a PageBatch. Both paths go through ProcessPage and CheckPage, whose verdict depends on the
 * shared pageCount field, on two script checks and on the explicit page list built by
 * GetExplicitPageNumbers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using DraneZo;

internal sealed class PageSaver : IRepository2<ResizableBox>, IBoundedCounter<ResizableBox>
{
    private readonly DraneZo.Document document;
    private readonly DraneZo.UnifiedSaveOptions options;
    private readonly System.Collections.Generic.List<ResizableBox> pages;
    /// <summary>
    /// Number of pages CheckPage has judged so far; right after its increment it is the number of
    /// the page being judged. Only CollectPages sets it back to zero.
    /// </summary>
    private int pageCount = 0;
    /// <summary>
    /// Source for Reset. Both this field and sink must be set before Reset runs, or it throws
    /// ArgumentException.
    /// </summary>
    private IndexedPageQueue<ResizableBox> store = null;
    private IFrameSink<ResizableBox> sink = null;

    internal PageSaver(DraneZo.Document document, DraneZo.UnifiedSaveOptions options)
    {
        this.document = document;
        this.options = options;
        // Copies the document's page list, so CollectPages indexes a list of its own. The field
        // stays null when hdqu returns null, and CollectPages needs it non-null.
        this.pages = document.hdqu() == null ? null : new System.Collections.Generic.List<ResizableBox>(document.hdqu());
    }

    internal int CurrentPage()
    {
        return this.pageCount;
    }

    public IndexedPageQueue<ResizableBox> GetStore()
    {
        return this.store;
    }


    public void SetStore(IndexedPageQueue<ResizableBox> value)
    {
        this.store = value;
    }

    public IFrameSink<ResizableBox> GetCache()
    {
        return this.sink;
    }

    public void SetCache(IFrameSink<ResizableBox> value)
    {
        this.sink = value;
    }

    public int GetCount()
    {
        return 1;
    }


    public void SetCount(int pageNumber)
    {}

    public void Reset()
    {
        if (this.store == null)
        {
            throw new System.ArgumentException(StringTable5.Lookup(-844221309));
        }

        if (this.sink == null)
        {
            throw new System.ArgumentException(StringTable5.Lookup(-844221277));
        }

        try
        {
            TraceLog.Write(StringTable5.Lookup(-844750591), this);
            // Built once per run and shared by every CheckPage call in the loop.
            System.Collections.Generic.IList<int> pageSetOptions = this.GetExplicitPageNumbers();

            System.Collections.Generic.KeyValuePair<int, ResizableBox> pair;
            while (true)
            {
                pair = this.store.__n0477f58692bb191d562d8d71();
                // A key of -1 or a null page marks the end of the store; either one ends the loop.
                if (pair.Key == -1)
                {
                    break;
                }

                if (pair.Value == null)
                {
                    break;
                }

                // The page number here is the store's key. No batch is passed, so accepted pages
                // go to the sink.
                if (!this.ProcessPage(pair.Key, pair.Value, pageSetOptions, null))
                {
                    break;
                }
            }
        }
        catch (System.Exception ex)
        {
            // Any exception from the store or from ProcessPage is handed to the sink instead of
            // propagating.
            this.sink.fvij(ex);
        }
        finally
        {
            // fvip is called once whether the loop ended normally or by an exception.
            this.sink.fvip();
            TraceLog.Write(StringTable5.Lookup(-844174241), this);
        }
    }

    internal DocumentConverter2.PageBatch CollectPages()
    {
        // Restarts the count so that CheckPage numbers this list from page 1.
        this.pageCount = 0;
        System.Collections.Generic.IList<int> pageSetOptions = this.GetExplicitPageNumbers();
        var list = new DocumentConverter2.PageBatch();
        // Pages are numbered from 1, so page i is pages[i - 1]. The loop stops at the end of the
        // list or as soon as ProcessPage returns false.
        for (int i = 1; i <= this.pages.Count && this.ProcessPage(i, this.pages[i - 1], pageSetOptions, list); i++)
        {
        }

        return list;
    }

    internal System.Collections.Generic.IList<int> GetExplicitPageNumbers()
    {
        // Yields a copy of the explicit page list only when the options implement IPageSetOptions
        // and supply one. Otherwise it yields null, which is passed as is to PageSaver2.aggc and
        // later to PageSaver2.agge.
        var list = this.options is DraneZo.IPageSetOptions && ((DraneZo.IPageSetOptions)this.options).ExplicitListOfSavedPages != null ? new System.Collections.Generic.List<int>(((DraneZo.IPageSetOptions)this.options).ExplicitListOfSavedPages) : null;
        PageSaver2.aggc(list, this.document);

        return list;
    }

    private bool ProcessPage(int pageNumber, ResizableBox setpage, System.Collections.Generic.IList<int> pageSetOptions, DocumentConverter2.PageBatch dataSkipedPage)
    {
        // CheckPage's verdict: -1 stops the whole run, 0 skips this page but keeps going, and any
        // other value emits it. The returned bool tells the caller whether to continue.
        switch (this.CheckPage(pageSetOptions))
        {
            case -1:
                return false;
            case 0:
                return true;
            default:
            {
                // A null batch means the Reset path: the page goes to the sink with its number and
                // a caption formatted from that number. Otherwise it is only added to the batch.
                if (dataSkipedPage == null)
                {
                    this.sink.__n0e5adb02bc38ca699b6bf8d1(new IntPair(pageNumber), setpage, string.Format(StringTable5.Lookup(-844174240), pageNumber), this);
                }
                else
                {
                    dataSkipedPage.Add(setpage);
                }

                return true;
            }
        }
    }

    private int CheckPage(System.Collections.Generic.IList<int> pageSetOptions)
    {
        int curPageIndex;
        // Number of the page being judged, computed before pageCount is raised below.
        curPageIndex = this.pageCount + 1;

        // If the script engine answers true for this document and page number, the run ends before
        // the counter moves.
        if ((bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "N53?J`Pfg]", new object[] { this.document, curPageIndex }))
        {
            return -1;
        }

        // The post-increment compares the old count, so the second check runs only when the fifth
        // page is judged (pageCount goes from 4 to 5); a false answer then ends the run. For every
        // other page only the increment happens.
        if (this.pageCount++ == 4 && !(bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "L;:^D`PfgU", new object[] { this.document }))
        {
            return -1;
        }
        // Skipping is decided on the increased count, so a skipped page still uses up a number.
        if (PageSaver2.agge(this.pageCount, pageSetOptions))
        {
            return 0;
        }

        return 1;
    }
}
