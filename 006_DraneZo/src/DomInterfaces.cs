/*
 * Declares COM-visible interfaces for a blob, a CSS style declaration, a media rule and an options
 * collection, with no implementations here. Many members carry a DomProperty string that can
 * differ from the C# name; for example, Kind is tagged "type" and Length3 is tagged "length".
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Restricted]
[ComVersionAttribute(ComVersion.Version3)]
internal interface IBlob
{
    [DomProperty("size")]
    ulong Size { get; }

    [DomProperty("type")]
    string Kind { get; }

    [DomProperty("slice")]
    IBlob Slice(ulong start, ulong end, string contentType);
}

[ComVisible(true)]
[InteropMarker]
[DomProperty("CSSStyleDeclaration")]
[ComVersionAttribute(ComVersion.Version3)]
internal interface ICssStyleDeclaration : IEnumerable<string>, IDeclarationList
{
    [DomProperty("cssText")]
    string CssText { get; set; }

    [DomProperty("getPropertyValue")]
    string GetPropertyValue(string propertyName);

    [DomProperty("getPropertyCSSValue")]
    CssValue GetPropertyCssValue(string propertyName);

    [DomProperty("removeProperty")]
    string RemoveProperty(string propertyName);

    [DomProperty("getPropertyPriority")]
    string GetPropertyPriority(string propertyName);

    [DomProperty("setProperty")]
    void SetProperty(string propertyName, string value);

    /// <summary>
    /// Both SetProperty overloads carry the same "setProperty" string; this form adds a priority
    /// argument.
    /// </summary>
    [DomProperty("setProperty")]
    void SetProperty(string propertyName, string value, string priority);

    [DomProperty("length")]
    int Length3 { get; }

    [DomProperty("item")]
    string this[int index] { get; }

    [DomProperty("parentRule")]
    [Browser]
    ICssRule ParentRule2 { get; }
}

[ComVisible(true)]
[ComVersionAttribute(ComVersion.Version3)]
internal interface IMediaRule
{
    /// <summary>
    /// No member of this interface carries a DomProperty attribute.
    /// </summary>
    string Type { get; }

    bool Disabled { get; set; }

    ElementRef2 OwnerNode { get; }

    IMediaRule Clone();

    string GetSelector();

    string Title { get; }

    IStringList Media { get; }
}

[ComVisible(true)]
[InteropMarker]
[DomProperty("HTMLOptionsCollection")]
[ComVersionAttribute(ComVersion.Version1)]
internal interface IHtmlOptionsCollection : IEnumerable<ElementRef>
{
    /// <summary>
    /// Unlike the int indexer below, this string indexer has no DomProperty attribute; a call with
    /// an int literal binds to the int one.
    /// </summary>
    ElementRef this[string name] { get; }

    [DomProperty("item")]
    ElementRef this[int index] { get; }

    [DomProperty("length")]
    int Length { get; }

    [DomProperty("namedItem")]
    ElementRef NamedItem(string name);
}
