/// <summary>
/// Bundles four parts of a theme and hands out one shared instance per index from a static cache.
/// The parts are a font scheme context, the format scheme, the line styles' sheet and the fill
/// styles' named items. GetInstance holds a lock on the cache, so concurrent callers build at most
/// one table per index.
/// </summary>
internal sealed class EffectSchemeTable {
    private NodeContext3 context;
    private ItemCollection7 schema;
    private StyleSheet2 store;
    private NamedItemCollection7 settings;
    private EffectSchemeTable(ThemeModel theme) {
        context = theme.MajorFontScheme();
        schema = theme.FormatScheme();
        store = theme.LineStyles().GetStyleSheet();
        settings = theme.FillStyles().GetNamedItems();
    }
    private static System.Collections.Hashtable cache = new System.Collections.Hashtable();
    public static EffectSchemeTable GetInstance(int index, DiagramModel model) {
        lock (cache) {
            // Entries are keyed by index alone and are never removed, and model is read only when
            // an index is first seen. An index with no matching theme falls back to the model's
            // first theme.
            if (!cache.ContainsKey(index)) {
                ThemeModel theme = model.FindByEffectScheme(index);
                if (theme == null) {
                    theme = model[0];
                }
                cache.Add(index, new EffectSchemeTable(theme));
            }
            return (EffectSchemeTable)cache[index];
        }
    }
    public NodeContext3 GetContext() {
        return context;
    }
    public ItemCollection7 GetSchema() {
        return schema;
    }
    public StyleSheet2 GetStore() {
        return store;
    }
    public NamedItemCollection7 GetSettings() {
        return settings;
    }
    /// <summary>
    /// Reports the font scheme context's index as the count.
    /// </summary>
    public int GetItemCount() {
        return context.GetIndex();
    }
}
