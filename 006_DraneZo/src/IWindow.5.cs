/*
 * COM-visible, restricted window contract exposed to script under DOM names. Besides its inherited
 * event, storage, history, timer and document roles, it returns window, self, top, opener and
 * parent references, the document, a settable name, location and frame element. It also declares
 * alert, confirm and prompt dialogs, Base64 helpers, local storage and media queries, and it is
 * disposable.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Restricted]
[ComVersion(ComVersion.Version3)]
internal interface IWindow : IEventTarget, IStorageAccess, IHistoryAccess, ITimerHost, IDocumentView, IDocumentHost, System.IDisposable
{
	[DomProperty("window")]
	IWindow Window
	{
		get;
	}

	[DomProperty("self")]
	IWindow Self
	{
		get;
	}

	[DomProperty("document")]
	HtmlDocument Document2
	{
		get;
	}

	[DomProperty("name")]
	string Name
	{
		get;
		set;
	}

	[DomProperty("location")]
	LocationInfo Location
	{
		get;
	}

	[DomProperty("top")]
	IWindow Top
	{
		get;
	}

	[DomProperty("opener")]
	IWindow Opener
	{
		get;
	}

	[DomProperty("parent")]
	IWindow Parent
	{
		get;
	}

	[DomProperty("frameElement")]
	ElementRef FrameElement
	{
		get;
	}

	[DomProperty("alert")]
	void Alert(string message);

	[DomProperty("confirm")]
	bool Confirm(string message);

	[DomProperty("prompt")]
	string Prompt(string message, string defaultValue);

	/// <summary>
	/// Following the DOM convention, btoa encodes text as Base64 and atob below decodes it back.
	/// </summary>
	[DomProperty("btoa")]
	string Btoa(string text);

	[DomProperty("atob")]
	string Atob(string text);

	[DomProperty("localStorage")]
	IStorage LocalStorage
	{
		get;
	}

	[DomProperty("matchMedia")]
	MediaQueryList MatchMedia(string query);
}
