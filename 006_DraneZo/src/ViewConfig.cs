/// <summary>
/// Holds display settings with defaults: a decoded caption, one row, a scale factor of 1.0, an
/// empty entries list and no item limit.
/// </summary>
internal sealed class ViewConfig : PluginDataSourceOptions {
    private string caption;
    private int rowCount;
    private double scaleFactor;
    private string label;
    private string unit;
    private string footer;
    private System.Collections.Generic.List<ChatMessage2> entries;
    private int? maxItems;

    public ViewConfig(): base() {
        caption = StringDecoder2.GetString(1581214608);
        rowCount = 1;
        scaleFactor = 1.0;
        SetEntries(new System.Collections.Generic.List<ChatMessage2>());
        SetMaxItems(null);
    }

    /// <summary>
    /// Defaults are set first by this(), so a blank caption argument leaves the default caption in
    /// place.
    /// </summary>
    public ViewConfig(string a, string b, string c, string d): this() {
        SetLabel(a);
        SetCaption(b);
        SetUnit(c);
        SetFooter(d);
    }

    public string GetLabel() => label;

    public void SetLabel(string a) => label = a;

    public string GetUnit() => unit;

    public void SetUnit(string a) => unit = a;

    public string GetFooter() => footer;

    public void SetFooter(string a) => footer = a;

    public System.Collections.Generic.List<ChatMessage2> GetEntries() => entries;

    public void SetEntries(System.Collections.Generic.List<ChatMessage2> a) => entries = a;

    public int? GetMaxItems() => maxItems;

    public void SetMaxItems(int? a) => maxItems = a;

    public string GetCaption() => caption;

    /// <summary>
    /// Null, empty or whitespace-only input is ignored and the previous caption stays.
    /// </summary>
    public void SetCaption(string a) {
        if (!string.IsNullOrWhiteSpace(a)) { caption = a; }
    }

    public int GetRowCount() => rowCount;

    /// <summary>
    /// The row count and scale factor setters store values only after passing them through
    /// MathHelpers2, never as given.
    /// </summary>
    public void SetRowCount(int a) => rowCount = MathHelpers2.AtLeastOne(a);

    public double GetScaleFactor() => scaleFactor;

    public void SetScaleFactor(double a) => scaleFactor = MathHelpers2.Clamp(a);
}
