/*
 * COM-visible CSS rule exposed to scripts as CSSCounterStyleRule, giving read-only access to a
 * counter style's name, type, prefix, suffix and fallback. The symbols are read through a method
 * rather than a property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomAttribute]
[ApiName("CSSCounterStyleRule")]
[ComponentVersion(AttributeTarget.Public)]
internal interface ICSSCounterStyleRule : ICSSRule
{
    string Name { get; }
    string CounterType { get; }
    string GetSymbols();
    string Prefix { get; }
    string Suffix { get; }
    string Fallback { get; }
}
