/// <summary>
/// Resolver whose constructor calls Clear and then EnsureFallback. Clear reads an optional format
/// name and node list, and uses the handler for that format as the key table, setting Mode. With no
/// name it uses format 2 and turns UseFallback off. When nodes are given, the table is wrapped in a
/// ResourceMapper and UseFlag is set. GetSpan wraps the table's entry at an index in a LabelValue2.
/// </summary>
internal sealed class SessionLoader : TextKeyResolver {
    public SessionLoader(IFontHost host) : base(host) {
        Clear();
        EnsureFallback();
    }
    public override void Clear() {
        base.Clear();
        string formatName;
        IMutableNodeList nodes;
        TextKeyResolver.ReadKeyNames(__neda86bd1680585e851b2645d(), out formatName, out nodes);
        if (formatName != null) {
            ImageFormat2 format = PdfUtility.ParseImageFormat(formatName);
            BaseMap handler = HandlerRegistry2.GetOrCreateHandler(format);
            SetKeyTable(handler.efrn());
            Mode = format;
        } else {
            UseFallback = false;
            // Mode is left as it was on this branch.
            SetKeyTable(HandlerRegistry2.GetOrCreateHandler((ImageFormat2)2).efrn());
        }
        if (nodes != null) {
            ResourceMapper mapper = new ResourceMapper(GetKeyTable(), nodes);
            SetKeyTable(mapper);
            UseFlag = true;
        }
    }
    public override GlyphInfo GetSpan(int index, bool flag) {
        return new LabelValue2(GetKeyTable().__nfec7cf153d2d653f908ac3b3(index));
    }
}
