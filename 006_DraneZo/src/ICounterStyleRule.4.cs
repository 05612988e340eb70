/*
 * Extends the CSS rule interface with a counter style's name, type, system, prefix, suffix and
 * fallback, and appears to script as CSSCounterStyleRule.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptType]
[ScriptName("CSSCounterStyleRule")]
[ScriptAccess(ScriptAccessKinds.All)]
internal interface ICounterStyleRule : ICssRule2
{
	string Name { get; }

	string CounterType { get; }

	string GetSystem();

	string Prefix { get; }

	string Suffix { get; }

	string Fallback { get; }
}
