/*
 * Exposes a window object to scripts by passing most work to a DateInput host held in hostWindow.
 * Timers, services, the active document and the parent-chain lookups all go through that host.
 * Script event handlers are added and removed on this object itself through the inherited
 * AddListener and RemoveListener, each under an event name looked up from StringTable3 by a fixed
 * key. Window, Self, DefaultView and the explicit Document3 all return this same instance. Btoa
 * and Atob convert between text and Base64 through ISO-8859-1 bytes. Dispose disposes the host and
 * clears the field, so the members that read the host rely on it still being set.
 */
using System;
using System.Text;

/// <summary>
/// One object fills many interface roles at once, which is why several properties below simply hand
/// back this.
/// </summary>
[Scriptable]
internal class BrowserWindow : EventTargetBase, IServiceProvider, IWindowContext, IWindow, IEventDispatcher, IScriptGlobal, IWindowServices, ITimerHost, IDocumentView, IHostWindow, IDisposable {
    private readonly WindowLocation location;
    
    /// <summary>
    /// Source for every timer call, service lookup, document read and parent walk in this class.
    /// Dispose disposes it and sets it to null.
    /// </summary>
    private DateInput hostWindow;
    /// <summary>
    /// Plain backing store for Name. Any string, null included, is kept as given with no checks.
    /// </summary>
    private string name;
    
    /// <summary>
    /// Its setter is private, so code outside this class can only read this through History.
    /// </summary>
    private ILogSink3 history;
    
    /// <summary>
    /// Set only through the private Navigator setter. Outside code gets read access alone.
    /// </summary>
    private BrowserNavigator navigator;
    
    /// <summary>
    /// Set only through the private Console setter, in the same way as history and navigator.
    /// </summary>
    private IConsole console;

    /// <summary>
    /// Returns the field as it is, so after Dispose the result is null.
    /// </summary>
    internal DateInput GetHostWindow() {
        DateInput returnVal_ = this.hostWindow;
        return returnVal_;
    }

    /// <summary>
    /// Private; in the code shown, Dispose is its only caller, and it passes null.
    /// </summary>
    private void SetHostWindow(DateInput value) {
        this.hostWindow = value;
    }

    /// <summary>
    /// Answers service requests by asking the host window, so what can be resolved depends wholly
    /// on the host.
    /// </summary>
    public object GetService(Type serviceType) {
        return this.GetHostWindow().GetService(serviceType);
    }
    
    /// <summary>
    /// Each Add/Remove pair below follows one pattern: look up an event name by a fixed key and
    /// register or unregister the handler under it, passing false as the third argument.
    /// </summary>
    public void AddEventHandler1(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479648203), value, false);
    }
    
    /// <summary>
    /// Uses the same key and the same false argument as AddEventHandler1, so both calls refer to
    /// the same event name and option value.
    /// </summary>
    public void RemoveEventHandler1(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479648203), value, false);
    }
    
    public void AddEventHandler2(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479648223), value, false);
    }
    
    public void RemoveEventHandler2(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479648223), value, false);
    }
    
    public void AddEventHandler3(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479648214), value, false);
    }
    
    public void RemoveEventHandler3(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479648214), value, false);
    }
    
    public void AddEventHandler4(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479648039), value, false);
    }
    
    public void RemoveEventHandler4(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479648039), value, false);
    }
    
    public void AddEventHandler5(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479648057), value, false);
    }
    
    public void RemoveEventHandler5(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479648057), value, false);
    }
    
    public void AddEventHandler6(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479648006), value, false);
    }
    
    public void RemoveEventHandler6(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479648006), value, false);
    }
    
    public void AddEventHandler7(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479648023), value, false);
    }
    
    public void RemoveEventHandler7(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479648023), value, false);
    }
    
    public void AddEventHandler8(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479648107), value, false);
    }
    
    public void RemoveEventHandler8(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479648107), value, false);
    }
    
    public void AddEventHandler9(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479648123), value, false);
    }
    
    public void RemoveEventHandler9(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479648123), value, false);
    }
    
    public void AddEventHandler10(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479648078), value, false);
    }
    
    public void RemoveEventHandler10(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479648078), value, false);
    }
    
    public void AddEventHandler11(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479648087), value, false);
    }
    
    public void RemoveEventHandler11(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479648087), value, false);
    }
    
    /// <summary>
    /// The keys are opaque integers. Pairing holds only while an adder and its remover pass the
    /// identical number, so change them together.
    /// </summary>
    public void AddEventHandler12(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647401), value, false);
    }
    
    public void RemoveEventHandler12(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647401), value, false);
    }
    
    public void AddEventHandler13(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479955270), value, false);
    }
    
    public void RemoveEventHandler13(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479955270), value, false);
    }
    
    public void AddEventHandler14(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647421), value, false);
    }
    
    public void RemoveEventHandler14(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647421), value, false);
    }
    
    public void AddEventHandler15(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1480063935), value, false);
    }
    
    public void RemoveEventHandler15(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1480063935), value, false);
    }
    
    public void AddEventHandler16(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647409), value, false);
    }
    
    public void RemoveEventHandler16(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647409), value, false);
    }
    
    public void AddEventHandler17(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647363), value, false);
    }
    
    public void RemoveEventHandler17(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647363), value, false);
    }
    
    public void AddEventHandler18(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647381), value, false);
    }
    
    public void RemoveEventHandler18(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647381), value, false);
    }
    
    public void AddEventHandler19(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647464), value, false);
    }
    
    public void RemoveEventHandler19(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647464), value, false);
    }
    
    /// <summary>
    /// Unlike every other adder, this one builds a ListenerOptions object with SetFlag(true) and
    /// passes that instead of a plain false.
    /// </summary>
    public void AddEventHandler20(ScriptEventHandler value) {
        string name = StringTable3.Get(-1479647484);
        ScriptEventHandler handler = value;
        ListenerOptions settings = new ListenerOptions();
        settings.SetFlag(true);
        this.AddListener(name, handler, settings);
    }
    
    /// <summary>
    /// Passes the plain false argument, not a ListenerOptions object, even though its adder
    /// registered with one.
    /// </summary>
    public void RemoveEventHandler20(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647484), value, false);
    }
    
    public void AddEventHandler21(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647439), value, false);
    }
    
    public void RemoveEventHandler21(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647439), value, false);
    }
    
    public void AddEventHandler22(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647456), value, false);
    }
    
    public void RemoveEventHandler22(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647456), value, false);
    }
    
    public void AddEventHandler23(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647273), value, false);
    }
    
    public void RemoveEventHandler23(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647273), value, false);
    }
    
    public void AddEventHandler24(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647289), value, false);
    }
    
    public void RemoveEventHandler24(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647289), value, false);
    }
    
    public void AddEventHandler25(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647241), value, false);
    }
    
    public void RemoveEventHandler25(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647241), value, false);
    }
    
    public void AddEventHandler26(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647258), value, false);
    }
    
    public void RemoveEventHandler26(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647258), value, false);
    }
    
    public void AddEventHandler27(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647335), value, false);
    }
    
    public void RemoveEventHandler27(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647335), value, false);
    }
    
    public void AddEventHandler28(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647351), value, false);
    }
    
    public void RemoveEventHandler28(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647351), value, false);
    }
    
    public void AddEventHandler29(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647306), value, false);
    }
    
    public void RemoveEventHandler29(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647306), value, false);
    }
    
    public void AddEventHandler30(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647322), value, false);
    }
    
    public void RemoveEventHandler30(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647322), value, false);
    }
    
    /// <summary>
    /// Same pattern as the other pairs. Only the key passed to StringTable3.Get sets this pair
    /// apart.
    /// </summary>
    public void AddEventHandler31(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479576601), value, false);
    }
    
    public void RemoveEventHandler31(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479576601), value, false);
    }
    
    public void AddEventHandler32(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479866510), value, false);
    }
    
    public void RemoveEventHandler32(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479866510), value, false);
    }
    
    public void AddEventHandler33(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647673), value, false);
    }
    
    public void RemoveEventHandler33(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647673), value, false);
    }
    
    public void AddEventHandler34(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647632), value, false);
    }
    
    public void RemoveEventHandler34(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647632), value, false);
    }
    
    public void AddEventHandler35(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647618), value, false);
    }
    
    public void RemoveEventHandler35(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647618), value, false);
    }
    
    public void AddEventHandler36(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647633), value, false);
    }
    
    public void RemoveEventHandler36(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647633), value, false);
    }
    
    public void AddEventHandler37(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479954740), value, false);
    }
    
    public void RemoveEventHandler37(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479954740), value, false);
    }
    
    public void AddEventHandler38(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647714), value, false);
    }
    
    public void RemoveEventHandler38(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647714), value, false);
    }
    
    public void AddEventHandler39(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479893981), value, false);
    }
    
    public void RemoveEventHandler39(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479893981), value, false);
    }
    
    public void AddEventHandler40(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647731), value, false);
    }
    
    public void RemoveEventHandler40(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647731), value, false);
    }
    
    public void AddEventHandler41(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647688), value, false);
    }
    
    public void RemoveEventHandler41(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647688), value, false);
    }
    
    public void AddEventHandler42(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479954859), value, false);
    }
    
    public void RemoveEventHandler42(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479954859), value, false);
    }
    
    public void AddEventHandler43(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479842781), value, false);
    }
    
    public void RemoveEventHandler43(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479842781), value, false);
    }
    
    public void AddEventHandler44(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647706), value, false);
    }
    
    public void RemoveEventHandler44(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647706), value, false);
    }
    
    public void AddEventHandler45(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479954751), value, false);
    }
    
    public void RemoveEventHandler45(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479954751), value, false);
    }
    
    public void AddEventHandler46(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647532), value, false);
    }
    
    public void RemoveEventHandler46(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647532), value, false);
    }
    
    public void AddEventHandler47(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647550), value, false);
    }
    
    public void RemoveEventHandler47(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647550), value, false);
    }
    
    public void AddEventHandler48(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647499), value, false);
    }
    
    public void RemoveEventHandler48(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647499), value, false);
    }
    
    public void AddEventHandler49(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647520), value, false);
    }
    
    public void RemoveEventHandler49(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647520), value, false);
    }
    
    public void AddEventHandler50(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479647595), value, false);
    }
    
    public void RemoveEventHandler50(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479647595), value, false);
    }
    
    /// <summary>
    /// Same pattern again. Keeping the key identical in the adder and the remover is what lets a
    /// handler added here be removed later.
    /// </summary>
    public void AddEventHandler51(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479640290), value, false);
    }
    
    public void RemoveEventHandler51(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479640290), value, false);
    }
    
    public void AddEventHandler52(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479640271), value, false);
    }
    
    public void RemoveEventHandler52(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479640271), value, false);
    }
    
    public void AddEventHandler53(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479640285), value, false);
    }
    
    public void RemoveEventHandler53(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479640285), value, false);
    }
    
    public void AddEventHandler54(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479640108), value, false);
    }
    
    public void RemoveEventHandler54(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479640108), value, false);
    }
    
    public void AddEventHandler55(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479955290), value, false);
    }
    
    public void RemoveEventHandler55(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479955290), value, false);
    }
    
    public void AddEventHandler56(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479640121), value, false);
    }
    
    public void RemoveEventHandler56(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479640121), value, false);
    }
    
    public void AddEventHandler57(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479640075), value, false);
    }
    
    public void RemoveEventHandler57(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479640075), value, false);
    }
    
    public void AddEventHandler58(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479640096), value, false);
    }
    
    public void RemoveEventHandler58(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479640096), value, false);
    }
    
    public void AddEventHandler59(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479640175), value, false);
    }
    
    public void RemoveEventHandler59(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479640175), value, false);
    }
    
    public void AddEventHandler60(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479640162), value, false);
    }
    
    public void RemoveEventHandler60(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479640162), value, false);
    }
    
    public void AddEventHandler61(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479640177), value, false);
    }
    
    public void RemoveEventHandler61(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479640177), value, false);
    }
    
    /// <summary>
    /// Last pair. Like the others, it differs from its neighbours only in the key.
    /// </summary>
    public void AddEventHandler62(ScriptEventHandler value) {
        this.AddListener(StringTable3.Get(-1479640131), value, false);
    }
    
    public void RemoveEventHandler62(ScriptEventHandler value) {
        this.RemoveListener(StringTable3.Get(-1479640131), value, false);
    }

    /// <summary>
    /// Hands the handler, delay and extra arguments to the host's timer queue and returns the id
    /// the queue gives back. That id is what clearTimeout expects.
    /// </summary>
    public int setTimeout(object handler, int timeout, params object[] args) {
        return this.GetHostWindow().GetTimerQueue().ScheduleTimeout(handler, timeout, args);
    }
    
    /// <summary>
    /// BindingName exposes this overload under the script name setTimeout. It wraps the single
    /// extra argument in a one-element array.
    /// </summary>
    [BindingName("setTimeout")]
    public int SetTimeout(object handler, int timeout, object arg) {
        return this.setTimeout(handler, timeout, new object[] {
                    arg});
    }
    
    /// <summary>
    /// Passes an empty array rather than null, so the queue always gets an args array, here one of
    /// length zero.
    /// </summary>
    [BindingName("setTimeout")]
    public int SetTimeout(object handler, int timeout) {
        return this.setTimeout(handler, timeout, new object[0]);
    }
    
    /// <summary>
    /// With no delay given, 4 is used. Trace: SetTimeout(h) calls SetTimeout(h, 4), which calls
    /// setTimeout(h, 4, new object[0]), which calls ScheduleTimeout(h, 4, empty array).
    /// </summary>
    [BindingName("setTimeout")]
    public int SetTimeout(object handler) {
        return this.SetTimeout(handler, 4);
    }
    
    /// <summary>
    /// Cancels through CancelTimeout on the host's queue. Intervals go through the separate
    /// CancelInterval.
    /// </summary>
    public void clearTimeout(int timeout) {
        this.GetHostWindow().GetTimerQueue().CancelTimeout(timeout);
    }
    
    /// <summary>
    /// Same routing as setTimeout but through ScheduleInterval. The returned id goes to
    /// clearInterval.
    /// </summary>
    public int setInterval(object handler, int timeout, params object[] args) {
        return this.GetHostWindow().GetTimerQueue().ScheduleInterval(handler, timeout, args);
    }
    
    /// <summary>
    /// Exposed as setInterval. Passes an empty args array, the same as the two-argument SetTimeout.
    /// </summary>
    [BindingName("setInterval")]
    public int SetInterval(object handler, int timeout) {
        return this.setInterval(handler, timeout, new object[0]);
    }
    
    /// <summary>
    /// With no delay given, 4 is used. It chains through SetInterval(handler, 4) to setInterval
    /// with an empty array.
    /// </summary>
    [BindingName("setInterval")]
    public int SetInterval(object handler) {
        return this.SetInterval(handler, 4);
    }
    
    /// <summary>
    /// Forwards the id to CancelInterval on the host's timer queue.
    /// </summary>
    public void clearInterval(int timeout) {
        this.GetHostWindow().GetTimerQueue().CancelInterval(timeout);
    }
    
    /// <summary>
    /// Window and Self both return this object, so script code reading either one gets the same
    /// instance.
    /// </summary>
    public IWindow Window {
        get {
            return this;
        }
    }
    
    public IWindow Self {
        get {
            return this;
        }
    }
    
    /// <summary>
    /// Read from the host's ActiveDocument on every access, so it follows whatever document the
    /// host currently has active.
    /// </summary>
    public NamespaceScope Document {
        get {
            NamespaceScope returnVal_ = this.GetHostWindow().ActiveDocument;
            return returnVal_;
        }
    }
    
    /// <summary>
    /// An explicit interface member, reachable only through an IHostWindow reference. It returns
    /// this object as the document view.
    /// </summary>
    IDocumentView IHostWindow.Document3 {
        get {
            return this;
        }
    }
    
    /// <summary>
    /// Returns this object seen as IHostWindow.
    /// </summary>
    public IHostWindow DefaultView {
        get {
            return this;
        }
    }
    
    /// <summary>
    /// Reads and writes the name field directly, with no notification and no validation.
    /// </summary>
    public string Name {
        get {
            string returnVal_ = this.name;
            return returnVal_;
        }
        set {
            this.name = value;
        }
    }
    
    /// <summary>
    /// Read-only here. The readonly field is never reassigned in the code shown.
    /// </summary>
    public WindowLocation Location {
        get {
            WindowLocation returnVal_ = this.location;
            return returnVal_;
        }
    }
    
    public ILogSink3 History {
        get {
            ILogSink3 returnVal_ = this.history;
            return returnVal_;
        }
        private set {
            this.history = value;
        }
    }
    
    public BrowserNavigator Navigator {
        get {
            BrowserNavigator returnVal_ = this.navigator;
            return returnVal_;
        }
        private set {
            this.navigator = value;
        }
    }
    
    public IConsole Console {
        get {
            IConsole returnVal_ = this.console;
            return returnVal_;
        }
        private set {
            this.console = value;
        }
    }
    
    /// <summary>
    /// Walks parent links up to the root and returns the root's Window. Example: with host C whose
    /// parent is B and B's parent is A, key moves C to B to A and stops because A has no parent,
    /// giving A.Window. A host with no parent returns its own Window.
    /// </summary>
    public IWindow Top {
        get {
            DateInput key = this.GetHostWindow();
            while (key.GetParent() != null) {
                key = key.GetParent();
            }
            
            return key.Window;
        }
    }
    
    /// <summary>
    /// Returns the immediate parent host's Window, or null when the host has no parent.
    /// </summary>
    public IWindow Opener {
        get {
            DateInput key = this.GetHostWindow().GetParent();
            if (key == null) {
                return null;
            }
            else {
                return key.Window;
            }
        }
    }
    
    /// <summary>
    /// Gives the parent host's Window when there is one, and the host's own Window at the root. It
    /// differs from Opener there, since Opener returns null. A null host gives null.
    /// </summary>
    public IWindow Parent {
        get {
            DateInput key = this.GetHostWindow();
            if (key != null) {
                // GetParent is called twice here, once to test for null and once to read Window.
                return key.GetParent() != null? key.GetParent().Window: key.Window;
            }
            else {
                return null;
            }
        }
    }
    
    /// <summary>
    /// Always null, whatever the host.
    /// </summary>
    public DomElement FrameElement {
        get {
            return null;
        }
    }

    /// <summary>
    /// Asks the shared LocalStorageProvider for storage keyed by the current Document. The lookup
    /// runs on every access, so a document change yields that document's storage.
    /// </summary>
    public IStorage LocalStorage {
        get {
            IStorage returnVal_ = LocalStorageProvider.Instance.GetStorage(this.Document);
            return returnVal_;
        }
    }

    /// <summary>
    /// Takes the message and does nothing with it.
    /// </summary>
    public void PostMessage(object obj) { }

    /// <summary>
    /// Has no effect. The text is ignored.
    /// </summary>
    public void Alert(string s) { }

    /// <summary>
    /// Returns false whatever argument is passed.
    /// </summary>
    public bool Confirm(string type) { return false; }

    /// <summary>
    /// Never shows anything. It returns the default text, and s is ignored.
    /// </summary>
    public string Prompt(string s, string defaultText) {
        // Null turns into an empty string, so callers never get null back.
        if (defaultText == null) {
            defaultText = String.Empty;
        }

        return defaultText;
    }

    /// <summary>
    /// Rejects text with any character above 255, because only the range 0 to 255 maps one-to-one
    /// to ISO-8859-1 bytes. Example: "Hi" becomes bytes 0x48 0x69, which encode to "SGk=".
    /// </summary>
    public string Btoa(string s) {
        foreach (char c in s) {
            // The whole string is checked before any encoding begins, so a bad character found
            // anywhere leads to CssGuard.ThrowInvalidCharacter being called before any output is
            // made.
            if (c > 255) {
                CssGuard.ThrowInvalidCharacter();
            }
        }

        // Code page 28591 is ISO-8859-1, which turns each character 0 to 255 into a single byte of
        // the same value.
        return Convert.ToBase64String(Encoding.GetEncoding(28591).GetBytes(s));
    }

    /// <summary>
    /// Strips every character CharUtil.IsWhitespace accepts, then decodes the Base64. Example: "SG
    /// k=" becomes "SGk=", then bytes 0x48 0x69, then "Hi".
    /// </summary>
    public string Atob(string s) {
        // The builder comes from a pool, so it must be handed back once its contents have been
        // read.
        System.Text.StringBuilder b = StringBuilderPool.Acquire();
        foreach (char c in s)
        {
            if (!CharUtil.IsWhitespace(c))
            {
                b.Append(c);
            }
        }

        // ToString is called before Release, so the text is copied out before the pooled builder
        // can be reused.
        string s2 = b.ToString();
        StringBuilderPool.Release(b);

        // Convert.FromBase64String throws FormatException when the stripped text is not valid
        // Base64, for example when its length is not a multiple of four.
        byte[] bytes = Convert.FromBase64String(s2);
        // Each byte becomes one character of the same value, 0 to 255, which reverses the byte
        // mapping in Btoa.
        return Encoding.GetEncoding(28591).GetString(bytes);
    }

    /// <summary>
    /// Builds a new MediaQueryList on every call from the host and the query text. Nothing is
    /// cached between calls.
    /// </summary>
    public MediaQueryList MatchMedia(string stub) {
        return new MediaQueryList(GetHostWindow(), stub);
    }

    /// <summary>
    /// Runs only for explicit disposal while a host is still set. Because the field is then
    /// cleared, a second call skips the host.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && GetHostWindow() != null) {
            GetHostWindow().Dispose();
            SetHostWindow(null);
        }
    }
}
