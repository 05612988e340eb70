using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

/// <summary>
/// Script sees each member under its DomName, so renaming a C# member leaves the script name
/// unchanged.
/// </summary>
[ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IWindow2 : IEventDispatcher2, hcj, bsw, IWindowTimers, IDocumentView, IDocumentHolder2, IDisposable
{
    [DomName("window")]
    IWindow2 Window
    {
        get;
    }

    [DomName("self")]
    IWindow2 Self
    {
        get;
    }

    [DomName("document")]
    GraphicsStateValue Document2
    {
        get;
    }

    [DomName("name")]
    string Name
    {
        get;
        set;
    }

    [DomName("location")]
    ihy Location
    {
        get;
    }

    /// <summary>
    /// Top, Opener and Parent have no setter, so script cannot reassign them through this
    /// interface.
    /// </summary>
    [DomName("top")]
    IWindow2 Top
    {
        get;
    }

    [DomName("opener")]
    IWindow2 Opener
    {
        get;
    }

    [DomName("parent")]
    IWindow2 Parent
    {
        get;
    }

    [DomName("frameElement")]
    CodeEntry FrameElement
    {
        get;
    }

    [DomName("alert")]
    void Alert(string message);

    [DomName("confirm")]
    bool Confirm(string message);

    [DomName("prompt")]
    string Prompt(string message, string defaultValue);

    /// <summary>
    /// btoa and atob are the script names; on the C# side they map to ToBase64 and FromBase64.
    /// </summary>
    [DomName("btoa")]
    string ToBase64(string data);

    [DomName("atob")]
    string FromBase64(string data);

    [DomName("localStorage")]
    IStorage LocalStorage
    {
        get;
    }

    [DomName("matchMedia")]
    ndl MatchMedia(string query);
}
