/*
 * Script-facing window object whose BindingName attributes give each member the name it carries in
 * script, following the browser window API. The navigation members window, self, top, opener and
 * parent all return this same interface. It also inherits the event, timer, disposal and
 * document-holder contracts.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVisibleWrapper]
[Attribute2((IAttributeValue2)3)]
internal interface IBrowserWindow : IEventDispatcher, IJsEventTarget, IJsDisposable, ITimerHost, IDefaultViewDocument, IDocumentHolder2, IDisposable
{
    [BindingName("window")]
    IBrowserWindow Window
    {
        get;
    }

    [BindingName("self")]
    IBrowserWindow Self
    {
        get;
    }

    [BindingName("document")]
    ElementQuery Document2
    {
        get;
    }

    /// <summary>
    /// This is the only member with a setter, exposed to script as name.
    /// </summary>
    [BindingName("name")]
    string WindowName
    {
        get;
        set;
    }

    [BindingName("location")]
    IJsLocationInfo Location
    {
        get;
    }

    [BindingName("top")]
    IBrowserWindow Top
    {
        get;
    }

    [BindingName("opener")]
    IBrowserWindow Opener
    {
        get;
    }

    [BindingName("parent")]
    IBrowserWindow Parent
    {
        get;
    }

    [BindingName("frameElement")]
    ElementNode FrameElement
    {
        get;
    }

    [BindingName("alert")]
    void Alert(string message);

    [BindingName("confirm")]
    bool Confirm(string message);

    [BindingName("prompt")]
    string Prompt(string message, string defaultText);

    /// <summary>
    /// btoa and atob follow the web pair: btoa encodes text to base64 and atob decodes base64 back
    /// to text.
    /// </summary>
    [BindingName("btoa")]
    string Btoa(string data);

    [BindingName("atob")]
    string Atob(string data);

    [BindingName("localStorage")]
    IStorage LocalStorage
    {
        get;
    }

    [BindingName("matchMedia")]
    IJsMediaQuery MatchMedia(string query);
}
