/// <summary>
/// Document node built on IDocumentContext that gives access to the outline root, fonts, item
/// collection, name-value map, matrix and styles. Of its state flags (enabled, read-only, required,
/// modified), only enabled and modified have setters, and font info is the only settable part.
/// </summary>
internal interface IDocumentNode2 : IDocumentContext
{
    OutlineRoot GetOutlineRoot();

    IFontInfo2 GetFontInfo();

    void SetFontInfo(IFontInfo2 fontInfo);

    IItemCollection2 GetItemCollection();

    INameValueMap GetNameValueMap();

    double GetFill();

    IIndexedSet GetMatrix();

    IStyleContainer GetStyleContainer();

    IStyleElement GetStyleElement();

    IFontInfo2 GetDefaultFontInfo();

    bool IsEnabled();

    void SetEnabled(bool value);

    bool IsReadOnly();

    bool IsRequired();

    bool IsModified();

    void SetModified(bool value);
}
