/// <summary>
/// Chooses which writer, encoder or loader object to build for a given element, font or stream.
/// </summary>
internal sealed class HandlerFactory : IPathProvider {
    public IPathRenderer2 GetPath(CloneableCollection collection) {
        return new ShapeGroup2(collection);
    }
    /// <summary>
    /// The checks run in order, so a font never reaches the options test. A font with nonzero
    /// kerning gets NodeVisitor4 and any other font gets GlyphCopier. A MetadataProvider3 gets
    /// MetadataTableWriter, PostScript options get PostTableWriter, and everything else gets
    /// GlyphTableBuilder.
    /// </summary>
    public IMediaSource CreatePath(PdfElement element, Options2 options) {
        OpenTypeFont font = element as OpenTypeFont;
        if (font != null) {
            if (font.GetKerning() != 0) {
                return new NodeVisitor4(element);
            }
            return new GlyphCopier(element);
        }
        if (element is MetadataProvider3) {
            return new MetadataTableWriter(element);
        }
        if (options == Options2.PostScript) {
            return new PostTableWriter(element);
        }
        return new GlyphTableBuilder(element);
    }
    /// <summary>
    /// Only OpenTypeFont elements are accepted; anything else, null included, throws the error
    /// built from Diagnostic2501.
    /// </summary>
    public IEncodingSource GetBounds(PdfElement element) {
        if (!(element is OpenTypeFont)) {
            throw ExceptionHelper.CreateError(DiagnosticDescriptors.Diagnostic2501);
        }
        return new TextEncoder(element as OpenTypeFont);
    }
    public IStreamOperation CreateFontLoader(StreamSource2 source, OpenTypeFont font) {
        return new FontLoader3(source, font);
    }
}
