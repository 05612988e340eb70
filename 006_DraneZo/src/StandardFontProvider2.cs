/// <summary>
/// Finds a font by PostScript name among the entries of a node map's last dictionary. It resolves
/// each entry into a font host when it isn't one already and checks whether the font may be used.
/// It returns the first match that also yields a text span, along with the font, its entry key and
/// a cursor. Both methods share this loop; only the second passes a source to the span lookup.
/// </summary>
sealed class StandardFontProvider2 : LookupBase
{
    /// <summary>
    /// Compared exactly, with case, against each candidate's PostScript name.
    /// </summary>
    string fontName;
    
    public StandardFontProvider2(string fontName)
    {
        this.fontName = fontName;
    }
    
    public override bool TryFindFont(string text, IDocumentNodeMap nodes, FontFlags3 flags, bool requireCached, bool skipResources, out ITextCursor cursor, out IFontHost font, out string key)
    {
        // Fetched before the loop and used only in the eligibility test.
        ResourceCache5 cache = ResourceCache5.GetInstance(nodes);
        font = null;
        key = null;
        // All outputs start null, so a return before any TryGetSpan call leaves all three null.
        cursor = null;
        if (nodes.GetLast() != null)
        {
            // With skipResources set, or with no last dictionary, nothing is searched and the
            // result is false.
            if (!skipResources)
            {
                foreach (string name in nodes.GetLast().Keys())
                {
                    IStreamObject entry = nodes.GetLast()[name];
                    IFontHost candidate = entry as IFontHost;
                    if (candidate == null)
                    {
                        // An entry with a wav part is resolved from it; any other entry is first
                        // wrapped in a new dictionary whose parent is the node map.
                        if (entry.HasWav())
                            candidate = PdfObjectFactory.ResolveFontDescriptor(entry.GetWav());
                        else
                            candidate = PdfObjectFactory.ResolveFontDescriptor(PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)nodes, nodes.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, entry));
                    }
                    // A single entry that can't be resolved ends the search with false, even when
                    // a later entry would have matched.
                    if (candidate == null)
                        return false;
                    if (candidate.GetPostScriptName() == fontName)
                    {
                        // && binds tighter than ||, so a cached candidate always passes. With
                        // requireCached set, only cached candidates pass. Otherwise an uncached
                        // one must also be non-symbolic, not a PdfFontWrapper or FontFile, and
                        // either not embedded or laid out vertically.
                        if (!requireCached && !candidate.IsSymbolic() && !(candidate is PdfFontWrapper) && !(candidate is FontFile) && (!candidate.IsEmbedded() || candidate.IsVerticalLayout()) || cache.IsCached(candidate))
                        {
                            // A name match whose span fails doesn't stop the loop, so later
                            // entries with the same name are still tried.
                            if (candidate.TryGetSpan(text, out cursor, null))
                            {
                                font = candidate;
                                key = name;
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Same search as TryFindFont, except that the source is passed to TryGetSpan and requireCached
    /// is not consulted. As there, an entry that cannot be resolved ends the whole search.
    /// </summary>
    public override bool TryFindFontWithFallback(string text, IDocumentNodeMap nodes, FontFlags3 flags, bool requireCached, bool skipResources, IReadable source, out ITextCursor cursor, out IFontHost font, out string key)
    {
        ResourceCache5 cache = ResourceCache5.GetInstance(nodes);
        font = null;
        key = null;
        cursor = null;
        if (nodes.GetLast() != null)
        {
            if (!skipResources)
            {
                foreach (string name in nodes.GetLast().Keys())
                {
                    IStreamObject entry = nodes.GetLast()[name];
                    IFontHost candidate = entry as IFontHost;
                    if (candidate == null)
                    {
                        if (entry.HasWav())
                            candidate = PdfObjectFactory.ResolveFontDescriptor(entry.GetWav());
                        else
                            candidate = PdfObjectFactory.ResolveFontDescriptor(PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)nodes, nodes.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, entry));
                    }
                    if (candidate == null)
                        return false;
                    if (candidate.GetPostScriptName() == fontName)
                    {
                        // Same test as TryFindFont with requireCached taken as false: eligible
                        // uncached fonts and any cached font pass.
                        if (!candidate.IsSymbolic() && !(candidate is PdfFontWrapper) && !(candidate is FontFile) && (!candidate.IsEmbedded() || candidate.IsVerticalLayout()) || cache.IsCached(candidate))
                        {
                            if (candidate.TryGetSpan(text, out cursor, source))
                            {
                                font = candidate;
                                key = name;
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
}
