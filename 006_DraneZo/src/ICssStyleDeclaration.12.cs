/*
 * Script-visible contract for a CSS style declaration. Each member carries a ScriptName attribute
 * that gives the name scripts use. Callers can read and write the whole text, or read, set and
 * remove single properties. They can also enumerate property names as strings and reach the rule
 * that owns the declaration.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptObject]
[ScriptName("CSSStyleDeclaration")]
[ScriptAccess(ScriptAccessKind.ReadWrite)]
interface ICssStyleDeclaration : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, IRuleOwner {
    [ScriptName("cssText")]
    string CssText {
        get;
        set;
    }

    [ScriptName("getPropertyValue")]
    string GetPropertyValue(string propertyName);

    [ScriptName("getPropertyCSSValue")]
    global::CssValue GetPropertyCssValue(string propertyName);

    [ScriptName("removeProperty")]
    string RemoveProperty(string propertyName);

    [ScriptName("getPropertyPriority")]
    string GetPropertyPriority(string propertyName);

    [ScriptName("setProperty")]
    void SetProperty(string propertyName, string value);

    /// <summary>
    /// Both overloads use the script name setProperty; this one also takes a priority string.
    /// </summary>
    [ScriptName("setProperty")]
    void SetProperty(string propertyName, string value, string priority);

    /// <summary>
    /// Scripts see this as length, but in C# it is called Length2.
    /// </summary>
    [ScriptName("length")]
    int Length2 { get; }

    /// <summary>
    /// Scripts reach this read-only indexer through the name item.
    /// </summary>
    [ScriptName("item")]
    string this[int index] { get; }

    /// <summary>
    /// ScriptNullable marks that this value may be null for scripts.
    /// </summary>
    [ScriptName("parentRule")]
    [ScriptNullable]
    global::ICssRule2 ParentRule2 { get; }
}
