/// <summary>
/// Disposable, COM-visible browser host that is also a service provider. It exposes security,
/// window, network, active document and DOM implementation, and GetParent returns another host, so
/// hosts can form a chain.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface IBrowserHost : System.IServiceProvider, System.IDisposable {
    SecurityManager Security {
        get;
    }
    IBrowserHost GetParent();
    NodeFilter ActiveDocument {
        get;
    }
    IBrowserWindow Window {
        get;
    }
    IScopeProvider Network {
        get;
    }
    IDomImplementation DOMImplementation {
        get;
    }

}
