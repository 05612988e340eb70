/*
 * Read-only view of a counter-style rule with name, type, prefix, suffix and fallback strings. Its
 * symbols come from a method, GetSymbols, rather than a property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("CSSCounterStyleRule")]
[ApiVersion(ApiVersionKind.Level3)]
internal interface ICounterStyleRule : ICssRule
{
    string Name
    {
        get;
    }

    string CounterType
    {
        get;
    }

    string GetSymbols();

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
