/// <summary>
/// A COM-visible, disposable service provider that exposes security, the active document, window,
/// network stream and DOM implementation, and can return an IBrowserHost.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Provider(ProviderKind.Interface)]
internal interface IBrowserHost : System.IServiceProvider, System.IDisposable {
    aey Security { get; }
    IBrowserHost GetHost();
    ParentNode ActiveDocument { get; }
    IBrowserWindow Window { get; }
    IResponseStream Network { get; }
    IDomImplementation DOMImplementation { get; }
}
