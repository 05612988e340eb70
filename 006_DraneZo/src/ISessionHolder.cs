/// <summary>
/// Disposable holder that exposes its session as an ITypedValue.
/// </summary>
internal interface ISessionHolder : System.IDisposable {
    ITypedValue GetSession();
}
