/*
 * Script-facing window contract that is COM-visible and scoped to windows. Each member carries a
 * Tag attribute with its script name, such as window, document, location, alert, btoa or
 * matchMedia. It also inherits event target, DOM tree, timer, document view, host and disposal
 * contracts.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

[ComVisible(true)]
[BrowserApi]
[Scope(ElementKind.Window)]
internal interface IWindowHost2 : IEventTarget, IDomTree, IHostBase2, ITimerHost, IDocumentView, IDocumentHost, IDisposable

{

	/// <summary>
	/// Window, self, top, opener and parent all return the same IWindowHost2 type, so they chain.
	/// </summary>
	[Tag("window")]
	public abstract IWindowHost2 Window2 { get; }

	[Tag("self")]
	public abstract IWindowHost2 Self2 { get; }

	[Tag("document")]
	public abstract DomDocument Document2 { get; }

	[Tag("name")]
	public abstract string Name3 { get; set; }

	[Tag("location")]
	public abstract LocationProxy Location2 { get; }

	[Tag("top")]
	public abstract IWindowHost2 Top4 { get; }

	[Tag("opener")]
	public abstract IWindowHost2 Opener2 { get; }

	[Tag("parent")]
	public abstract IWindowHost2 Parent2 { get; }

	[Tag("frameElement")]
	public abstract Element6 FrameElement2 { get; }

	[Tag("alert")]
	public abstract void Alert(string message);

	[Tag("confirm")]
	public abstract bool Confirm(string message);

	/// <summary>
	/// Prompt takes a message and a default value and returns a string.
	/// </summary>
	[Tag("prompt")]
	public abstract string Prompt(string message, string defaultValue);

	/// <summary>
	/// The tags match the standard browser window functions of the same name.
	/// </summary>
	[Tag("btoa")]
	public abstract string Btoa(string data);

	[Tag("atob")]
	public abstract string Atob(string data);

	[Tag("localStorage")]
	public abstract IStorage LocalStorage2 { get; }

	[Tag("matchMedia")]
	public abstract MediaQuery MatchMedia(string query);
}
