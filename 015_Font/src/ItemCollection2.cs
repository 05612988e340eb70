/// <summary>
/// Holds an ordered list of GlyphInfo items together with the descriptor that owns them, a title, a
/// content mode, render options and an optional named destination. A context and a filter can be
/// set after construction. Each way of putting an item in calls SetFontFile(this) on it first, so
/// items point back at the collection that holds them; removing or swapping items does not call it.
/// The list passed to the constructor is kept as is, not copied, while GetItems hands out a
/// snapshot array.
/// </summary>
internal sealed class ItemCollection2 : ObjectBase {
    private FontContext2 context;

    private FontDescriptor2 owner;

    private string destinationName;

    private FontDescriptor2 destination;

    private IRunFactory renderOptions;

    private string title;

    private ContentMode mode;

    private FilterChain filter;

    /// <summary>
    /// This initial list is always replaced, since both constructors call SetItems.
    /// </summary>
    private System.Collections.Generic.List<GlyphInfo> items = new System.Collections.Generic.List<GlyphInfo>();
    internal ItemCollection2(System.Collections.Generic.List<GlyphInfo> items, FontDescriptor2 owner, string title, ContentMode mode, IRunFactory renderOptions) {
        SetItems(items);
        this.owner = owner;
        this.renderOptions = renderOptions;
        this.title = title;
        this.mode = mode;
    }

    /// <summary>
    /// Runs the main constructor first, then records the destination name and descriptor.
    /// </summary>
    internal ItemCollection2(System.Collections.Generic.List<GlyphInfo> items, FontDescriptor2 owner, string destinationName, FontDescriptor2 destination, string title, ContentMode mode, IRunFactory renderOptions) : this(items, owner, title, mode, renderOptions) {
        SetDestination(destinationName, destination);
    }

    public GlyphInfo GetItem(int index) {
        return items[index];
    }

    public int ItemCount() {
        return items.Count;
    }

    public GlyphInfo this[int index] {
        get {
            return items[index];
        }

        set {
            ReplaceItem(index, value);
        }
    }

    public System.Collections.Generic.IEnumerable<GlyphInfo> GetItems() {
        // Returns a copy, so callers can enumerate it while the collection changes.
        return items.ToArray();
    }

    public FontDescriptor2 GetOwner() {
        return owner;
    }

    public void SetOwner(FontDescriptor2 value) {
        owner = value;
    }

    public void SetDestination(string name, FontDescriptor2 value) {
        destinationName = name;
        destination = value;
    }

    public FontDescriptor2 GetDestination() {
        return destination;
    }

    public string GetDestinationName() {
        return destinationName;
    }

    internal IRunFactory GetRenderOptions() {
        return renderOptions;
    }

    public string GetTitle() {
        return title;
    }

    public ContentMode GetMode() {
        return mode;
    }

    public FontContext2 GetContext() {
        return context;
    }

    public void SetContext(FontContext2 value) {
        context = value;
    }

    /// <summary>
    /// Both this and GetMetrics read fields of owner, so they throw NullReferenceException when
    /// owner is null.
    /// </summary>
    public int GetFlags() {
        return owner.epg;
    }

    public TextDirection GetMetrics() {
        return owner.epf;
    }

    /// <summary>
    /// True only when a title is set and the mode is not ContentMode.Unknown.
    /// </summary>
    public bool HasValidName() {
        if (title == null) {
            return false;
        }
        return mode != ContentMode.Unknown;
    }

    internal FilterChain GetFilter() {
        return filter;
    }

    internal void SetFilter(FilterChain value) {
        filter = value;
    }

    /// <summary>
    /// A null list throws in the loop before anything is stored.
    /// </summary>
    private void SetItems(System.Collections.Generic.List<GlyphInfo> value) {
        foreach (GlyphInfo item in value) {
            item.SetFontFile(this);
        }
        items = value;
    }

    public void ReplaceItem(int index, GlyphInfo item) {
        item.SetFontFile(this);
        items[index] = item;
    }

    /// <summary>
    /// The entries are enumerated once into a list, so a one-shot sequence is inserted whole.
    /// </summary>
    public void InsertItems(int index, System.Collections.Generic.IEnumerable<GlyphInfo> newItems) {
        System.Collections.Generic.List<GlyphInfo> added = new System.Collections.Generic.List<GlyphInfo>(newItems);
        foreach (GlyphInfo item in added) {
            item.SetFontFile(this);
        }
        // Items are stamped before insertion, so an index below 0 or above Count makes InsertRange
        // throw ArgumentOutOfRangeException after the items already point here.
        items.InsertRange(index, added);
    }

    public void RemoveItemAt(int index) {
        items.RemoveAt(index);
    }

    /// <summary>
    /// Both items stay in this collection, so their back-references need no change.
    /// </summary>
    internal void SwapItems(int first, int second) {
        GlyphInfo item = items[first];
        items[first] = items[second];
        items[second] = item;
    }
}
