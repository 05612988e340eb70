/// <summary>
/// Polymorphic node contract in which Is and As methods test for and convert to each node kind; it
/// also carries parent, stream, name, object type and lock state.
/// </summary>
internal interface INode2
{
    IFontInfo2 GetParent();
    void SetParent(IFontInfo2 parent);
    System.IO.Stream OpenStream();
    string GetName();
    /// <summary>
    /// Each Is query pairs with an As method of the same kind, for example IsNumber with AsNumber,
    /// which returns INumberValue.
    /// </summary>
    bool IsStreamMap();
    bool IsAction();
    bool IsNamedValue();
    bool IsNameValueMap();
    bool IsItemCollection();
    bool IsValueHolder();
    bool IsFlag();
    bool IsFontInfo();
    bool IsNamedValue2();
    bool IsNumber();
    IPdfStreamMap AsStreamMap();
    IPdfAction AsAction();
    INamedValue AsNamedValue();
    INameValueMap AsNameValueMap();
    IItemCollection2 AsItemCollection();
    IValueHolder AsValueHolder();
    IFlag AsFlag();
    IFontInfo2 AsFontInfo();
    INamedValue2 AsNamedValue2();
    INumberValue AsNumber();
    INode2 AsNode();
    PdfObjectType GetObjectType();
    bool IsLocked();
    void SetLocked(bool locked);
    IChunkReader AsChunkReader();
    string ToString();
}
