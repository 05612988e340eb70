/// <summary>
/// Binds CSSCounterStyleRule for scripts, exposing counter style descriptors as read-only strings,
/// with the system descriptor as the only method.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[BindingName("CSSCounterStyleRule")]
[ComPolicy(CompatibilityMode.Full)]
internal interface ICssCounterStyleRule : ICssRule
{
    string Name { get; }

    string CounterType { get; }

    string GetSystem();

    string Prefix { get; }

    string Suffix { get; }

    string Fallback { get; }
}
