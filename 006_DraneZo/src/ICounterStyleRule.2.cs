/*
 * Script-exposed, read-only view of a counter-style rule: its name, type, prefix, suffix and
 * fallback, plus a method that returns the system name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[BindingName("CSSCounterStyleRule")]
[Attribute2(IAttributeValue2.Window | IAttributeValue2.Worker)]
internal interface ICounterStyleRule : ICssRule
{
    string Name { get; }
    string CounterType { get; }
    string GetSystemName();
    string Prefix { get; }
    string Suffix { get; }
    string Fallback { get; }
}
