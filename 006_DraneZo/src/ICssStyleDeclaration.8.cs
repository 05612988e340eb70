/// <summary>
/// Script-exposed CSSStyleDeclaration contract in which a DomName attribute maps each member
/// declared here to its DOM name. It offers the whole cssText, plus per-property reads of the
/// value, the CSS value and the priority. Properties can be removed, or set with or without a
/// priority. Length2 and the int indexer expose entries by position, and the interface is also
/// enumerable as strings. ParentRule2 returns the optional parent rule.
/// </summary>
[Exposed]
[DomName("CSSStyleDeclaration")]
[ComType(ExposureLevel.Full)]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface ICssStyleDeclaration : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssContainer
{
    [DomName("cssText")]
    string? CssText { get; set; }
    [DomName("getPropertyValue")]
    string? GetPropertyValue(string propertyName);
    [DomName("getPropertyCSSValue")]
    CssValue? GetPropertyCssValue(string propertyName);
    [DomName("removeProperty")]
    string? RemoveProperty(string propertyName);
    [DomName("getPropertyPriority")]
    string? GetPropertyPriority(string propertyName);
    [DomName("setProperty")]
    void SetProperty(string propertyName, string value);
    [DomName("setProperty")]
    void SetProperty(string propertyName, string value, string priority);
    [DomName("length")]
    int Length2 { get; }
    [DomName("item")]
    string? this[int index] { get; }
    [DomName("parentRule")]
    [ParameterFlag]
    ICssParentRule? ParentRule2 { get; }
}
