/*
 * Exposes a browser-style window object to scripts by forwarding many of its members to the
 * DataSource stored in currentFrame. Event properties add and remove listeners on the inherited
 * ScriptEventTarget under names taken from StringTable2. Timers go through the object returned by
 * the frame's ecrx(). Document, GetService, Top, Parent and Opener all read the same frame. Btoa
 * and Atob convert between strings and Latin-1 bytes without using the frame, and Dispose2
 * disposes the frame and then clears the field.
 */
using System;
using System.Text;

/// <summary>
/// Window object that returns itself from Window, Self and DefaultView, and from the explicit
/// IDocumentHost2.Document3, so a script reaching for any of these gets this same instance.
/// </summary>
[Scriptable]
internal class HtmlWindow : ScriptEventTarget, IServiceProvider, IWindow2, IWindow, IEventTarget, IConsoleHost, IDocumentHost, ITimerHost, IDocumentViewProvider, IDocumentHost2, IDisposable
{
	private readonly ILocation location;

	/// <summary>
	/// Frame that every frame-dependent member reads through GetCurrentFrame. In the shown code it
	/// changes only in Dispose2, which disposes it and then sets it to null.
	/// </summary>
	private DataSource currentFrame;

	private string name;

	private IHistory history;

	private INavigator navigator;

	private IConsole console;

	/// <summary>
	/// Returns the stored frame unchanged, with no lookup or fallback. It is null once Dispose2 has
	/// run, and Parent and Dispose2 check for that.
	/// </summary>
	internal DataSource GetCurrentFrame()
	{
		DataSource result = currentFrame;
		while (true)
		{
			return result;
		}
	}

	private void SetCurrentFrame(DataSource frame)
	{
		currentFrame = frame;
	}

	/// <summary>
	/// Service lookup is handed entirely to the current frame, so the answer for any type depends
	/// on which DataSource is attached.
	/// </summary>
	public object GetService(Type? type)
	{
		while (true)
		{
			return GetCurrentFrame().GetService(type);
		}
	}

	public event ChangeEventHandler OnAbort
	{
		add
		{
			// Each event property maps to one listener name from StringTable2. Add and remove use
			// the same key, so a removal finds the handler that was added under it; both pass
			// false as the third argument.
			AddEventListener(StringTable2.ezih(936406414), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406414), value, false);
		}
	}

	public event ChangeEventHandler OnBeforeUnload
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406426), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406426), value, false);
		}
	}

	public event ChangeEventHandler OnBlur
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406423), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406423), value, false);
		}
	}

	public event ChangeEventHandler OnCanPlay
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406434), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406434), value, false);
		}
	}

	public event ChangeEventHandler OnCanPlayThrough
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406460), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406460), value, false);
		}
	}

	public event ChangeEventHandler OnChange
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406343), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406343), value, false);
		}
	}

	public event ChangeEventHandler OnClick
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406354), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406354), value, false);
		}
	}

	public event ChangeEventHandler OnDblClick
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406382), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406382), value, false);
		}
	}

	public event ChangeEventHandler OnDrag
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406398), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406398), value, false);
		}
	}

	public event ChangeEventHandler OnDragEnd
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406287), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406287), value, false);
		}
	}

	public event ChangeEventHandler OnDragEnter
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406290), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406290), value, false);
		}
	}

	public event ChangeEventHandler OnDragLeave
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406316), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406316), value, false);
		}
	}

	public event ChangeEventHandler OnDragOver
	{
		add
		{
			AddEventListener(StringTable2.ezih(936877319), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936877319), value, false);
		}
	}

	public event ChangeEventHandler OnDragStart
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406328), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406328), value, false);
		}
	}

	public event ChangeEventHandler OnDrop
	{
		add
		{
			AddEventListener(StringTable2.ezih(936784954), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936784954), value, false);
		}
	}

	public event ChangeEventHandler OnDurationChange
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406324), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406324), value, false);
		}
	}

	public event ChangeEventHandler OnEmptied
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406726), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406726), value, false);
		}
	}

	public event ChangeEventHandler OnEnded
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406736), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406736), value, false);
		}
	}

	public event ChangeEventHandler OnError
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406753), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406753), value, false);
		}
	}

	public event ChangeEventHandler OnFocus
	{
		add
		{
			// Unlike the other event properties, adding a focus handler passes an EventOptions
			// object with gvqj set to true instead of the plain false flag. The remove accessor
			// below still passes false.
			string type = StringTable2.ezih(936406781);
			EventOptions options = new EventOptions();
			options.gvqj(true);
			AddEventListener(type, value, options);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406781), value, false);
		}
	}

	public event ChangeEventHandler OnInput
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406666), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406666), value, false);
		}
	}

	public event ChangeEventHandler OnKeyDown
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406681), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406681), value, false);
		}
	}

	public event ChangeEventHandler OnKeyPress
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406700), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406700), value, false);
		}
	}

	public event ChangeEventHandler OnKeyUp
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406716), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406716), value, false);
		}
	}

	public event ChangeEventHandler OnLoad
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406604), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406604), value, false);
		}
	}

	public event ChangeEventHandler OnLoadedData
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406611), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406611), value, false);
		}
	}

	public event ChangeEventHandler OnLoadedMetadata
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406626), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406626), value, false);
		}
	}

	public event ChangeEventHandler OnLoadStart
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406642), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406642), value, false);
		}
	}

	public event ChangeEventHandler OnMessage
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406531), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406531), value, false);
		}
	}

	public event ChangeEventHandler OnMouseDown
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406547), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406547), value, false);
		}
	}

	public event ChangeEventHandler OnMouseMove
	{
		add
		{
			AddEventListener(StringTable2.ezih(936460892), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936460892), value, false);
		}
	}

	public event ChangeEventHandler OnMouseOut
	{
		add
		{
			AddEventListener(StringTable2.ezih(936720073), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936720073), value, false);
		}
	}

	public event ChangeEventHandler OnMouseOver
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406588), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406588), value, false);
		}
	}

	public event ChangeEventHandler OnMouseUp
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406985), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406985), value, false);
		}
	}

	public event ChangeEventHandler OnMouseWheel
	{
		add
		{
			AddEventListener(StringTable2.ezih(936407003), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936407003), value, false);
		}
	}

	public event ChangeEventHandler OnMove
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406996), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406996), value, false);
		}
	}

	public event ChangeEventHandler OnOffline
	{
		add
		{
			AddEventListener(StringTable2.ezih(936878005), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936878005), value, false);
		}
	}

	public event ChangeEventHandler OnOnline
	{
		add
		{
			AddEventListener(StringTable2.ezih(936407035), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936407035), value, false);
		}
	}

	public event ChangeEventHandler OnPageHide
	{
		add
		{
			AddEventListener(StringTable2.ezih(936684954), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936684954), value, false);
		}
	}

	public event ChangeEventHandler OnPageShow
	{
		add
		{
			AddEventListener(StringTable2.ezih(936407030), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936407030), value, false);
		}
	}

	public event ChangeEventHandler OnPause
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406913), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406913), value, false);
		}
	}

	public event ChangeEventHandler OnPlay
	{
		add
		{
			AddEventListener(StringTable2.ezih(936877614), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936877614), value, false);
		}
	}

	public event ChangeEventHandler OnPlaying
	{
		add
		{
			AddEventListener(StringTable2.ezih(936727962), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936727962), value, false);
		}
	}

	public event ChangeEventHandler OnPopState
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406931), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406931), value, false);
		}
	}

	public event ChangeEventHandler OnProgress
	{
		add
		{
			AddEventListener(StringTable2.ezih(936878010), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936878010), value, false);
		}
	}

	public event ChangeEventHandler OnRateChange
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406957), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406957), value, false);
		}
	}

	public event ChangeEventHandler OnRedo
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406975), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406975), value, false);
		}
	}

	public event ChangeEventHandler OnReset
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406862), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406862), value, false);
		}
	}

	public event ChangeEventHandler OnResize
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406873), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406873), value, false);
		}
	}

	public event ChangeEventHandler OnResizeEnd
	{
		add
		{
			AddEventListener(StringTable2.ezih(936406894), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936406894), value, false);
		}
	}

	public event ChangeEventHandler OnResizeStart
	{
		add
		{
			AddEventListener(StringTable2.ezih(936397563), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936397563), value, false);
		}
	}

	public event ChangeEventHandler OnScroll
	{
		add
		{
			AddEventListener(StringTable2.ezih(936397450), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936397450), value, false);
		}
	}

	public event ChangeEventHandler OnSeeked
	{
		add
		{
			AddEventListener(StringTable2.ezih(936397464), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936397464), value, false);
		}
	}

	public event ChangeEventHandler OnSeeking
	{
		add
		{
			AddEventListener(StringTable2.ezih(936397485), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936397485), value, false);
		}
	}

	public event ChangeEventHandler OnSelect
	{
		add
		{
			AddEventListener(StringTable2.ezih(936877331), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936877331), value, false);
		}
	}

	public event ChangeEventHandler OnShow
	{
		add
		{
			AddEventListener(StringTable2.ezih(936397500), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936397500), value, false);
		}
	}

	public event ChangeEventHandler OnStalled
	{
		add
		{
			AddEventListener(StringTable2.ezih(936397390), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936397390), value, false);
		}
	}

	public event ChangeEventHandler OnStorage
	{
		add
		{
			AddEventListener(StringTable2.ezih(936397401), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936397401), value, false);
		}
	}

	public event ChangeEventHandler OnSuspend
	{
		add
		{
			AddEventListener(StringTable2.ezih(936397418), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936397418), value, false);
		}
	}

	public event ChangeEventHandler OnTimeUpdate
	{
		add
		{
			AddEventListener(StringTable2.ezih(936397435), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936397435), value, false);
		}
	}

	public event ChangeEventHandler OnUndo
	{
		add
		{
			AddEventListener(StringTable2.ezih(936397428), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936397428), value, false);
		}
	}

	public event ChangeEventHandler OnUnload
	{
		add
		{
			AddEventListener(StringTable2.ezih(936397318), value, false);
		}
		remove
		{
			RemoveEventListener(StringTable2.ezih(936397318), value, false);
		}
	}

	/// <summary>
	/// Core timeout overload that the other setTimeout overloads reach, directly or through one
	/// another. It hands the handler, delay and extra arguments to bvga on the frame's ecrx()
	/// object and returns the int handle that ClearTimeout later takes.
	/// </summary>
	public int SetTimeout(object handler, int timeout, params object[] arguments)
	{
		return GetCurrentFrame().ecrx().bvga(handler, timeout, arguments);
	}

	[DomName("setTimeout")]
	public int SetTimeout(object handler, int timeout, object argument)
	{
		// Wraps the single script argument in a one-element array, so the handler receives it as
		// its only extra argument.
		return SetTimeout(handler, timeout, new object[1] { argument });
	}

	[DomName("setTimeout")]
	public int SetTimeout(object handler, int timeout)
	{
		// With no extra arguments, an empty array rather than null is passed on.
		return SetTimeout(handler, timeout, new object[0]);
	}

	[DomName("setTimeout")]
	public int SetTimeout(object handler)
	{
		// Default delay of 4. Trace: SetTimeout(h) calls SetTimeout(h, 4), which calls
		// SetTimeout(h, 4, new object[0]) and so reaches bvga(h, 4, []).
		return SetTimeout(handler, 4);
	}

	public void ClearTimeout(int handle)
	{
		// Cancels through bvgc on the same ecrx() object that bvga used to issue the handle.
		GetCurrentFrame().ecrx().bvgc(handle);
	}

	public int SetInterval(object handler, int timeout, params object[] arguments)
	{
		// Core interval overload, the counterpart of SetTimeout, routed to bvgb instead of bvga.
		// Its handle is cancelled by ClearInterval.
		return GetCurrentFrame().ecrx().bvgb(handler, timeout, arguments);
	}

	[DomName("setInterval")]
	public int SetInterval(object handler, int timeout)
	{
		return SetInterval(handler, timeout, new object[0]);
	}

	[DomName("setInterval")]
	public int SetInterval(object handler)
	{
		// Same default delay of 4 as SetTimeout. Trace: SetInterval(h) becomes SetInterval(h, 4)
		// and then bvgb(h, 4, []).
		return SetInterval(handler, 4);
	}

	public void ClearInterval(int handle)
	{
		// Cancels through bvgd, the partner of the bvgb call that created the interval.
		GetCurrentFrame().ecrx().bvgd(handle);
	}

	public IWindow Window => this;

	public IWindow Self => this;

	/// <summary>
	/// Read from the frame on every access, so it follows whatever ActiveDocument the frame
	/// currently holds.
	/// </summary>
	public DocumentNode2 Document => GetCurrentFrame().ActiveDocument;

	IDocumentViewProvider IDocumentHost2.Document3 => this;

	public IDocumentHost2 DefaultView
	{
		get
		{
			while (true)
			{
				return this;
			}
		}
	}

	public string Name
	{
		get
		{
			while (true)
			{
				return name;
			}
		}
		set
		{
			name = value;
		}
	}

	public ILocation Location
	{
		get
		{
			while (true)
			{
				return location;
			}
		}
	}

	public IHistory History
	{
		get
		{
			while (true)
			{
				return history;
			}
		}
		private set
		{
			history = value;
		}
	}

	public INavigator Navigator
	{
		get
		{
			while (true)
			{
				return navigator;
			}
		}
		private set
		{
			navigator = value;
		}
	}

	public IConsole Console
	{
		get
		{
			while (true)
			{
				return console;
			}
		}
		private set
		{
			console = value;
		}
	}

	/// <summary>
	/// Walks the ecrb() chain up to its end and returns that frame's window. Example: if the
	/// current frame C has ecrb() = B, B has ecrb() = A, and A has ecrb() = null, the loop steps C
	/// to B to A and returns A.Window. A frame whose ecrb() is null returns its own window.
	/// </summary>
	public IWindow Top
	{
		get
		{
			DataSource frame = GetCurrentFrame();
			while (frame.ecrb() != null)
			{
				frame = frame.ecrb();
			}
			return frame.Window;
		}
	}

	/// <summary>
	/// Uses the same ecrb() link as Parent, but yields null through ?. when there is no such frame,
	/// instead of falling back to the frame's own window.
	/// </summary>
	public IWindow Opener => GetCurrentFrame().ecrb()?.Window;

	/// <summary>
	/// Returns the window of the frame's ecrb() when there is one, and otherwise the current
	/// frame's own window. It returns null only when no frame is attached, such as after Dispose2.
	/// </summary>
	public IWindow Parent
	{
		get
		{
			DataSource frame = GetCurrentFrame();
			if (frame != null)
			{
				if (frame.ecrb() != null)
				{
					return frame.ecrb().Window;
				}
				return frame.Window;
			}
			return null;
		}
	}

	/// <summary>
	/// Always null; no element is reported as hosting this window.
	/// </summary>
	public ContainerElement FrameElement => null;

	/// <summary>
	/// Passes the current Document to Services.dcf.baby on every read; nothing is cached here.
	/// </summary>
	public IWebStorage LocalStorage => Services.dcf.baby(Document);

	public void PostMessage(object message)
	{
	}

	public void Alert(string message)
	{
	}

	public bool Confirm(string message)
	{
		return false;
	}

	/// <summary>
	/// Answers with the supplied default without asking anyone, turning a null default into an
	/// empty string.
	/// </summary>
	public string Prompt(string message, string defaultValue)
	{
		if (defaultValue == null)
		{
			defaultValue = string.Empty;
		}
		return defaultValue;
	}

	/// <summary>
	/// Any char above U+00FF is rejected through ThrowHelper.ThrowError5, so every remaining char
	/// fits in one Latin-1 byte. Example: "hi" gives bytes 0x68 0x69 and then "aGk=", while "é"
	/// (0xE9) gives "6Q==". A string containing '€' (U+20AC) throws before any encoding happens.
	/// </summary>
	public string Btoa(string data)
	{
		foreach (char c in data)
		{
			if (c > '\u00ff')
			{
				ThrowHelper.ThrowError5();
			}
		}
		return Convert.ToBase64String(Encoding.GetEncoding(28591).GetBytes(data));
	}

	public string Atob(string data)
	{
		// Copies only the chars for which CharFilter.dzof returns false into a pooled
		// StringBuilder before decoding. The builder goes back to the pool before FromBase64String
		// runs, so it is returned even when decoding throws.
		StringBuilder stringBuilder = StringBuilderPool.awbo();
		foreach (char c in data)
		{
			if (!CharFilter.dzof(c))
			{
				stringBuilder.Append(c);
			}
		}
		string s = stringBuilder.ToString();
		StringBuilderPool.awbp(stringBuilder);
		// Convert.FromBase64String throws FormatException if what is left after filtering is not
		// well-formed base64, for example when the length is wrong or an illegal char remains.
		byte[] bytes = Convert.FromBase64String(s);
		// Decoded bytes are read as Latin-1, one char per byte, the same encoding Btoa writes, so the
		// two methods pair up.
		return Encoding.GetEncoding(28591).GetString(bytes);
	}

	/// <summary>
	/// Builds a new FrameHandle for the current frame and the query text on each call; nothing is
	/// shared between calls with the same query.
	/// </summary>
	public FrameHandle MatchMedia(string query)
	{
		return new FrameHandle(GetCurrentFrame(), query);
	}

	protected override void Dispose2(bool disposing)
	{
		// The frame is disposed only when disposing is true and a frame is still attached.
		// Clearing it afterwards means a second call finds null and does nothing.
		if (disposing && GetCurrentFrame() != null)
		{
			GetCurrentFrame().Dispose();
			SetCurrentFrame(null);
		}
	}
}
