/// <summary>
/// COM-visible browser application that is also an IServiceProvider and IDisposable; it exposes
/// security, the active document, window, network runner and DOM implementation, and Clone yields
/// another IBrowserApplication.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Reveal(RevealOrder.Exposed)]
internal interface IBrowserApplication : System.IServiceProvider, System.IDisposable
{
    SecurityManager Security
    {
        get;
    }

    IBrowserApplication Clone();

    DomDocument ActiveDocument
    {
        get;
    }

    IBrowserWindow Window
    {
        get;
    }

    IQueryRunner Network
    {
        get;
    }

    IDomImplementation DOMImplementation
    {
        get;
    }

}
