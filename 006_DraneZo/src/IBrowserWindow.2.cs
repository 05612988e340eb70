/*
 * Describes the browser window object offered to scripts, pairing each member with the lowercase
 * DOM name given in its SerialName attribute. Besides the navigation, dialog and storage members
 * here, it inherits event, timer and document-holding contracts and IDisposable.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[yov]
[Provider((ProviderKind)3)]
internal interface IBrowserWindow : IEventTarget, kek, vra, ITimerHost, aaiu, IDocumentHolder, IDisposable
{
    [SerialName("window")]
    IBrowserWindow Window { get; }
    [SerialName("self")]
    IBrowserWindow Self { get; }
    [SerialName("document")]
    ParentNode Document2 { get; }
    [SerialName("name")]
    string Name { get; set; }
    [SerialName("location")]
    aays Location { get; }
    [SerialName("top")]
    IBrowserWindow Top { get; }
    [SerialName("opener")]
    IBrowserWindow Opener { get; }
    [SerialName("parent")]
    IBrowserWindow Parent { get; }
    [SerialName("frameElement")]
    ElementStore FrameElement { get; }
    [SerialName("alert")]
    void Alert(string message);
    [SerialName("confirm")]
    bool Confirm(string message);
    [SerialName("prompt")]
    string Prompt(string message, string defaultValue);
    /// <summary>
    /// Named after the standard Base64 pair: btoa encodes and atob decodes.
    /// </summary>
    [SerialName("btoa")]
    string Btoa(string data);
    [SerialName("atob")]
    string Atob(string data);
    [SerialName("localStorage")]
    IStorage LocalStorage { get; }
    [SerialName("matchMedia")]
    tuo MatchMedia(string query);
}
