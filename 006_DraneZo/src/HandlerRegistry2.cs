/// <summary>
/// Hands out shared format handlers and per-host text layout wrappers. GetOrCreateHandler keeps one
/// handler per image format in a static dictionary. It creates each handler on first request under
/// a lock on that dictionary, so every later caller gets the same instance. GetOrCreateWrapper
/// picks a layout implementation from the host's runtime type and caches it in the encodings table
/// of the host's resolved settings registry, which is checked first on every call.
/// </summary>
internal sealed class HandlerRegistry2 {
    private static readonly DefaultValueDictionary<ImageFormat2, BaseMap> handlers = new DefaultValueDictionary<ImageFormat2, BaseMap>();

    public static BaseMap GetOrCreateHandler(ImageFormat2 format)
    {
        lock (handlers) {
            switch (format) {
                case ImageFormat2.Annot:
                    if (handlers.ContainsKey(format))
                        return handlers[format];
                    handlers.Add(format, new KeyValueMap());
                    return handlers[format];
                case ImageFormat2.Array:
                    if (handlers.ContainsKey(format))
                        return handlers[format];
                    handlers.Add(format, new NameMappings());
                    return handlers[format];
                // These four formats take their handler from TableProvider.GetTable with the
                // format itself.
                case ImageFormat2.Boolean:
                case ImageFormat2.Int:
                case ImageFormat2.Real:
                case ImageFormat2.Name:
                    if (handlers.ContainsKey(format))
                        return handlers[format];
                    handlers.Add(format, TableProvider.GetTable(format));
                    return handlers[format];
                case ImageFormat2.Link:
                    if (handlers.ContainsKey(format))
                        return handlers[format];
                    handlers.Add(format, new EntryTable4());
                    return handlers[format];
                case ImageFormat2.Null:
                    if (handlers.ContainsKey(format))
                        return handlers[format];
                    handlers.Add(format, new ActionCodeTable());
                    return handlers[format];
                // These formats, and any value not listed, have no handler and give null; nothing
                // is cached for them.
                case ImageFormat2.Dict:
                case ImageFormat2.Pdf:
                case ImageFormat2.Ref:
                case ImageFormat2.Stream:
                case ImageFormat2.String:
                    return null;
            }
        }

        return null;
    }

    public static ITextLayout GetOrCreateWrapper(IFontHost host)
    {
        ITextLayout cached;
        if (host.GetResolvedSettings().GetRegistry().GetEncodings().TryGetValue(host, out cached)) {
            return cached;
        }

        ITextLayout layout = null;
        if (host is SpectrumChannel) {
            layout = new StreamSource5(host);
        } else if (host is TextMeasurer7 || host is AnnotationEntryWriter) {
            layout = new CustomEncoding(host);
        } else {
            // ResourceElement hosts get a new SessionLoader on each call; it is returned before
            // the caching step, so it is never stored.
            if (host is ResourceElement)
                return new SessionLoader(host);

            if (host is PdfFontWrapper || host is FontFile) {
                // Either type resolves the pair: a FontFile finds its wrapper through ParentFont,
                // and a wrapper finds its FontFile through GetWrappedTarget.
                var wrapper = host as PdfFontWrapper;
                FontFile fontFile;
                if (wrapper == null) {
                    fontFile = (FontFile)host;
                    wrapper = (PdfFontWrapper)fontFile.ParentFont();
                } else {
                    fontFile = (FontFile)wrapper.GetWrappedTarget();
                }

                // A resolved font file with id 0 selects GlyphMapper3, as does a container kind
                // name equal to the decoded string; any other kind name selects
                // CharacterGlyphProvider.
                if (fontFile.ResolveFontFile() != null && (int)fontFile.ResolveFontFile().Id() == 0) {
                    layout = new GlyphMapper3(wrapper);
                } else if (fontFile.GetContainer().GetYuv().GetKindName() != StringDecoder2.GetString(1580229009)) {
                    layout = new CharacterGlyphProvider(wrapper);
                } else {
                    layout = new GlyphMapper3(wrapper);
                }
            }
        }

        // Hosts of any other type give null, and nothing is added to the encodings table.
        if (layout == null)
            return null;
        host.GetResolvedSettings().GetRegistry().GetEncodings().Add(host, layout);

        return layout;
    }
}
