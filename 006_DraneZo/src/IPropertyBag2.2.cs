/// <summary>
/// A property bag read and written by string name. Its source and filter can be replaced, and its
/// range, factory and sort can only be read.
/// </summary>
internal interface IPropertyBag2 {
    object this[string name] {
        get;
        set;
    }
    xka GetSource();
    void SetSource(xka source);
    ResourceLock GetRange();
    BitmapFactory GetFactory();
    FontEmbedder GetFilter();
    void SetFilter(FontEmbedder filter);
    aard GetSort();
}
