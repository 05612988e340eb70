/*
 * COM-exposed, scriptable window surface whose DomName attributes bind members to web window
 * names. These cover the window, self, top, opener and parent references and frameElement, the
 * document and location, the alert, confirm and prompt dialogs, btoa and atob, localStorage and
 * matchMedia. Event, timer, history and style members come from the inherited interfaces.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ComType(ExposureLevel.Full)]
interface IWindowHost : IEventTarget, IGlobalScope, IHistoryHost, IWindowTimers, IWindowEvents, IStyleBase, System.IDisposable
{
    [DomName("window")]
    IWindowHost Window { get; }

    [DomName("self")]
    IWindowHost Self { get; }

    [DomName("document")]
    IXmlDocumentNode Document { get; }

    [DomName("name")]
    string Name { get; set; }

    [DomName("location")]
    LocationInfo Location { get; }

    [DomName("top")]
    IWindowHost Top { get; }

    [DomName("opener")]
    IWindowHost Opener { get; }

    [DomName("parent")]
    IWindowHost Parent { get; }

    [DomName("frameElement")]
    IElementNode FrameElement { get; }

    [DomName("alert")]
    void Alert(string message);

    [DomName("confirm")]
    bool Confirm(string message);

    [DomName("prompt")]
    string Prompt(string message, string defaultValue);

    /// <summary>
    /// Follows the web btoa convention of turning a binary string into Base64 text; atob below
    /// reverses the conversion.
    /// </summary>
    [DomName("btoa")]
    string Btoa(string data);

    [DomName("atob")]
    string Atob(string data);

    [DomName("localStorage")]
    IStorage LocalStorage { get; }

    [DomName("matchMedia")]
    MediaQueryList MatchMedia(string query);
}
