/// <summary>
/// COM-visible dispatch interface for a script window object, where each member's BindingName gives
/// its script-side name, such as window, document or alert. Several properties return IWindowHost,
/// so window, self, top, opener and parent link windows to each other. On top of the inherited
/// event, timer, storage, navigation and document interfaces, it adds alert, confirm and prompt
/// dialogs, btoa and atob string conversions, localStorage and matchMedia.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Dispatch]
[ComPolicy(CompatibilityMode.Global)]
internal interface IWindowHost : IEventDispatcher, IScriptObject, ITimerHost, IStorageHost, INavigationHost, IDocumentHolder, System.IDisposable
{
    [BindingName("window")]
    IWindowHost Window { get; }

    [BindingName("self")]
    IWindowHost Self { get; }

    [BindingName("document")]
    ElementProperties Document2 { get; }

    [BindingName("name")]
    string Name { get; set; }

    [BindingName("location")]
    LocationInfo Location { get; }

    [BindingName("top")]
    IWindowHost Top { get; }

    [BindingName("opener")]
    IWindowHost Opener { get; }

    [BindingName("parent")]
    IWindowHost Parent { get; }

    [BindingName("frameElement")]
    DomElement FrameElement { get; }

    [BindingName("alert")]
    void Alert(string message);

    [BindingName("confirm")]
    bool Confirm(string message);

    [BindingName("prompt")]
    string Prompt(string message, string defaultValue);

    [BindingName("btoa")]
    string Btoa(string data);

    [BindingName("atob")]
    string Atob(string data);

    [BindingName("localStorage")]
    IWebStorage LocalStorage { get; }

    [BindingName("matchMedia")]
    MediaQueryList MatchMedia(string query);
}
