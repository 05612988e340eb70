using System;
using System.Collections.Generic;
using DraneZo;

/// <summary>
/// Class PageContentRunner.
/// </summary>
internal sealed class PageContentRunner<T> : IBatchProcessor2<T> where T : IPairProvider
{
    private Document doc;

    /// <summary>
    /// Initializes a new instance of the <see cref="PageContentRunner{T}" /> class.
    /// </summary>
    /// <param name="doc">The document.</param>
    public PageContentRunner(Document doc)
    {
        this.doc = doc;
    }

    /// <summary>
    /// Processes the batch of items.
    /// </summary>
    /// <param name="items">The items.</param>
    public void ProcessBatch(T[] items)
    {
        // Only arrays of IIntArrayProvider are handled; any other item type throws.
        if ((object)items is IIntArrayProvider[])
        {
            // A null font map is passed; this override does not read it.
            new PageContentProcessor(doc, (object)items as IIntArrayProvider[]).ApplyChanges(null);
        }
        else
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Class PageContentProcessor.
    /// </summary>
    internal sealed class PageContentProcessor : UnusedFontRemover
    {
        private readonly IIntArrayProvider[] fragments;

        /// <summary>
        /// Initializes a new instance of the <see cref="PageContentProcessor" /> class.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="fragments">The items to process.</param>
        public PageContentProcessor(Document doc, IIntArrayProvider[] fragments)
            : base(doc, null, null)
        {
            this.fragments = fragments;
        }

        /// <summary>
        /// Processes the pages and removes the processed objects.
        /// </summary>
        /// <param name="fonts">The fonts.</param>
        public override void ApplyChanges(Dictionary<int, IFontHost> fonts)
        {
            // All pages are processed first, then each item's first object is removed from its
            // document.
            GetPageMap();
            foreach (IIntArrayProvider t in fragments)
            {
                IFontHost c = t.GetFirst();
                c.GetDocument().RemoveObject((IChannelState)c);
            }
        }

        /// <summary>
        /// Collects indexes of the items on each page.
        /// </summary>
        /// <returns>Dictionary&lt;System.Int32, List&lt;System.Int32&gt;&gt;.</returns>
        protected Dictionary<int, List<int>> GetPageMap()
        {
            return MapPages(new UnusedFontRemover.PageHandler(ProcessPageFonts));
        }

        /// <summary>
        /// Collects indexes of the items on each page and calls the specified action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>Dictionary&lt;System.Int32, List&lt;System.Int32&gt;&gt;.</returns>
        protected Dictionary<int, List<int>> MapPages(UnusedFontRemover.PageHandler action)
        {
            // Maps each page number to the indexes of the items on it; an item on several pages is
            // listed under each one.
            var fragIndexes = new Dictionary<int, List<int>>();

            foreach (IIntArrayProvider item in fragments)
            {
                foreach (int page in item.GetPageNumbers())
                {
                    if (!fragIndexes.ContainsKey(page))
                    {
                        fragIndexes.Add(page, new List<int>());
                    }

                    fragIndexes[page].Add(item.GetFirst().GetIndex());
                }
            }

            foreach (int page in fragIndexes.Keys)
            {
                Page pdfPage = document.Pages.GetPageAt(page);

                // Content updates and tracking stay paused while the page is changed and resume in
                // the finally block even if the action throws.
                pdfPage.Contents.SuppressUpdate();

                Document.SuspendTracking();

                try
                {
                    // Inherited resources are copied onto the page itself, so edits do not change
                    // resources shared with other pages.
                    if (pdfPage.Resources.IsInherited())
                    {
                        INamedValueMap obj = pdfPage.EngineObject.GetDictionary();
                        IStreamObject res = document.GetCloner().Copy((IStreamObject)pdfPage.Resources.GetRawObject(), true);
                        obj.AddChild(StringDecoder2.GetString(1580206073), (IStreamObject)PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)pdfPage.EngineObject, pdfPage.EngineObject.GetDocument().GetVersion(), 0, res));

                        pdfPage.InvalidateResources();
                    }

                    action(pdfPage, fragIndexes[page]);
                }
                finally
                {
                    pdfPage.Contents.ResumeUpdate();

                    Document.ResumeTracking();
                }

                // Memory is freed page by page after each one is done, to keep usage low on large
                // documents.
                pdfPage.FreeMemory();

                if (pdfPage.ParentNode != null)
                {
                    pdfPage.ParentNode.FreeMemory();
                }
            }

            return fragIndexes;
        }
    }
}
