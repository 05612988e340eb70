/// <summary>
/// Picks a font that can show a piece of text, resolves it into a font host through the resource
/// cache for the node map, and asks that host for a text span. A vertical-layout source first tries
/// the catalog font for its style name. If there is no such source, or that font cannot encode the
/// text, a font is found by style flags, which come from the source only when matchStyle is set.
/// The two Try methods differ only in the fallback font and in the reader passed to the host.
/// Success means the host produced a cursor.
/// </summary>
internal sealed class FontResolver6 : LookupBase
{
    /// <summary>
    /// When true, the bold, italic and metric style flags of the source are added to the search;
    /// only the two-argument constructor sets it.
    /// </summary>
    private bool matchStyle = false;
    /// <summary>
    /// Font whose name, layout and metrics steer the search; null means a plain Regular search.
    /// </summary>
    private IFontHost source = null;

    public FontResolver6()
    {
    }

    public FontResolver6(IFontHost xref)
    {
        this.source = xref;
    }

    public FontResolver6(IFontHost xref, bool root)
    {
        this.source = xref;
        this.matchStyle = root;
    }

    public override bool TryFindFont(string text, IDocumentNodeMap nodes, FontFlags3 flags, bool embed, bool subset, out ITextCursor cursor, out IFontHost host, out string message)
    {
        var cache = ResourceCache5.GetInstance(nodes);
        IDocumentNode3 font = null;
        // Example: a vertical source whose style-named catalog font cannot encode the text leaves
        // font null here, so the flag search runs.
        if (source != null)
        {
            if (source.IsVerticalLayout())
            {
                string styleName = FontResolver8.GetFontStyleName(source.GetPostScriptName());
                FontFile2 fontFile = FontCatalog.aldb().aldj(styleName);
                if (fontFile != null)
                {
                    font = PdfObjectFactory.LoadFontFromCache(fontFile);
                    if (font != null && !FontResolver8.CanEncodeText(font, text))
                    {
                        font = null;
                    }
                }
            }
        }

        if (font == null)
        {
            // Flags accumulate with OR, so a name holding both decoded markers gives
            // Regular|Bold|Italic, plus any non-None kind from the metrics.
            var kind = ElementKind6.Regular;
            if (this.source != null && this.matchStyle)
            {
                if (this.source.GetPostScriptName().Contains(StringDecoder2.GetString(1580570268)))
                {
                    kind |= ElementKind6.Bold;
                }
                if (this.source.GetPostScriptName().Contains(StringDecoder2.GetString(1580665426)))
                {
                    kind |= ElementKind6.Italic;
                }
                // The metrics are checked for null here, as in the fallback variant below.
                if (this.source.GetMetrics() != null)
                {
                    if (this.source.GetMetrics().Kind() != ElementKind6.None)
                    {
                        kind |= this.source.GetMetrics().Kind();
                    }
                }
            }
            font = FontResolver8.FindFont(text, kind);
        }
        host = cache.Resolve(nodes, font, embed, subset, out message);
        // A null reader is passed here; the fallback method passes its caller's reader instead.
        host.TryGetSpan(text, out cursor, null);
        if (embed && !host.IsSubset())
        {
            FontResolver8.FlagFontEmbedding(host);
        }
        // The result is true exactly when TryGetSpan produced a cursor; host and message are set
        // either way.
        if (cursor != null)
        {
            return true;
        }

        return false;
    }

    public override bool TryFindFontWithFallback(string text, IDocumentNodeMap nodes, FontFlags3 flags, bool embed, bool subset, IReadable reader, out ITextCursor cursor, out IFontHost host, out string message)
    {
        var cache = ResourceCache5.GetInstance(nodes);
        IDocumentNode3 font = null;
        if (this.source != null)
        {
            if (this.source.IsVerticalLayout())
            {
                string styleName = FontResolver8.GetFontStyleName(this.source.GetPostScriptName());
                FontFile2 fontFile = FontCatalog.aldb().aldj(styleName);
                if (fontFile != null)
                {
                    font = PdfObjectFactory.LoadFontFromCache(fontFile);
                    if (font != null && !FontResolver8.CanEncodeText(font, text))
                    {
                        font = null;
                    }
                }
            }
        }

        if (font == null)
        {
            var kind = ElementKind6.Regular;
            if (this.source != null && this.matchStyle)
            {
                if (this.source.GetPostScriptName().Contains(StringDecoder2.GetString(1580570268)))
                {
                    kind |= ElementKind6.Bold;
                }
                if(this.source.GetPostScriptName().Contains(StringDecoder2.GetString(1580665426)))
                {
                    kind |= ElementKind6.Italic;
                }
                if (this.source.GetMetrics() != null && this.source.GetMetrics().Kind() != ElementKind6.None)
                {
                    kind |= this.source.GetMetrics().Kind();
                }
            }
            font = FontResolver8.FindFont(text, kind);
            // Unlike TryFindFont, a failed flag search loads a catalog font named by a decoded
            // string instead of handing null to the cache.
            if(font == null)
            {
                font = PdfObjectFactory.LoadFontFromCache(FontCatalog.aldb().aldj(StringDecoder2.GetString(1581168584)));
            }
        }
        host = cache.Resolve(nodes, font, embed, subset, out message);
        host.TryGetSpan(text, out cursor, reader);
        if (embed && !host.IsSubset())
        {
            FontResolver8.FlagFontEmbedding(host);
        }

        if (cursor != null)
        {
            return true;
        }

        return false;
    }
}
