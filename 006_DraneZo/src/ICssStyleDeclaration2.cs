using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// Script-facing CSSStyleDeclaration. Enumerating it yields property names as strings.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSStyleDeclaration")]
[ApiVersion(ApiVersionKind.Level3)]
interface ICssStyleDeclaration2 : IEnumerable<string>, IEnumerable, ICssStyleDeclaration
{

    /// <summary>
    /// Under CSSOM, setting cssText replaces every declaration in the block.
    /// </summary>
    [DomName("cssText")]
    String CssText { get; set; }

    [DomName("getPropertyValue")]
    String GetPropertyValue(String propertyName);

    /// <summary>
    /// Returns a CssValue object where GetPropertyValue returns a string.
    /// </summary>
    [DomName("getPropertyCSSValue")]
    CssValue GetPropertyCSSValue(string propertyName);

    /// <summary>
    /// Under CSSOM, returns the value the property had before removal.
    /// </summary>
    [DomName("removeProperty")]
    String RemoveProperty(String propertyName);

    /// <summary>
    /// Returns the priority of the declaration, such as "important".
    /// </summary>
    [DomName("getPropertyPriority")]
    String GetPropertyPriority(String propertyName);

    [DomName("setProperty")]
    void SetProperty(string propertyName, string value);

    /// <summary>
    /// Passing "important" as the priority marks the declaration !important.
    /// </summary>
    [DomName("setProperty")]
    void SetProperty(string propertyName, string value, string priority);

    // <summary>
    // Returns the count of properties that are in this declaration.
    // See the Property Index section and the getPropertyValue method for more detail.
    // </summary>
    [DomName("length")]
    int Length2 { get; }

    // <summary>
    // Returns a property name.
    // See the Property Index section for more detail.
    // </summary>
    [IndexerName("Item")]
    [DomName("item")]
    string this[int index] { get; }

    [DomName("parentRule")]
    [Optional]
    ICssRule ParentRule2 { get; }
}
