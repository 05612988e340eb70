/*
 * Script-visible CSS counter-style rule with name, type, prefix, suffix, fallback and symbol text,
 * exposed to the DOM as CSSCounterStyleRule.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("CSSCounterStyleRule")]
[Priority(PriorityLevel.High)]
internal interface ICounterStyle : ICssRule
{
	string Name { get; }
	string CounterType { get; }
	string GetSymbolText();
	string Prefix { get; }
	string Suffix { get; }
	string Fallback { get; }
}
