/// <summary>
/// Exposes a COM-visible, disposable context's security, nested scopes, active document, window,
/// network source and DOM implementation.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[jcd((oad)3)]
internal interface IBrowserContext : System.IServiceProvider, System.IDisposable
{
    urz Security { get; }
    IBrowserContext CreateScope();
    ssv ActiveDocument { get; }
    IBrowserWindow Window { get; }
    IPipeSource Network { get; }
    IDOMImplementation DOMImplementation { get; }
    
}
