/// <summary>
/// A COM-visible, read-write style declaration exposed as CSSStyleDeclaration, which enumerates its
/// property names as strings and also implements ICssStyle.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSStyleDeclaration")]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface ICssStyleDeclaration : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyle {
    [DomName("cssText")]
    string CssText {
        get;
        set;
    }
    [DomName("getPropertyValue")]
    string GetPropertyValue(string propertyName);
    [DomName("getPropertyCSSValue")]
    CssValue GetPropertyCssValue(string propertyName);
    [DomName("removeProperty")]
    string RemoveProperty(string propertyName);
    [DomName("getPropertyPriority")]
    string GetPropertyPriority(string propertyName);
    [DomName("setProperty")]
    void SetProperty(string propertyName, string value);
    /// <summary>
    /// Both setProperty overloads share one DOM name, so script calls with two or three arguments
    /// reach the same name, and this overload is the one that takes the priority.
    /// </summary>
    [DomName("setProperty")]
    void SetPropertyWithPriority(string propertyName, string value, string priority);
    [DomName("length")]
    int Length2 {
        get;
    }
    /// <summary>
    /// IndexerName makes this indexer appear to other .NET languages as a property called Item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [DomName("item")]
    string this[int index] {
        get;
    }
    [DomName("parentRule")]
    [NullableMarker]
    ICssRule ParentRule2 {
        get;
    }

}
