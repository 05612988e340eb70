/*
 * Exposes a CSS counter-style rule as a COM-visible ICssRule. It offers read-only name, type,
 * prefix, suffix and fallback.
 */
using System.Runtime.InteropServices;

[ScriptableAttribute]
[SvgElementAttribute("CSSCounterStyleRule")]
[ComVisible(true)]
[ElementKindAttribute(ApiLevel.Level3)]
internal interface ICssCounterStyleRule : ICssRule
{
    string Name
    {
        get;
    }
    string CounterType
    {
        get;
    }
    /// <summary>
    /// System is read through a method, while the other descriptors are read-only properties.
    /// </summary>
    string GetSystem();
    string Prefix
    {
        get;
    }
    string Suffix
    {
        get;
    }
    string Fallback
    {
        get;
    }
}
