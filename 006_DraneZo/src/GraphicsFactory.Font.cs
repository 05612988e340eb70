internal sealed partial class GraphicsFactory {
    /// <summary>
    /// Name resolution and the access context use the size truncated to int, while the path lookup
    /// and the returned Font2 keep the float. For example, 10.7f resolves as 10 but the font is
    /// created at 10.7.
    /// </summary>
    public Font2 CreateFont(string a, float b, System.Drawing.FontStyle c) {
        AccessContext d = default;
        string j = FontFactory.ResolveFontName(a, (int)b, c);
        AccessContext k = FontFactory.GetAccessContext(j, (int)b, c);
        d = k;
        string l = FontFactory.FindFontPath(j, c, b);
        string e = l;
        // Without a file path the font comes from the fallback, under the name from the access
        // context, and nothing is cached.
        if (e == null) {
            return FontFallback.Instance().GetFallbackFont(d.GetFontName(), b, c);
        }
        FontHandle f = null;
        // The cache is keyed by file path only, so one loaded handle is shared across all sizes
        // and styles, and Font2 carries the size and style.
        lock (fontLock) {
            if (fontCache.TryGetValue(e, out f)) {
                return new Font2(b, c, f);
            }
        }
        // The lookup is repeated under the lock so that two threads missing together load a given
        // path only once.
        lock (fontLock) {
            if (fontCache.TryGetValue(e, out f)) {
                return new Font2(b, c, f);
            }
            f = FontFactory.LoadFont(e);
            fontCache[e] = f;
        }
        return new Font2(b, c, f);
    }
    /// <summary>
    /// This cache is static and shared by every font creation, and its entries are never removed.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, FontHandle> fontCache = new System.Collections.Generic.Dictionary<string, FontHandle>();
}
