/// <summary>
/// Exposes a CSS counter style rule to script as CSSCounterStyleRule, with read-only name, type,
/// prefix, suffix and fallback, and a method that returns its symbols.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ScriptName("CSSCounterStyleRule")]
[Flags2(DispatchKind.DualInterface)]
internal interface ICssCounterStyleRule : SourceLocation
{
    string Name { get; }
    string CounterType { get; }
    string GetSymbols();
    string Prefix { get; }
    string Suffix { get; }
    string Fallback { get; }
}
