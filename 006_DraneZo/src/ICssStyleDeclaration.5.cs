/*
 * Script-facing CSSStyleDeclaration that can be enumerated as property name strings. The whole
 * declaration can be read or written through cssText, or read item by item using length and an
 * index. Single properties are read, set, removed or queried for their priority by name.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("CSSStyleDeclaration")]
[Flags2(DispatchKind.Dual)]
internal interface ICssStyleDeclaration : IEnumerable<string>, System.Collections.IEnumerable, ICssStyleDeclaration2
{
    [ScriptName("cssText")]
    string CssText
    {
        get;
        set;
    }
    [ScriptName("getPropertyValue")]
    string GetPropertyValue(string propertyName);
    [ScriptName("getPropertyCSSValue")]
    ConvertedType GetPropertyCssValue(string propertyName);
    [ScriptName("removeProperty")]
    string RemoveProperty(string propertyName);
    [ScriptName("getPropertyPriority")]
    string GetPropertyPriority(string propertyName);
    [ScriptName("setProperty")]
    void SetProperty(string propertyName, string value);
    /// <summary>
    /// This three-argument overload uses the same setProperty script name as the two-argument one,
    /// so scripts reach both through one name.
    /// </summary>
    [ScriptName("setProperty")]
    void SetProperty(string propertyName, string value, string priority);
    [ScriptName("length")]
    int Length2
    {
        get;
    }
    [ScriptName("item")]
    string this[int index]
    {
        get;
    }
    [ScriptName("parentRule")]
    [ScriptNullable]
    SourceLocation ParentRule2
    {
        get;
    }
}
