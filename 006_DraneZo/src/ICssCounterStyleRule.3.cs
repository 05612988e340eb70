/// <summary>
/// COM-visible, script-exposed CSSCounterStyleRule interface extending ICssRule, with read-only
/// string properties for name, counter type, prefix, suffix and fallback; the system value is read
/// through the GetSystem method rather than a property.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSCounterStyleRule")]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface ICssCounterStyleRule : ICssRule
{
    string Name { get; }

    string CounterType { get; }

    string GetSystem();

    string Prefix { get; }

    string Suffix { get; }

    string Fallback { get; }
}
