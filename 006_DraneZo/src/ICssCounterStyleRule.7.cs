/// <summary>
/// Exposes a CSS counter-style rule under the DOM name CSSCounterStyleRule, with read-only name,
/// counter type, prefix, suffix and fallback; the system is read through a method.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("CSSCounterStyleRule")]
[ComVisible(CompatibilityLevel.Full)]
internal interface ICssCounterStyleRule : ICssRule
{
    string Name { get; }
    string CounterType { get; }
    string GetSystem();
    string Prefix { get; }
    string Suffix { get; }
    string Fallback { get; }
}
