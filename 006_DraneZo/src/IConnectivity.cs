/// <summary>
/// Exposes a read-only onLine flag to script under its binding name.
/// </summary>
[Scriptable]
internal interface IConnectivity {
    [BindingName("onLine")]
    bool onLine {
        get;
    }
}
