/*
 * Script binding for CSSRuleList's sibling CSSCounterStyleRule: read-only name, type, prefix,
 * suffix and fallback properties, with the system value read through GetSystem rather than a
 * property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Legacy]
[Binding("CSSCounterStyleRule")]
[ComponentFlags(SpecLevel.Level3)]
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
