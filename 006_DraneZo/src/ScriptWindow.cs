/*
 * Acts as a window object whose identity properties (Window, Self, DefaultView and the
 * IDocumentView2 proxy) all return the instance itself. Document, window-chain lookups, services,
 * storage, media queries and timers are all reached through one CreationContext held in
 * currentFrame, so that frame is the shared state nearly every member depends on. Parent, Top and
 * Opener move between frames by following gqxq() links and returning each frame's Window. Dozens
 * of Attach/Detach method pairs each resolve a name through StringTable5.Lookup and pass it, with
 * the handler, to the inherited listener methods. Btoa and Atob convert between text and Base64
 * through code page 28591, one byte per character. ReleaseManagedState disposes the frame and
 * clears it, after which most frame-dependent members have nothing to reach.
 */
using System;
using System.Linq;

/// <summary>
/// Represents the `window` object that is part of the `window` object model.
/// </summary>
[InteropMarker]
internal class ScriptWindow : EventListenerHost, System.IServiceProvider, IWindow2, IWindow, IEventDispatcher, IEventSource, IStorageHost, ITimers, IDefaultViewHost, IDocumentView2, System.IDisposable
{
	#region Fields
    /// <summary>
    /// Being readonly, this field can only be set by an initializer or constructor; Location just
    /// hands it out and nothing here replaces it.
    /// </summary>
    readonly ILocation location;
    #endregion

    #region Properties

    /// <summary>
    /// Window, Self and DefaultView all return this same instance, so reference comparisons between
    /// any two of them are true.
    /// </summary>
    public IWindow Window => this;

    public IWindow Self => this;

    /// <summary>
    /// Not cached: each read calls GetCurrentFrame().ActiveDocument, so it follows whatever
    /// document the frame holds at that moment, and it throws NullReferenceException once
    /// ReleaseManagedState has cleared the frame.
    /// </summary>
    public DocumentContext Document => GetCurrentFrame().ActiveDocument;

    /// <summary>
    /// Explicit interface member, reachable only through an IDocumentView2 reference; it returns
    /// this, so the global proxy and the default view are the same object.
    /// </summary>
    IDefaultViewHost IDocumentView2.GlobalProxy => this;

    public IDocumentView2 DefaultView => this;

    /// <summary>
    /// No validation: any string, including null, is stored and returned unchanged.
    /// </summary>
    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public ILocation Location { get { return location; } }

    /// <summary>
    /// History, Navigator and Console can only be assigned from inside this class, through their
    /// private setters.
    /// </summary>
    public ITransactionLog History
    {
        get { return history; }
        private set { history = value; }
    }

    public IReader2 Navigator
    {
        get { return navigator; }
        private set { navigator = value; }
    }

    public IConsole Console
    {
        get { return console; }
        private set { console = value; }
    }

    #region Window
    /// <summary>
    /// Walks upward by calling gqxq() until it returns null and answers that last frame's Window.
    /// For example, with current frame A whose gqxq() is B, and B's gqxq() null, the loop moves
    /// once and returns B.Window. Unlike Parent, the starting frame is not checked for null, so
    /// after release this getter throws NullReferenceException.
    /// </summary>
    public IWindow Top
    {
        get
        {
            CreationContext window = GetCurrentFrame();
            // gqxq() is called twice per step, once to test and once to advance, so the loop stops
            // at the first frame whose link is null; a frame with no link at all returns its own
            // Window.
            while (window.gqxq() != null)
                window = window.gqxq();

            return window.Window;
        }
    }

    /// <summary>
    /// Returns the Window of the current frame's gqxq() link, or null when there is no link; it
    /// reads the same link as Parent but, unlike Parent, never falls back to the current frame's
    /// own Window.
    /// </summary>
    public IWindow Opener
    {
        get
        {
            var widow = GetCurrentFrame().gqxq();
            return widow == null ? null : widow.Window;
        }
    }

    /// <summary>
    /// Three outcomes: null frame gives null; a frame with a gqxq() link gives that link's Window;
    /// a frame without a link gives its own Window, so an unlinked frame is its own parent.
    /// </summary>
    public IWindow Parent
    {
        get
        {
            CreationContext window = GetCurrentFrame();
            if (window != null)
                if (window.gqxq() != null)
                    return window.gqxq().Window;
                else
                    return window.Window;

            // Reached only when GetCurrentFrame() returned null, which is the case after
            // ReleaseManagedState.
            return null;
        }
    }

    /// <summary>
    /// Always null, whatever frame is current.
    /// </summary>
    public Element6 FrameElement
    {
        get
        {
            return null;
        }
    }

    public IStorage LocalStorage
    {
        // Calls NotifyingStream.Instance2.coyh on every read, passing Document, which in turn goes
        // through the current frame, so this needs a live frame.
        get { return (NotifyingStream.Instance2.coyh(Document)); }
    }
    #endregion

    #endregion
    #region Fields
    /// <summary>
    /// The one piece of state that Document, Top, Opener, Parent, GetService, MatchMedia and every
    /// timer method read; ReleaseManagedState disposes it and sets it to null.
    /// </summary>
    private CreationContext currentFrame;
    private string name;
    private ITransactionLog history;
    private IReader2 navigator;
    private IConsole console;
    #endregion

    #region Methods
    #region Window
    /// <summary>
    /// The body is empty; the argument is ignored and nothing is returned.
    /// </summary>
    public void PostMessage(object wrap)
    {
    }

    /// <summary>
    /// Returns at once without using the message.
    /// </summary>
    public void Alert(string message)
    {
    }

    /// <summary>
    /// Returns false whatever message is passed.
    /// </summary>
    public bool Confirm(string message)
    {
        return false;
    }

    /// <summary>
    /// The message is ignored; only defaultValue decides the result, so Prompt("x", "abc") returns
    /// "abc".
    /// </summary>
    public string Prompt(string message, string defaultValue)
    {
        // A null default is turned into an empty string so callers never get null back:
        // Prompt("x", null) returns "".
        if (defaultValue == null)
            defaultValue = string.Empty;

        return defaultValue;
    }

    /// <summary>
    /// Validates the whole string first, then encodes. A null argument throws
    /// NullReferenceException at data.Length. For "abc" the bytes are 61 62 63, which Base64 turns
    /// into "YWJj" (every 3 bytes become 4 characters).
    /// </summary>
    public string Btoa(string data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            // Any character above 255, such as U+0100, is handed to ErrorHelper.ThrowErrorCode5
            // here; without this scan, Latin-1 GetBytes would substitute a replacement byte
            // instead of stopping, giving output that does not decode back to the input.
            if (data[i] > 255)
                ErrorHelper.ThrowErrorCode5();
        }

        // Each character is encoded as one Latin-1 byte, so "é" (U+00E9) gives byte E9 and the
        // result "6Q==". Plain ASCII gives the same bytes, so "Hi" becomes "SGk=".
        return System.Convert.ToBase64String(System.Text.Encoding.GetEncoding(28591).GetBytes(data));
    }

    /// <summary>
    /// Copies the input while dropping every character for which CharClassifier.amaq returns true,
    /// then Base64-decodes what remains. An empty input decodes to an empty byte array and returns
    /// "". With "YWJj" and no characters dropped, the result is "abc".
    /// </summary>
    public string Atob(string data)
    {
        // The builder comes from StringBuilderPool.funb and is handed back through func as soon as
        // its text has been copied into tmpString, so tmp must not be touched after that call.
        System.Text.StringBuilder tmp = StringBuilderPool.funb();
        foreach (var ch in data)
        {
            if (!CharClassifier.amaq(ch))
                tmp.Append(ch);
        };
        var tmpString = tmp.ToString();
        StringBuilderPool.func(tmp);
        // FromBase64String throws FormatException on malformed input or a bad length. By then the
        // builder is already back in the pool. Each byte is decoded as one Latin-1 character, so
        // Btoa output round-trips: "6Q==" gives back "é".
        var bytes = System.Convert.FromBase64String(tmpString);
        // Latin-1 maps each byte 0 to 255 to the character of the same value, so this step cannot
        // fail for any decoded byte sequence.
        return System.Text.Encoding.GetEncoding(28591).GetString(bytes);
    }

    /// <summary>
    /// Builds a new query object on every call from the current frame and the id passed; nothing is
    /// cached, so two calls with the same id give two distinct objects.
    /// </summary>
    public IMediaQuery MatchMedia(string id)
    {
        return (new IMediaQuery(GetCurrentFrame(), id));
    }
    #endregion
    #endregion

    /// <summary>
    /// Returns the field as it stands, which is null after ReleaseManagedState; callers that
    /// dereference it without checking will throw at that point.
    /// </summary>
    internal CreationContext GetCurrentFrame()
    {
        return currentFrame;
    }

    /// <summary>
    /// Private, so the frame can only be replaced from inside this class.
    /// </summary>
    private void SetCurrentFrame(CreationContext value)
    {
        this.currentFrame = value;
    }

    /// <summary>
    /// Forwards every request to the current frame's GetService with no lookup of its own; after
    /// release this throws NullReferenceException.
    /// </summary>
    public object GetService(Type serviceType)
    {
        return GetCurrentFrame().GetService(serviceType);
    }

    #region Event handlers

    /// <summary>
    /// Each Attach/Detach pair uses one StringTable5.Lookup key in both methods and passes false as
    /// the third argument; changing the key in only one half would leave Attach and Detach
    /// addressing different names.
    /// </summary>
    public void AttachEventHandler01(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014751), value, false);
    }

    public void DetachEventHandler01(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014751), value, false);
    }

    public void AttachEventHandler02(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014731), value, false);
    }

    public void DetachEventHandler02(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014731), value, false);
    }

    public void AttachEventHandler03(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014726), value, false);
    }

    public void DetachEventHandler03(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014726), value, false);
    }

    public void AttachEventHandler04(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014579), value, false);
    }

    public void DetachEventHandler04(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014579), value, false);
    }

    public void AttachEventHandler05(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014561), value, false);
    }

    public void DetachEventHandler05(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014561), value, false);
    }

    public void AttachEventHandler06(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014550), value, false);
    }

    public void DetachEventHandler06(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014550), value, false);
    }

    public void AttachEventHandler07(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014531), value, false);
    }

    public void DetachEventHandler07(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014531), value, false);
    }

    public void AttachEventHandler08(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014655), value, false);
    }

    public void DetachEventHandler08(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014655), value, false);
    }

    public void AttachEventHandler09(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014639), value, false);
    }

    public void DetachEventHandler09(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014639), value, false);
    }

    public void AttachEventHandler10(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014622), value, false);
    }

    public void DetachEventHandler10(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014622), value, false);
    }

    public void AttachEventHandler11(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014595), value, false);
    }

    public void DetachEventHandler11(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014595), value, false);
    }

    public void AttachEventHandler12(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014449), value, false);
    }

    public void DetachEventHandler12(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014449), value, false);
    }

    public void AttachEventHandler13(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-844764758), value, false);
    }

    public void DetachEventHandler13(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-844764758), value, false);
    }

    public void AttachEventHandler14(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014445), value, false);
    }

    public void DetachEventHandler14(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014445), value, false);
    }

    public void AttachEventHandler15(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-844873387), value, false);
    }

    public void DetachEventHandler15(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-844873387), value, false);
    }

    public void AttachEventHandler16(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014425), value, false);
    }

    public void DetachEventHandler16(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014425), value, false);
    }

    public void AttachEventHandler17(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014423), value, false);
    }

    public void DetachEventHandler17(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014423), value, false);
    }

    public void AttachEventHandler18(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014405), value, false);
    }

    public void DetachEventHandler18(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014405), value, false);
    }

    public void AttachEventHandler19(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014516), value, false);
    }

    public void DetachEventHandler19(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014516), value, false);
    }

    /// <summary>
    /// The only Attach that builds an EventOptions, calls cvxw(true) on it before registering, and
    /// goes through AddListenerCore instead of AddListener. Its Detach still uses RemoveListener
    /// with the plain false flag, like the other pairs.
    /// </summary>
    public void AttachEventHandler20(ElementEventHandler value)
    {
        EventOptions options = new EventOptions();
        options.cvxw(true);
        this.AddListenerCore(StringTable5.Lookup(-845014512), value, options);
    }

    public void DetachEventHandler20(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014512), value, false);
    }

    public void AttachEventHandler21(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014491), value, false);
    }

    public void DetachEventHandler21(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014491), value, false);
    }

    public void AttachEventHandler22(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014476), value, false);
    }

    public void DetachEventHandler22(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014476), value, false);
    }

    public void AttachEventHandler23(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014321), value, false);
    }

    public void DetachEventHandler23(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014321), value, false);
    }

    public void AttachEventHandler24(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014305), value, false);
    }

    public void DetachEventHandler24(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014305), value, false);
    }

    public void AttachEventHandler25(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014289), value, false);
    }

    public void DetachEventHandler25(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014289), value, false);
    }

    public void AttachEventHandler26(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014274), value, false);
    }

    public void DetachEventHandler26(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014274), value, false);
    }

    public void AttachEventHandler27(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014387), value, false);
    }

    public void DetachEventHandler27(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014387), value, false);
    }

    public void AttachEventHandler28(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014371), value, false);
    }

    public void DetachEventHandler28(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014371), value, false);
    }

    public void AttachEventHandler29(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014354), value, false);
    }

    public void DetachEventHandler29(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014354), value, false);
    }

    public void AttachEventHandler30(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014338), value, false);
    }

    public void DetachEventHandler30(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014338), value, false);
    }

    public void AttachEventHandler31(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-844941569), value, false);
    }

    public void DetachEventHandler31(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-844941569), value, false);
    }

    public void AttachEventHandler32(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-844676508), value, false);
    }

    public void DetachEventHandler32(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-844676508), value, false);
    }

    public void AttachEventHandler33(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014177), value, false);
    }

    public void DetachEventHandler33(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014177), value, false);
    }

    public void AttachEventHandler34(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014172), value, false);
    }

    public void DetachEventHandler34(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014172), value, false);
    }

    public void AttachEventHandler35(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014154), value, false);
    }

    public void DetachEventHandler35(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014154), value, false);
    }

    public void AttachEventHandler36(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014265), value, false);
    }

    public void DetachEventHandler36(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014265), value, false);
    }

    public void AttachEventHandler37(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-844764200), value, false);
    }

    public void DetachEventHandler37(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-844764200), value, false);
    }

    public void AttachEventHandler38(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014250), value, false);
    }

    public void DetachEventHandler38(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014250), value, false);
    }

    public void AttachEventHandler39(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-844703435), value, false);
    }

    public void DetachEventHandler39(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-844703435), value, false);
    }

    public void AttachEventHandler40(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014247), value, false);
    }

    public void DetachEventHandler40(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014247), value, false);
    }

    public void AttachEventHandler41(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014228), value, false);
    }

    public void DetachEventHandler41(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014228), value, false);
    }

    public void AttachEventHandler42(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-844764351), value, false);
    }

    public void DetachEventHandler42(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-844764351), value, false);
    }

    public void AttachEventHandler43(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-844685003), value, false);
    }

    public void DetachEventHandler43(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-844685003), value, false);
    }

    public void AttachEventHandler44(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-845014210), value, false);
    }

    public void DetachEventHandler44(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-845014210), value, false);
    }

    public void AttachEventHandler45(ElementEventHandler value)
    {
        this.AddListener(StringTable5.Lookup(-844764203), value, false);
    }

    public void DetachEventHandler45(ElementEventHandler value)
    {
        this.RemoveListener(StringTable5.Lookup(-844764203), value, false);
    }

    /// <summary>
    /// From here on the parameter is named eventCallback; the forwarding to AddListener and
    /// RemoveListener is the same as in the earlier pairs.
    /// </summary>
    public void AttachEventHandler46(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845014080), eventCallback, false);
    }

    public void DetachEventHandler46(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845014080), eventCallback, false);
    }

    public void AttachEventHandler47(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845014062), eventCallback, false);
    }

    public void DetachEventHandler47(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845014062), eventCallback, false);
    }
    public void AttachEventHandler48(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845014047), eventCallback, false);
    }

    public void DetachEventHandler48(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845014047), eventCallback, false);
    }

    public void AttachEventHandler49(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845014028), eventCallback, false);
    }

    public void DetachEventHandler49(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845014028), eventCallback, false);
    }

    public void AttachEventHandler50(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845014143), eventCallback, false);
    }

    public void DetachEventHandler50(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845014143), eventCallback, false);
    }

    public void AttachEventHandler51(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845005290), eventCallback, false);
    }

    public void DetachEventHandler51(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845005290), eventCallback, false);
    }

    public void AttachEventHandler52(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845005275), eventCallback, false);
    }

    public void DetachEventHandler52(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845005275), eventCallback, false);
    }

    public void AttachEventHandler53(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845005261), eventCallback, false);
    }

    public void DetachEventHandler53(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845005261), eventCallback, false);
    }

    public void AttachEventHandler54(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845005120), eventCallback, false);
    }

    public void DetachEventHandler54(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845005120), eventCallback, false);
    }

    public void AttachEventHandler55(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-844764738), eventCallback, false);
    }

    public void DetachEventHandler55(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-844764738), eventCallback, false);
    }

    public void AttachEventHandler56(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845005089), eventCallback, false);
    }

    public void DetachEventHandler56(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845005089), eventCallback, false);
    }

    public void AttachEventHandler57(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845005087), eventCallback, false);
    }

    public void DetachEventHandler57(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845005087), eventCallback, false);
    }

    public void AttachEventHandler58(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845005068), eventCallback, false);
    }

    public void DetachEventHandler58(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845005068), eventCallback, false);
    }

    public void AttachEventHandler59(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845005179), eventCallback, false);
    }

    public void DetachEventHandler59(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845005179), eventCallback, false);
    }

    public void AttachEventHandler60(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845005162), eventCallback, false);
    }

    public void DetachEventHandler60(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845005162), eventCallback, false);
    }

    public void AttachEventHandler61(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845005145), eventCallback, false);
    }

    public void DetachEventHandler61(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845005145), eventCallback, false);
    }

    public void AttachEventHandler62(ElementEventHandler eventCallback)
    {
        this.AddListener(StringTable5.Lookup(-845005143), eventCallback, false);
    }

    public void DetachEventHandler62(ElementEventHandler eventCallback)
    {
        this.RemoveListener(StringTable5.Lookup(-845005143), eventCallback, false);
    }
    #endregion
    #region async/promise

    /// <summary>
    /// Triggers the callback after the specified delay.
    /// </summary>
    /// <param name="callback">The callback to run.</param>
    /// <param name="delay">The number of ms until the callback runs.</param>
    /// <param name="args">Arguments passed to the callback function.</param>
    /// <returns>The identifier of the scheduled timeout.</returns>
    public int SetTimeout(object callback, int delay, params object[] args)
    {
        // Every SetTimeout overload ends here; callback, delay and args pass unchanged to
        // gqym().aftx on the current frame, and its return value is the id handed back to the
        // caller. After release the frame is null and this throws NullReferenceException.
        return GetCurrentFrame().gqym().aftx(callback, delay, args);
    }

    /// <summary>
    /// Triggers the callback after the specified delay.
    /// </summary>
    /// <param name="callback">The callback to run.</param>
    /// <param name="delay">The number of ms until the callback runs.</param>
    /// <param name="arg">Single Argument passed to the callback function.</param>
    /// <returns>The identifier of the scheduled timeout.</returns>
    [DomName("setTimeout")]
    public int SetTimeout(object callback, int delay, object arg)
    {
        // C# prefers a normal-form match over a params expansion, so SetTimeout(cb, 10, "x") binds
        // here and sends a one-element array. A null arg still becomes { null }, not a null array.
        // Passing an object[] binds to the params overload instead, and that array is forwarded
        // as-is.
        return this.SetTimeout(callback, delay, new object[] { arg });
    }

    /// <summary>
    /// Triggers the callback after the specified delay.
    /// </summary>
    /// <param name="callback">The callback to run.</param>
    /// <param name="delay">The number of ms until the callback runs.</param>
    /// <returns>The identifier of the scheduled timeout.</returns>
    [DomName("setTimeout")]
    public int SetTimeout(object callback, int delay)
    {
        // An empty array rather than null is passed, so aftx always receives an array object.
        return this.SetTimeout(callback, delay, new object[0]);
    }

    /// <summary>
    /// Triggers the callback after the default delay.
    /// </summary>
    /// <param name="callback">The callback to run.</param>
    /// <returns>The identifier of the scheduled timeout.</returns>
    [DomName("setTimeout")]
    public int SetTimeout(object callback)
    {
        // The default delay is 4: SetTimeout(cb) goes to SetTimeout(cb, 4), then to SetTimeout(cb,
        // 4, new object[0]), and finally to aftx(cb, 4, an empty array).
        return this.SetTimeout(callback, 4);
    }

    /// <summary>
    /// Clears a scheduled timeout.
    /// </summary>
    /// <param name="id">The identifier of the timeout to clear.</param>
    public void ClearTimeout(int id)
    {
        // Hands the id to gqym().aftz on the current frame; the ids meant for it are the ones
        // SetTimeout returns through aftx.
        GetCurrentFrame().gqym().aftz(id);
    }

    /// <summary>
    /// Triggers the callback repeatedly at the specified interval.
    /// </summary>
    /// <param name="callback">The callback to run.</param>
    /// <param name="delay">The interval between runs (in ms).</param>
    /// <param name="args">Arguments passed to the callback function.</param>
    /// <returns>The identifier of the scheduled interval.</returns>
    public int SetInterval(object callback, int delay, params object[] args)
    {
        // Like SetTimeout, but goes to afty instead of aftx, with callback, delay and args
        // unchanged.
        return GetCurrentFrame().gqym().afty(callback, delay, args);
    }

    /// <summary>
    /// Triggers the callback repeatedly at the specified interval.
    /// </summary>
    /// <param name="callback">The callback to run.</param>
    /// <param name="delay">The interval between runs (in ms).</param>
    /// <returns>The identifier of the scheduled interval.</returns>
    [DomName("setInterval")]
    public int SetInterval(object callback, int delay)
    {
        // Sends an empty array, never null, on to the params overload.
        return this.SetInterval(callback, delay, new object[0]);
    }

    /// <summary>
    /// Triggers the callback repeatedly at the default interval.
    /// </summary>
    /// <param name="callback">The callback to run.</param>
    /// <returns>The identifier of the scheduled interval.</returns>
    [DomName("setInterval")]
    public int SetInterval(object callback)
    {
        // Same default of 4 as SetTimeout: SetInterval(cb) ends as afty(cb, 4, an empty array).
        return this.SetInterval(callback, 4);
    }

    /// <summary>
    /// Clears a scheduled interval.
    /// </summary>
    /// <param name="id">The identifier of the interval to clear.</param>
    public void ClearInterval(int id)
    {
        // Calls afua, not the aftz that ClearTimeout uses, so an id should be cleared through the
        // method that matches how it was created.
        GetCurrentFrame().gqym().afua(id);
    }

    #endregion

    /// <summary>
    /// Acts only when disposing is true and a frame is present; it disposes the frame and then
    /// clears the field. After that, Document, Top, Opener, GetService, LocalStorage and the timer
    /// methods dereference null, while Parent returns null.
    /// </summary>
    protected override void ReleaseManagedState(bool disposing)
    {
        if (disposing && this.GetCurrentFrame() != null)
        {
            this.GetCurrentFrame().Dispose();
            // Clearing the field after Dispose means a second release finds null and skips the
            // block, so the frame is disposed only once.
            this.SetCurrentFrame(null);
        }
    }
}
