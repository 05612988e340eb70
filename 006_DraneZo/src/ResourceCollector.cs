/*
 * Gathers either the font hosts or the Font objects used by a document, in two passes over the
 * same document. The first pass walks the resource dictionaries through a link adapter that calls
 * ResourceWalker.ScanResources. The second pass renders every page with a PageOperatorHandler that
 * reads the font host of each piece of extracted text. Both passes share one callback and one
 * filter, and the filter reads the same dictionary the callback fills, so an id recorded in the
 * first pass is skipped in the second. Each Collect method creates its own dictionary before
 * visiting, and its filter and callback rely on that dictionary existing.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

/// <summary>
/// Collects the fonts used on the pages and in the resources of a document.
/// </summary>
internal sealed class ResourceCollector : IFontCollection
{
    /// <summary>
    /// Filled only by CollectResources, keyed by host id; it stays null until that method runs.
    /// </summary>
    private Document mDoc;
    private Dictionary<int, IFontHost> mFontHosts;
    /// <summary>
    /// Filled only by CollectFonts, keyed by host id; IsFontUsed reads it, so it must be created
    /// before any visit.
    /// </summary>
    private Dictionary<int, Font> mFonts;

    public ResourceCollector(Document doc)
    {
        mDoc = doc;
    }

    /// <summary>
    /// Retrieves all font hosts found in the document's resources and page contents.
    /// </summary>
    public IFontHost[] CollectResources()
    {
        // A new dictionary on each call drops hosts from a previous call and gives IsFontHostUsed
        // something to read during the visit.
        mFontHosts = new Dictionary<int, IFontHost>();
        ResourceWalker walker = new ResourceWalker(new ResourceAction(CreateFontHostDictionaryCallback), new KeyFilter(IsFontHostUsed));
        PageOperatorHandler handler = new PageOperatorHandler(new ResourceAction(CreateFontHostDictionaryCallback), new KeyFilter(IsFontHostUsed));

        // Resources are scanned before pages, so hosts found in resources are already present when
        // the page handler checks its filter.
        VisitDocument(walker, handler);

        var ret = new IFontHost[mFontHosts.Count];
        // The array follows the dictionary's enumeration order, not the order in which the hosts
        // were found.
        mFontHosts.Values.CopyTo(ret, 0);
        return ret;
    }

    /// <summary>
    /// Retrieves all Font objects found in the document's resources and page contents.
    /// </summary>
    public Font[] CollectFonts()
    {
        mFonts = new Dictionary<int, Font>();
        ResourceWalker walker = new ResourceWalker(new ResourceAction(CreateFontDictionaryCallback), new KeyFilter(IsFontUsed));
        PageOperatorHandler handler = new PageOperatorHandler(new ResourceAction(CreateFontDictionaryCallback), new KeyFilter(IsFontUsed));

        VisitDocument(walker, handler);

        var ret = new Font[mFonts.Count];
        mFonts.Values.CopyTo(ret, 0);
        return ret;
    }

    private void VisitDocument(ResourceWalker walker, PageOperatorHandler handler)
    {
        // The adapter receives walker.ScanResources as its IndexChangedHandler, and Run drives the
        // resource pass through that callback.
        DocumentAccess.CreateLinkAdapter(mDoc, new IndexChangedHandler(walker.ScanResources)).Run();

        IPageRenderer renderer = DocumentAccess.CreateDefaultProvider();

        // Pages are indexed from 1 to Count inclusive; a document with no pages skips the page
        // pass.
        for (int pageNum = 1; pageNum <= mDoc.Pages.Count; pageNum++)
        {
            Page page = mDoc.Pages[pageNum];

            renderer.RenderPage(page, handler);
        }
    }

    private void CreateFontDictionaryCallback(IFontHost host, DocumentContext context)
    {
        Font newFont = new Font(context, host);
        // Dictionary.Add throws on an id already present, which is why callers consult the filter
        // first. Inside ResourceWalker such a throw is caught and that entry is skipped.
        mFonts.Add(host.GetId(), newFont);
    }

    private void CreateFontHostDictionaryCallback(IFontHost host, DocumentContext context)
    {
        mFontHosts.Add(host.GetId(), host);
    }

    private bool IsFontUsed(int fontId)
    {
        return mFonts.ContainsKey(fontId);
    }

    private bool IsFontHostUsed(int hostId)
    {
        return mFontHosts.ContainsKey(hostId);
    }

    /// <summary>
    /// Page pass: extracts text from a page's operators and passes each unseen font host to the
    /// shared action.
    /// </summary>
    private sealed class PageOperatorHandler : IPageProcessor
    {
        private readonly ResourceAction mAction;
        private readonly KeyFilter mFilter;

        public PageOperatorHandler(ResourceAction action, KeyFilter filter)
        {
            mAction = action;
            mFilter = filter;
        }

        public void ProcessPage(Page page, OperatorCollection operators, Resources resources)
        {
            // A page with no operators, or an empty collection, contributes nothing.
            if (operators == null || operators.IsEmpty())
            {
                return;
            }

            TextExtractor extractor = new TextExtractor(page, resources, (BaseOperatorCollection)operators);
            // SearchText is called with an empty query and false, and every item of each returned
            // QueryState is checked for its font host.
            foreach (QueryState state in extractor.SearchText(string.Empty, false))
            {
                for (int i = 0; i < state.Items.Length; i++)
                {
                    IFontHost host = state.Items[i].GetSegment().GetFontHost();
                    // The filter returns true for ids already recorded, so only new hosts reach
                    // the action. A host repeated on one page is added on its first item and
                    // filtered out after that.
                    if (!mFilter(host.GetId()))
                    {
                        // The context comes from the page's own resources, not from the document.
                        mAction(host, resources.GetContext());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resource pass: inspects each entry of a resource map and passes the resolved font host to
    /// the shared action unless the filter reports it as seen.
    /// </summary>
    private sealed class ResourceWalker
    {
        private readonly ResourceAction mAction;
        private readonly KeyFilter mFilter;

        public ResourceWalker(ResourceAction action, KeyFilter filter)
        {
            mAction = action;
            mFilter = filter;
        }

        public void ScanResources(INamedValueMap resources, int index)
        {
            IFontHost host = null;
            // The host variable is declared outside the loop, so an entry that sets no host reuses
            // the value left by an earlier key.
            foreach (string key in resources.Keys())
            {
                IStreamObject entry = resources[key];
                INamedValueMap entryDictionary = entry.GetDictionary();
                try
                {
                    // An entry with its own Wav is resolved straight to a font descriptor, and the
                    // check uses the resolved host's id.
                    if (entry.HasWav())
                    {
                        host = PdfObjectFactory.ResolveFontDescriptor(entry.GetWav());
                        if (mFilter(host.GetId()))
                        {
                            continue;
                        }
                    }
                    else if (entryDictionary.HasWav())
                    {
                        IChannelState state = entryDictionary.GetWav();
                        // In this branch the filter is applied to the dictionary's Wav id, before
                        // any host is resolved.
                        if (mFilter(state.GetId()))
                        {
                            continue;
                        }

                        // The entry needs both of these keys. The child under the first key must
                        // also have a Yuv whose name matches the decoded string, or the entry is
                        // skipped.
                        if (!entryDictionary.ContainsKey(StringDecoder2.GetString(1580725613)) || !entryDictionary.ContainsKey(StringDecoder2.GetString(1580230355)))
                        {
                            continue;
                        }

                        IStreamObject child = entryDictionary.GetChild(StringDecoder2.GetString(1580725613));
                        if (!child.HasYuv() || !child.GetYuv().GetName().Equals(StringDecoder2.GetString(1580727635)))
                        {
                            continue;
                        }

                        // PdfFontWrapper and SpectrumChannel states are cast straight to
                        // FontResource with "as", which yields null if the instance is not a
                        // FontResource. Every other state goes through the factory.
                        if (state is PdfFontWrapper || state is SpectrumChannel)
                        {
                            host = state as FontResource;
                        }
                        else
                        {
                            host = PdfObjectFactory.ResolveFontDescriptor(state);
                        }
                    }

                    mAction(host, resources);
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// The callback that records a host, keyed by its id, in whichever dictionary the caller
    /// created.
    /// </summary>
    private delegate void ResourceAction(IFontHost host, DocumentContext context);

    /// <summary>
    /// Returns true when the id is already recorded and should be skipped.
    /// </summary>
    private delegate bool KeyFilter(int id);
}
