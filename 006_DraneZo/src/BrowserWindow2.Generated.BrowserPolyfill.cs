/*
 * Provides a scripting-facing window object that sits on a DocumentSession2 context and forwards
 * most of its work to that context. The numbered Subscribe/Unsubscribe pairs add and remove
 * StateChangedHandler callbacks on the inherited EventTarget, each under a key string produced by
 * StringDecoder2. Timer methods post callbacks to the object returned by the context's
 * GetSelectionState and hand back integer handles that the matching clear methods take. Document,
 * storage, services, media queries and the Top, Opener and Parent getters all read the context, or
 * its chain of parent sessions, at call time. Dispose disposes the context and clears the field,
 * so any later member that dereferences the context finds null, except Parent, which checks for
 * it.
 */
using System;
using System.Text;

/// <summary>
/// The class keeps its listener storage in the EventTarget base and serves as many of its listed
/// host interfaces by returning itself from properties such as Window, Self and DefaultView.
/// </summary>
[BrowserApi]
internal class BrowserWindow2 : EventTarget, IServiceProvider, IWindowHost, IWindowHost2, IEventTarget, IDomTree, IHostBase2, ITimerHost, IDocumentView, IDocumentHost, IDisposable
{
    /// <summary>
    /// Readonly, so it can only be assigned during construction; Location hands it out as is.
    /// </summary>
    private readonly LocationProxy _location;
    /// <summary>
    /// The session that nearly every member reads through GetBrowserContext; Dispose sets it back
    /// to null through SetContext.
    /// </summary>
    private DocumentSession2 _context;
    private string _name;
    /// <summary>
    /// Backing field for History, which exposes it as IDebugContext; only the private setter writes
    /// it.
    /// </summary>
    private IDebugContext _navigationHistory;
    private Navigator2 _navigator;
    private IConsole _console;

    /// <summary>
    /// Returns the field with no null check, so callers that dereference the result need Dispose
    /// not to have run yet.
    /// </summary>
    internal DocumentSession2 GetBrowserContext()
    {
        return _context;
    }

    /// <summary>
    /// Dispose is the only shown caller, passing null after it disposes the old context.
    /// </summary>
    private void SetContext(DocumentSession2 value)
    {
        _context = value;
    }
    /// <summary>
    /// Hands the IServiceProvider lookup to the current context unchanged, so what comes back,
    /// including null for an unknown type, is decided there; it assumes the context is still set.
    /// </summary>
    public object? GetService(Type serviceType)
    {
        var e = GetBrowserContext();
        return e.GetService(serviceType);
    }

    /// <summary>
    /// Each SubscribeEventNN and its UnsubscribeEventNN pass the same number to
    /// StringDecoder2.GetString, and the key is decoded again on every call. Keeping the two
    /// numbers in step is what lets a removal address the listener added earlier, so a change to
    /// one number must be made in both methods.
    /// </summary>
    public void SubscribeEvent01(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435372), callback, false);
    }

    /// <summary>
    /// Removal uses the same key and the same plain false third argument as SubscribeEvent01; what
    /// happens when the callback was never added is left to RemoveEventListener.
    /// </summary>
    public void UnsubscribeEvent01(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435372), callback, false);
    }

    public void SubscribeEvent02(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435360), callback, false);
    }

    public void UnsubscribeEvent02(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435360), callback, false);
    }

    public void SubscribeEvent03(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435381), callback, false);
    }

    public void UnsubscribeEvent03(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435381), callback, false);
    }

    public void SubscribeEvent04(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435016), callback, false);
    }

    public void UnsubscribeEvent04(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435016), callback, false);
    }

    public void SubscribeEvent05(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435038), callback, false);
    }

    public void UnsubscribeEvent05(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435038), callback, false);
    }

    public void SubscribeEvent06(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435045), callback, false);
    }

    public void UnsubscribeEvent06(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435045), callback, false);
    }

    public void SubscribeEvent07(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435064), callback, false);
    }

    public void UnsubscribeEvent07(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435064), callback, false);
    }

    public void SubscribeEvent08(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580434956), callback, false);
    }

    public void UnsubscribeEvent08(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580434956), callback, false);
    }

    public void SubscribeEvent09(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580434972), callback, false);
    }

    public void UnsubscribeEvent09(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580434972), callback, false);
    }

    public void SubscribeEvent10(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580434989), callback, false);
    }

    public void UnsubscribeEvent10(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580434989), callback, false);
    }

    public void SubscribeEvent11(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435000), callback, false);
    }

    public void UnsubscribeEvent11(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435000), callback, false);
    }

    public void SubscribeEvent12(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435150), callback, false);
    }

    public void UnsubscribeEvent12(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435150), callback, false);
    }

    public void SubscribeEvent13(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580488331), callback, false);
    }

    public void UnsubscribeEvent13(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580488331), callback, false);
    }

    public void SubscribeEvent14(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435138), callback, false);
    }

    public void UnsubscribeEvent14(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435138), callback, false);
    }

    public void SubscribeEvent15(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580592362), callback, false);
    }

    public void UnsubscribeEvent15(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580592362), callback, false);
    }

    public void SubscribeEvent16(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435158), callback, false);
    }

    public void UnsubscribeEvent16(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435158), callback, false);
    }

    public void SubscribeEvent17(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435172), callback, false);
    }

    public void UnsubscribeEvent17(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435172), callback, false);
    }

    public void SubscribeEvent18(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435194), callback, false);
    }

    public void UnsubscribeEvent18(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435194), callback, false);
    }

    public void SubscribeEvent19(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435083), callback, false);
    }

    public void UnsubscribeEvent19(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435083), callback, false);
    }

    public void SubscribeEvent20(StateChangedHandler callback)
    {
        // SubscribeEvent20 is the only subscription that builds an options object instead of
        // passing plain false.
        var properties = new FlagDictionary();
        // Only the second flag is set on a fresh FlagDictionary; any other settings are whatever a
        // new FlagDictionary holds.
        properties.SetFlagTwo(true);
        // The FlagDictionary goes to the AddEventListener overload that takes options, not to the
        // one that takes a boolean.
        AddEventListener(StringDecoder2.GetString(1580435103), callback, properties);
    }

    public void UnsubscribeEvent20(StateChangedHandler callback)
    {
        // The removal here passes plain false, not a FlagDictionary, so whether it matches the
        // listener added with options depends on how RemoveEventListener compares its arguments.
        RemoveEventListener(StringDecoder2.GetString(1580435103), callback, false);
    }

    public void SubscribeEvent21(StateChangedHandler callback)
    {
        // From this pair onward every subscription goes back to the plain false form.
        AddEventListener(StringDecoder2.GetString(1580435088), callback, false);
    }

    public void UnsubscribeEvent21(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435088), callback, false);
    }

    public void SubscribeEvent22(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580435107), callback, false);
    }

    public void UnsubscribeEvent22(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580435107), callback, false);
    }

    public void SubscribeEvent23(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433742), callback, false);
    }

    public void UnsubscribeEvent23(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433742), callback, false);
    }

    public void SubscribeEvent24(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433758), callback, false);
    }

    public void UnsubscribeEvent24(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433758), callback, false);
    }

    public void SubscribeEvent25(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433774), callback, false);
    }

    public void UnsubscribeEvent25(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433774), callback, false);
    }

    public void SubscribeEvent26(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433785), callback, false);
    }

    public void UnsubscribeEvent26(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433785), callback, false);
    }

    public void SubscribeEvent27(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433672), callback, false);
    }

    public void UnsubscribeEvent27(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433672), callback, false);
    }

    public void SubscribeEvent28(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433688), callback, false);
    }

    public void UnsubscribeEvent28(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433688), callback, false);
    }

    public void SubscribeEvent29(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433705), callback, false);
    }

    public void UnsubscribeEvent29(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433705), callback, false);
    }

    public void SubscribeEvent30(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433721), callback, false);
    }

    public void UnsubscribeEvent30(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433721), callback, false);
    }

    public void SubscribeEvent31(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580372642), callback, false);
    }

    public void UnsubscribeEvent31(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580372642), callback, false);
    }

    public void SubscribeEvent32(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580658565), callback, false);
    }

    public void UnsubscribeEvent32(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580658565), callback, false);
    }

    public void SubscribeEvent33(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433886), callback, false);
    }

    public void UnsubscribeEvent33(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433886), callback, false);
    }

    public void SubscribeEvent34(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433875), callback, false);
    }

    public void UnsubscribeEvent34(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433875), callback, false);
    }

    public void SubscribeEvent35(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433889), callback, false);
    }

    public void UnsubscribeEvent35(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433889), callback, false);
    }

    public void SubscribeEvent36(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433910), callback, false);
    }

    public void UnsubscribeEvent36(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433910), callback, false);
    }

    public void SubscribeEvent37(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580486689), callback, false);
    }

    public void UnsubscribeEvent37(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580486689), callback, false);
    }

    public void SubscribeEvent38(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433793), callback, false);
    }

    public void UnsubscribeEvent38(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433793), callback, false);
    }

    public void SubscribeEvent39(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580681050), callback, false);
    }

    public void UnsubscribeEvent39(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580681050), callback, false);
    }

    public void SubscribeEvent40(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433812), callback, false);
    }

    public void UnsubscribeEvent40(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433812), callback, false);
    }

    public void SubscribeEvent41(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433835), callback, false);
    }

    public void UnsubscribeEvent41(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433835), callback, false);
    }

    public void SubscribeEvent42(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580487058), callback, false);
    }

    public void UnsubscribeEvent42(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580487058), callback, false);
    }

    public void SubscribeEvent43(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580633946), callback, false);
    }

    public void UnsubscribeEvent43(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580633946), callback, false);
    }

    public void SubscribeEvent44(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433849), callback, false);
    }

    public void UnsubscribeEvent44(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433849), callback, false);
    }

    public void SubscribeEvent45(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580486674), callback, false);
    }

    public void UnsubscribeEvent45(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580486674), callback, false);
    }

    public void SubscribeEvent46(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433487), callback, false);
    }

    public void UnsubscribeEvent46(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433487), callback, false);
    }

    public void SubscribeEvent47(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433501), callback, false);
    }

    public void UnsubscribeEvent47(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433501), callback, false);
    }

    public void SubscribeEvent48(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433516), callback, false);
    }

    public void UnsubscribeEvent48(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433516), callback, false);
    }

    public void SubscribeEvent49(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433507), callback, false);
    }

    public void UnsubscribeEvent49(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433507), callback, false);
    }

    public void SubscribeEvent50(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580433420), callback, false);
    }

    public void UnsubscribeEvent50(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580433420), callback, false);
    }

    public void SubscribeEvent51(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580440310), callback, false);
    }

    public void UnsubscribeEvent51(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580440310), callback, false);
    }

    public void SubscribeEvent52(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580440193), callback, false);
    }

    public void UnsubscribeEvent52(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580440193), callback, false);
    }

    public void SubscribeEvent53(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580440211), callback, false);
    }

    public void UnsubscribeEvent53(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580440211), callback, false);
    }

    public void SubscribeEvent54(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580440252), callback, false);
    }

    public void UnsubscribeEvent54(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580440252), callback, false);
    }

    public void SubscribeEvent55(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580488351), callback, false);
    }

    public void UnsubscribeEvent55(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580488351), callback, false);
    }

    public void SubscribeEvent56(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580459343), callback, false);
    }

    public void UnsubscribeEvent56(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580459343), callback, false);
    }

    public void SubscribeEvent57(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580459357), callback, false);
    }

    public void UnsubscribeEvent57(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580459357), callback, false);
    }

    public void SubscribeEvent58(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580459344), callback, false);
    }

    public void UnsubscribeEvent58(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580459344), callback, false);
    }

    public void SubscribeEvent59(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580459361), callback, false);
    }

    public void UnsubscribeEvent59(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580459361), callback, false);
    }

    public void SubscribeEvent60(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580459382), callback, false);
    }

    public void UnsubscribeEvent60(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580459382), callback, false);
    }

    public void SubscribeEvent61(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580459271), callback, false);
    }

    public void UnsubscribeEvent61(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580459271), callback, false);
    }

    public void SubscribeEvent62(StateChangedHandler callback)
    {
        AddEventListener(StringDecoder2.GetString(1580459285), callback, false);
    }

    public void UnsubscribeEvent62(StateChangedHandler callback)
    {
        RemoveEventListener(StringDecoder2.GetString(1580459285), callback, false);
    }

    /// <summary>
    /// Schedules a one-shot callback by calling Post on the context's selection state with the
    /// callback, the delay and the argument array, and returns the integer Post hands back as the
    /// handle. The callback is typed object, so nothing here checks that it can be called.
    /// </summary>
    public int SetTimeout(object callback, int timeout, params object[] arguments)
    {
        return GetBrowserContext().GetSelectionState().Post(callback, timeout, arguments);
    }
    /// <summary>
    /// Wraps the single extra argument in a one-element array. A null argument therefore arrives as
    /// an array holding one null, not as an empty array, which a zero-argument call produces.
    /// </summary>
    [Tag("setTimeout")]
    public int setTimeout(object callback, int timeout, object argument)
    {
        return SetTimeout(callback, timeout, new object[] { argument });
    }

    /// <summary>
    /// Uses the shared empty array, so a call with no extra arguments allocates no array.
    /// </summary>
    [Tag("setTimeout")]
    public int setTimeout(object callback, int timeout)
    {
        return SetTimeout(callback, timeout, System.Array.Empty<object>());
    }

    /// <summary>
    /// With no delay given, 4 is passed on as the timeout: setTimeout(f) becomes setTimeout(f, 4),
    /// then SetTimeout(f, 4, empty array).
    /// </summary>
    [Tag("setTimeout")]
    public int setTimeout(object callback)
    {
        return setTimeout(callback, 4);
    }

    /// <summary>
    /// Cancels through RemoveById on the same selection state that SetTimeout posted to, using the
    /// handle SetTimeout returned.
    /// </summary>
    public void ClearTimeout(int handle)
    {
        GetBrowserContext().GetSelectionState().RemoveById(handle);
    }

    /// <summary>
    /// Repeating callbacks go through PostAndWait rather than Post, and the handle it returns is
    /// what ClearInterval later takes.
    /// </summary>
    public int SetInterval(object callback, int timeout, params object[] arguments)
    {
        return GetBrowserContext().GetSelectionState().PostAndWait(callback, timeout, arguments);
    }

    /// <summary>
    /// setInterval has no overload with a single extra argument, so callers that need arguments
    /// must use SetInterval with its params array.
    /// </summary>
    [Tag("setInterval")]
    public int setInterval(object callback, int timeout)
    {
        return SetInterval(callback, timeout, System.Array.Empty<object>());
    }

    /// <summary>
    /// Same defaulting as setTimeout: setInterval(f) becomes setInterval(f, 4) and then
    /// SetInterval(f, 4, empty array).
    /// </summary>
    [Tag("setInterval")]
    public int setInterval(object callback)
    {
        return setInterval(callback, 4);
    }

    /// <summary>
    /// Intervals are cancelled through ForgetById, not the RemoveById used for timeouts, so each
    /// handle should go to the clear method that matches how it was created.
    /// </summary>
    public void ClearInterval(int handle)
    {
        GetBrowserContext().GetSelectionState().ForgetById(handle);
    }

    /// <summary>
    /// Window and Self both return this instance, so the window reached through either property is
    /// the same object.
    /// </summary>
    public IWindowHost2 Window => this;

    public IWindowHost2 Self => this;

    /// <summary>
    /// The active document is read from the context on each get, so the result follows the context
    /// when its ActiveDocument changes, and the getter needs the context to still be set.
    /// </summary>
    public DomDocument Document
    {
        get => GetBrowserContext().ActiveDocument;
    }

    /// <summary>
    /// An explicit interface member, reachable only through an IDocumentHost reference, and it
    /// returns this instance as the IDocumentView.
    /// </summary>
    IDocumentView IDocumentHost.Document3 => this;

    /// <summary>
    /// DefaultView also returns this, so document-side code that asks for its view gets this same
    /// window back.
    /// </summary>
    public IDocumentHost DefaultView => this;

    /// <summary>
    /// Plain stored value with no checks; whatever is set, null included, is returned unchanged.
    /// </summary>
    public string Name
    {
        get => _name;
        set => _name = value;
    }

    public LocationProxy Location
    {
        get => _location;
    }

    /// <summary>
    /// The setter is private, so code outside this class can read History but not replace it.
    /// </summary>
    public IDebugContext History
    {
        get => _navigationHistory;
        private set => _navigationHistory = value;
    }

    public Navigator2 Navigator
    {
        get => _navigator;
        private set => _navigator = value;
    }

    public IConsole Console
    {
        get => _console;
        private set => _console = value;
    }

    /// <summary>
    /// Walks up parent sessions until one has none and returns that session's window. For a chain A
    /// (root) to B to C, starting from C goes C to B to A and yields A.Window. A context with no
    /// parent returns its own window. The starting context is dereferenced, so it must still be
    /// set.
    /// </summary>
    public IWindowHost2 Top
    {
        get
        {
            DocumentSession2 context = GetBrowserContext();
            // GetParentSession is called twice per step, once for the test and once for the move,
            // so it needs to return the same session both times for the walk to be consistent.
            while (context.GetParentSession() != null)
            {
                context = context.GetParentSession();
            }

            return context.Window;
        }
    }

    /// <summary>
    /// Returns the window of the immediate parent session, or null when the context has no parent.
    /// The context itself is dereferenced without a check.
    /// </summary>
    public IWindowHost2? Opener
    {
        get
        {
            DocumentSession2? context = GetBrowserContext().GetParentSession();
            return context?.Window;
        }
    }

    /// <summary>
    /// Covers three cases. No context gives null. A context with a parent gives the parent's
    /// window. A root context gives its own window. Unlike Opener, this never returns null while a
    /// context exists. For B under A, both Opener and Parent give A.Window, while for A alone
    /// Opener gives null and Parent gives A.Window.
    /// </summary>
    public IWindowHost2? Parent
    {
        get
        {
            DocumentSession2? context = GetBrowserContext();
            return context is null
                ? null
                : context.GetParentSession() != null
                    ? context.GetParentSession().Window
                    : context.Window;
        }
    }

    /// <summary>
    /// Returns null every time, with no lookup of any containing element.
    /// </summary>
    public Element6 FrameElement
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Looks up storage from the shared StoreWrapper instance for the current Document on each get,
    /// so the result follows whichever document is active at that moment.
    /// </summary>
    public IStorage LocalStorage
    {
        get => StoreWrapper.Instance.GetStorage(Document);
    }

    /// <summary>
    /// Both Alert overloads have empty bodies: the message is ignored and the call returns at once.
    /// A null literal argument binds to the string overload, because string is more specific than
    /// object.
    /// </summary>
    public void Alert(object? message)
    {
    }

    public void Alert(string? message)
    {
    }

    /// <summary>
    /// Returns false whatever the message, so script that branches on confirmation always takes the
    /// declined path.
    /// </summary>
    public bool Confirm(string? message)
    {
        return false;
    }

    /// <summary>
    /// Returns the default value, or an empty string when it is null, and never asks for input. For
    /// example, Prompt("x", "y") returns "y" and Prompt("x", null) returns "".
    /// </summary>
    public string Prompt(string? message, string? defaultValue)
    {
        var result = defaultValue ?? string.Empty;
        return result;
    }

    /// <summary>
    /// A null input fails at input.Length before any check. Checking every character first means a
    /// string with one bad character anywhere produces no partial output.
    /// </summary>
    public string Btoa(string input)
    {
        // Characters with a Unicode value greater than 0xFF are not allowed.
        for (var i = 0; i < input.Length; i++)
        {
            // The check works on UTF-16 code units, so a character outside the Basic Multilingual
            // Plane, stored as two surrogate units that are each far above 0xFF, is rejected too,
            // while a character such as 0xE9 passes.
            if (input[i] > 0xFF)
            {
                ThrowHelper.ThrowError5();
            }
        }

        // Only code points up to 0xFF get past the loop above, and each is encoded as a single
        // Latin-1 byte before conversion. For example, "AB" becomes the bytes 0x41 0x42, which encode as "QUI=".
        return Convert.ToBase64String(Encoding.GetEncoding("iso-8859-1").GetBytes(input));
    }

    /// <summary>
    /// Reverses Btoa. A null input fails when the foreach starts, and an input made only of
    /// whitespace leaves an empty string, which decodes to no bytes and so to an empty result.
    /// </summary>
    public string Atob(string input)
    {
        // The builder is borrowed from a shared pool, so it has to be handed back once its text
        // has been read.
        var sb = StringBuilderPool.Rent();
        foreach (var value in input)
        {
            // Only characters that CharClass.IsSpaceCharacter rejects are kept. Anything else that
            // is not valid base64, such as punctuation, is copied through and left for the decoder
            // to reject.
            if (!CharClass.IsSpaceCharacter(value))
            {
                sb.Append(value);
            }
        }

        var base64Text = sb.ToString();
        // ToString runs before the builder is returned, because after Return the pool may hand the
        // same builder to another caller and its contents could change.
        StringBuilderPool.Return(sb);

        // Whitespace has already been stripped, so text split across lines still decodes, as in
        // "QU I=" giving "AB". Bad length or padding makes Convert.FromBase64String throw a
        // FormatException, which reaches the caller. Each decoded byte is read back as one Latin-1 character.
        var bytes = Convert.FromBase64String(base64Text);
        // Each byte from 0 to 255 maps to the character with the same value, so for any string
        // Btoa accepts, Atob(Btoa(s)) gives back s.
        return Encoding.GetEncoding("iso-8859-1").GetString(bytes);
    }

    /// <summary>
    /// Builds a new MediaQuery bound to the current context and the raw query text on every call;
    /// nothing is cached, so two calls with the same query give two separate objects.
    /// </summary>
    public MediaQuery MatchMedia(string query)
    {
        return new MediaQuery(GetBrowserContext(), query);
    }

    /// <summary>
    /// Work is done only on the explicit path, where disposing is true, and only while a context is
    /// held. A second Dispose finds the field already null and does nothing.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && GetBrowserContext() != null)
        {
            // The context is disposed while the field still points to it and is cleared only
            // afterwards, so the same reference is used for both steps.
            GetBrowserContext().Dispose();
            SetContext(null);
        }
    }
}
