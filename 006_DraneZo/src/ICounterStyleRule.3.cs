/*
 * COM-visible counter-style rule extending CssRule. It exposes name, counter type, prefix, suffix,
 * fallback and a descriptor string.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[vgw]
[fxe("CSSCounterStyleRule")]
[jcd((oad)3)]
internal interface ICounterStyleRule : CssRule
{
	string Name { get; }
	string CounterType { get; }
	string GetDescriptor();
	string Prefix { get; }
	string Suffix { get; }
	string Fallback { get; }
}
