/// <summary>
/// Script-facing CSS declaration block, exposed to scripts as CSSStyleDeclaration. cssText reads or
/// replaces the block as a whole string. Properties are read as text or as a CssValue, set with or
/// without a priority, and removed by name. The block also enumerates property strings, reports its
/// length, and may return a null parent rule.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("CSSStyleDeclaration")]
[Priority(PriorityLevel.High)]
internal interface ICssStyleDeclaration : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssDeclaration {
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
    /// This overload adds a priority string; GetPropertyPriority returns the priority string for a
    /// named property.
    /// </summary>
    [DomName("setProperty")]
    void SetProperty(string propertyName, string value, string priority);
    [DomName("length")]
    int Length2 {
        get;
    }
    /// <summary>
    /// IndexerName fixes the CLR name of this read-only integer indexer as Item, matching the
    /// script name item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [DomName("item")]
    string this[int index] {
        get;
    }
    [DomName("parentRule")]
    [NullableResult]
    ICssRule ParentRule2 {
        get;
    }

}
