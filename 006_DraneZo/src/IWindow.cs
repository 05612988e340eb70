/*
 * Script-visible window object that combines event, console, document, timer and view hosting and
 * is disposable. It exposes the browser window members by DomName: related windows, document,
 * name, location, dialogs, Base64 helpers, localStorage and matchMedia.
 */
using System;
using System.Runtime.Versioning;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;

#nullable disable
[ComVisible(true)]
[Scriptable]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IWindow : IEventTarget, IConsoleHost, IDocumentHost, ITimerHost, IDocumentViewProvider, IDocumentHost2, IDisposable
{
  /// <summary>
  /// window, self, top, opener and parent all return IWindow; in browsers window and self refer to
  /// the window itself.
  /// </summary>
  [DomName("window")]
  IWindow Window2 { get; }

  [DomName("self")]
  IWindow Self2 { get; }

  [DomName("document")]
  DocumentNode2 Document2 { get; }

  [DomName("name")]
  string Name2 { get; set; }

  [DomName("location")]
  ILocation Location2 { get; }

  [DomName("top")]
  IWindow Top3 { get; }

  [DomName("opener")]
  IWindow Opener2 { get; }

  [DomName("parent")]
  IWindow Parent2 { get; }

  [DomName("frameElement")]
  ContainerElement FrameElement2 { get; }

  [DomName("alert")]
  void Alert(string p0);

  [DomName("confirm")]
  bool Confirm(string p0);

  [DomName("prompt")]
  string Prompt(string p0, string p1);

  /// <summary>
  /// btoa Base64-encodes a string, so "ab" becomes "YWI="; atob below reverses it.
  /// </summary>
  [DomName("btoa")]
  string Btoa(string p0);

  [DomName("atob")]
  string Atob(string p0);

  [DomName("localStorage")]
  IWebStorage LocalStorage2 { get; }

  [DomName("matchMedia")]
  FrameHandle MatchMedia(string p0);
}
