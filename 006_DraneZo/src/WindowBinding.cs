/// <summary>
/// Exposes a WindowObject to the script engine by describing its events, properties and methods to
/// an AttributeRegistry builder. RegisterMembers is the entry point: it pairs each member name,
/// read from StringTable by a fixed numeric id, with private callbacks on this class. The registry
/// then invokes those callbacks with the target window and script-side values. The 62 event pairs
/// turn a script value into a listener through the active document's DocumentImplementation and
/// attach or detach it under a fixed event key. Property getters wrap results through
/// ValueConverter when they are ElementReference instances, and method callbacks unpack positional
/// arguments, convert them to CLR types and forward them to the window.
/// </summary>
internal sealed class WindowBinding : ElementBinding<WindowObject> {
    /// <summary>
    /// Passes the context straight to the ElementBinding base constructor; this class declares no
    /// fields, so every callback below reaches the context only through GetContext().
    /// </summary>
    public WindowBinding(BindingContext context) : base(context) {
    }
    /// <summary>
    /// Returns the string stored under one fixed id, so every instance of this binding reports the
    /// same lookup name regardless of the context it was built with.
    /// </summary>
    public override string LookupName() {
        return StringTable.Get(-880895300);
    }
    /// <summary>
    /// Uses a different id from LookupName, so the label shown to users and the name used for
    /// lookup can differ; changing one id leaves the other untouched.
    /// </summary>
    public override string DisplayLabel() {
        return StringTable.Get(-880884815);
    }
    /// <summary>
    /// Registers members in three blocks: 62 events, then 10 properties, then 8 methods. Every name
    /// is read from StringTable at registration time. The names events are registered under come
    /// from different ids than the keys the handlers later pass to AddEventListener, so the two
    /// must be kept in step by hand when an event is added or renamed.
    /// </summary>
    protected override void RegisterMembers(AttributeRegistry<WindowObject>.Builder builder) {
        // Each event gets an add and a remove delegate of the same shape, taking the window and
        // the script value. The builder decides when each is called; the pair for the first event
        // is AddHandler01 and RemoveHandler01, and the numbering continues in the same order for
        // every line below.
        builder.RegisterEvent(StringTable.Get(-880879572), new System.Action<WindowObject, ScriptValue2>(AddHandler01), new System.Action<WindowObject, ScriptValue2>(RemoveHandler01));
        builder.RegisterEvent(StringTable.Get(-880879558), new System.Action<WindowObject, ScriptValue2>(AddHandler02), new System.Action<WindowObject, ScriptValue2>(RemoveHandler02));
        builder.RegisterEvent(StringTable.Get(-880879607), new System.Action<WindowObject, ScriptValue2>(AddHandler03), new System.Action<WindowObject, ScriptValue2>(RemoveHandler03));
        builder.RegisterEvent(StringTable.Get(-880879610), new System.Action<WindowObject, ScriptValue2>(AddHandler04), new System.Action<WindowObject, ScriptValue2>(RemoveHandler04));
        builder.RegisterEvent(StringTable.Get(-880879594), new System.Action<WindowObject, ScriptValue2>(AddHandler05), new System.Action<WindowObject, ScriptValue2>(RemoveHandler05));
        builder.RegisterEvent(StringTable.Get(-880879361), new System.Action<WindowObject, ScriptValue2>(AddHandler06), new System.Action<WindowObject, ScriptValue2>(RemoveHandler06));
        builder.RegisterEvent(StringTable.Get(-880879412), new System.Action<WindowObject, ScriptValue2>(AddHandler07), new System.Action<WindowObject, ScriptValue2>(RemoveHandler07));
        builder.RegisterEvent(StringTable.Get(-880879398), new System.Action<WindowObject, ScriptValue2>(AddHandler08), new System.Action<WindowObject, ScriptValue2>(RemoveHandler08));
        builder.RegisterEvent(StringTable.Get(-880879444), new System.Action<WindowObject, ScriptValue2>(AddHandler09), new System.Action<WindowObject, ScriptValue2>(RemoveHandler09));
        builder.RegisterEvent(StringTable.Get(-880879425), new System.Action<WindowObject, ScriptValue2>(AddHandler10), new System.Action<WindowObject, ScriptValue2>(RemoveHandler10));
        builder.RegisterEvent(StringTable.Get(-880879484), new System.Action<WindowObject, ScriptValue2>(AddHandler11), new System.Action<WindowObject, ScriptValue2>(RemoveHandler11));
        builder.RegisterEvent(StringTable.Get(-880879468), new System.Action<WindowObject, ScriptValue2>(AddHandler12), new System.Action<WindowObject, ScriptValue2>(RemoveHandler12));
        builder.RegisterEvent(StringTable.Get(-880879262), new System.Action<WindowObject, ScriptValue2>(AddHandler13), new System.Action<WindowObject, ScriptValue2>(RemoveHandler13));
        builder.RegisterEvent(StringTable.Get(-880879248), new System.Action<WindowObject, ScriptValue2>(AddHandler14), new System.Action<WindowObject, ScriptValue2>(RemoveHandler14));
        builder.RegisterEvent(StringTable.Get(-880879282), new System.Action<WindowObject, ScriptValue2>(AddHandler15), new System.Action<WindowObject, ScriptValue2>(RemoveHandler15));
        builder.RegisterEvent(StringTable.Get(-880879268), new System.Action<WindowObject, ScriptValue2>(AddHandler16), new System.Action<WindowObject, ScriptValue2>(RemoveHandler16));
        builder.RegisterEvent(StringTable.Get(-880879316), new System.Action<WindowObject, ScriptValue2>(AddHandler17), new System.Action<WindowObject, ScriptValue2>(RemoveHandler17));
        builder.RegisterEvent(StringTable.Get(-880879300), new System.Action<WindowObject, ScriptValue2>(AddHandler18), new System.Action<WindowObject, ScriptValue2>(RemoveHandler18));
        builder.RegisterEvent(StringTable.Get(-880879345), new System.Action<WindowObject, ScriptValue2>(AddHandler19), new System.Action<WindowObject, ScriptValue2>(RemoveHandler19));
        builder.RegisterEvent(StringTable.Get(-880879331), new System.Action<WindowObject, ScriptValue2>(AddHandler20), new System.Action<WindowObject, ScriptValue2>(RemoveHandler20));
        builder.RegisterEvent(StringTable.Get(-880879128), new System.Action<WindowObject, ScriptValue2>(AddHandler21), new System.Action<WindowObject, ScriptValue2>(RemoveHandler21));
        builder.RegisterEvent(StringTable.Get(-880879107), new System.Action<WindowObject, ScriptValue2>(AddHandler22), new System.Action<WindowObject, ScriptValue2>(RemoveHandler22));
        builder.RegisterEvent(StringTable.Get(-880879166), new System.Action<WindowObject, ScriptValue2>(AddHandler23), new System.Action<WindowObject, ScriptValue2>(RemoveHandler23));
        builder.RegisterEvent(StringTable.Get(-880879148), new System.Action<WindowObject, ScriptValue2>(AddHandler24), new System.Action<WindowObject, ScriptValue2>(RemoveHandler24));
        builder.RegisterEvent(StringTable.Get(-880879194), new System.Action<WindowObject, ScriptValue2>(AddHandler25), new System.Action<WindowObject, ScriptValue2>(RemoveHandler25));
        builder.RegisterEvent(StringTable.Get(-880879221), new System.Action<WindowObject, ScriptValue2>(AddHandler26), new System.Action<WindowObject, ScriptValue2>(RemoveHandler26));
        builder.RegisterEvent(StringTable.Get(-880879204), new System.Action<WindowObject, ScriptValue2>(AddHandler27), new System.Action<WindowObject, ScriptValue2>(RemoveHandler27));
        builder.RegisterEvent(StringTable.Get(-880878994), new System.Action<WindowObject, ScriptValue2>(AddHandler28), new System.Action<WindowObject, ScriptValue2>(RemoveHandler28));
        builder.RegisterEvent(StringTable.Get(-880878991), new System.Action<WindowObject, ScriptValue2>(AddHandler29), new System.Action<WindowObject, ScriptValue2>(RemoveHandler29));
        builder.RegisterEvent(StringTable.Get(-880879037), new System.Action<WindowObject, ScriptValue2>(AddHandler30), new System.Action<WindowObject, ScriptValue2>(RemoveHandler30));
        builder.RegisterEvent(StringTable.Get(-880879021), new System.Action<WindowObject, ScriptValue2>(AddHandler31), new System.Action<WindowObject, ScriptValue2>(RemoveHandler31));
        builder.RegisterEvent(StringTable.Get(-880879068), new System.Action<WindowObject, ScriptValue2>(AddHandler32), new System.Action<WindowObject, ScriptValue2>(RemoveHandler32));
        builder.RegisterEvent(StringTable.Get(-880879054), new System.Action<WindowObject, ScriptValue2>(AddHandler33), new System.Action<WindowObject, ScriptValue2>(RemoveHandler33));
        builder.RegisterEvent(StringTable.Get(-880879103), new System.Action<WindowObject, ScriptValue2>(AddHandler34), new System.Action<WindowObject, ScriptValue2>(RemoveHandler34));
        builder.RegisterEvent(StringTable.Get(-880879087), new System.Action<WindowObject, ScriptValue2>(AddHandler35), new System.Action<WindowObject, ScriptValue2>(RemoveHandler35));
        builder.RegisterEvent(StringTable.Get(-880878880), new System.Action<WindowObject, ScriptValue2>(AddHandler36), new System.Action<WindowObject, ScriptValue2>(RemoveHandler36));
        builder.RegisterEvent(StringTable.Get(-880878859), new System.Action<WindowObject, ScriptValue2>(AddHandler37), new System.Action<WindowObject, ScriptValue2>(RemoveHandler37));
        builder.RegisterEvent(StringTable.Get(-880878909), new System.Action<WindowObject, ScriptValue2>(AddHandler38), new System.Action<WindowObject, ScriptValue2>(RemoveHandler38));
        builder.RegisterEvent(StringTable.Get(-880878896), new System.Action<WindowObject, ScriptValue2>(AddHandler39), new System.Action<WindowObject, ScriptValue2>(RemoveHandler39));
        builder.RegisterEvent(StringTable.Get(-880878943), new System.Action<WindowObject, ScriptValue2>(AddHandler40), new System.Action<WindowObject, ScriptValue2>(RemoveHandler40));
        builder.RegisterEvent(StringTable.Get(-880878914), new System.Action<WindowObject, ScriptValue2>(AddHandler41), new System.Action<WindowObject, ScriptValue2>(RemoveHandler41));
        builder.RegisterEvent(StringTable.Get(-880878962), new System.Action<WindowObject, ScriptValue2>(AddHandler42), new System.Action<WindowObject, ScriptValue2>(RemoveHandler42));
        builder.RegisterEvent(StringTable.Get(-880878945), new System.Action<WindowObject, ScriptValue2>(AddHandler43), new System.Action<WindowObject, ScriptValue2>(RemoveHandler43));
        builder.RegisterEvent(StringTable.Get(-880878742), new System.Action<WindowObject, ScriptValue2>(AddHandler44), new System.Action<WindowObject, ScriptValue2>(RemoveHandler44));
        builder.RegisterEvent(StringTable.Get(-880878726), new System.Action<WindowObject, ScriptValue2>(AddHandler45), new System.Action<WindowObject, ScriptValue2>(RemoveHandler45));
        builder.RegisterEvent(StringTable.Get(-880878773), new System.Action<WindowObject, ScriptValue2>(AddHandler46), new System.Action<WindowObject, ScriptValue2>(RemoveHandler46));
        builder.RegisterEvent(StringTable.Get(-880878757), new System.Action<WindowObject, ScriptValue2>(AddHandler47), new System.Action<WindowObject, ScriptValue2>(RemoveHandler47));
        builder.RegisterEvent(StringTable.Get(-880878804), new System.Action<WindowObject, ScriptValue2>(AddHandler48), new System.Action<WindowObject, ScriptValue2>(RemoveHandler48));
        builder.RegisterEvent(StringTable.Get(-880878787), new System.Action<WindowObject, ScriptValue2>(AddHandler49), new System.Action<WindowObject, ScriptValue2>(RemoveHandler49));
        builder.RegisterEvent(StringTable.Get(-880878848), new System.Action<WindowObject, ScriptValue2>(AddHandler50), new System.Action<WindowObject, ScriptValue2>(RemoveHandler50));
        // From here the registration name ids sit in a different numeric range from the earlier
        // events, but each line still binds only its own numbered handler pair, so order within
        // this block carries no meaning beyond readability.
        builder.RegisterEvent(StringTable.Get(-880895349), new System.Action<WindowObject, ScriptValue2>(AddHandler51), new System.Action<WindowObject, ScriptValue2>(RemoveHandler51));
        builder.RegisterEvent(StringTable.Get(-880895332), new System.Action<WindowObject, ScriptValue2>(AddHandler52), new System.Action<WindowObject, ScriptValue2>(RemoveHandler52));
        builder.RegisterEvent(StringTable.Get(-880895136), new System.Action<WindowObject, ScriptValue2>(AddHandler53), new System.Action<WindowObject, ScriptValue2>(RemoveHandler53));
        builder.RegisterEvent(StringTable.Get(-880895113), new System.Action<WindowObject, ScriptValue2>(AddHandler54), new System.Action<WindowObject, ScriptValue2>(RemoveHandler54));
        builder.RegisterEvent(StringTable.Get(-880895144), new System.Action<WindowObject, ScriptValue2>(AddHandler55), new System.Action<WindowObject, ScriptValue2>(RemoveHandler55));
        builder.RegisterEvent(StringTable.Get(-880895192), new System.Action<WindowObject, ScriptValue2>(AddHandler56), new System.Action<WindowObject, ScriptValue2>(RemoveHandler56));
        builder.RegisterEvent(StringTable.Get(-880895176), new System.Action<WindowObject, ScriptValue2>(AddHandler57), new System.Action<WindowObject, ScriptValue2>(RemoveHandler57));
        builder.RegisterEvent(StringTable.Get(-880895223), new System.Action<WindowObject, ScriptValue2>(AddHandler58), new System.Action<WindowObject, ScriptValue2>(RemoveHandler58));
        builder.RegisterEvent(StringTable.Get(-880895208), new System.Action<WindowObject, ScriptValue2>(AddHandler59), new System.Action<WindowObject, ScriptValue2>(RemoveHandler59));
        builder.RegisterEvent(StringTable.Get(-880894997), new System.Action<WindowObject, ScriptValue2>(AddHandler60), new System.Action<WindowObject, ScriptValue2>(RemoveHandler60));
        builder.RegisterEvent(StringTable.Get(-880894982), new System.Action<WindowObject, ScriptValue2>(AddHandler61), new System.Action<WindowObject, ScriptValue2>(RemoveHandler61));
        builder.RegisterEvent(StringTable.Get(-880895030), new System.Action<WindowObject, ScriptValue2>(AddHandler62), new System.Action<WindowObject, ScriptValue2>(RemoveHandler62));
        // Read-only properties pass a null setter, cast to the Action type so the call matches the
        // same RegisterProperty signature as the read-write entry below.
        builder.RegisterProperty(StringTable.Get(-880895013), MemberKind.ReadOnly, new System.Func<WindowObject, ScriptValue2>(GetWindowValue), (System.Action<WindowObject, ScriptValue2>)null);
        builder.RegisterProperty(StringTable.Get(-880895018), MemberKind.ReadOnly, new System.Func<WindowObject, ScriptValue2>(GetSelfValue), (System.Action<WindowObject, ScriptValue2>)null);
        builder.RegisterProperty(StringTable.Get(-881157553), MemberKind.ReadOnly, new System.Func<WindowObject, ScriptValue2>(GetDocumentValue), (System.Action<WindowObject, ScriptValue2>)null);
        // The name property is the only one registered as ReadWrite, and the only one with a
        // setter; SetNameValue converts whatever the script assigns into a string.
        builder.RegisterProperty(StringTable.Get(-881142247), MemberKind.ReadWrite, new System.Func<WindowObject, ScriptValue2>(GetNameValue), new System.Action<WindowObject, ScriptValue2>(SetNameValue));
        builder.RegisterProperty(StringTable.Get(-880895069), MemberKind.ReadOnly, new System.Func<WindowObject, ScriptValue2>(GetLocationValue), (System.Action<WindowObject, ScriptValue2>)null);
        builder.RegisterProperty(StringTable.Get(-881135680), MemberKind.ReadOnly, new System.Func<WindowObject, ScriptValue2>(GetTopValue), (System.Action<WindowObject, ScriptValue2>)null);
        builder.RegisterProperty(StringTable.Get(-880895056), MemberKind.ReadOnly, new System.Func<WindowObject, ScriptValue2>(GetOpenerValue), (System.Action<WindowObject, ScriptValue2>)null);
        builder.RegisterProperty(StringTable.Get(-881066387), MemberKind.ReadOnly, new System.Func<WindowObject, ScriptValue2>(GetParentValue), (System.Action<WindowObject, ScriptValue2>)null);
        builder.RegisterProperty(StringTable.Get(-880895089), MemberKind.ReadOnly, new System.Func<WindowObject, ScriptValue2>(GetFrameElementValue), (System.Action<WindowObject, ScriptValue2>)null);
        // GetAssociatedValue, like GetWindowValue, takes a WindowBase; the method group still
        // converts to Func of WindowObject because WindowObject converts to WindowBase by
        // reference.
        builder.RegisterProperty(StringTable.Get(-880884181), MemberKind.ReadOnly, new System.Func<WindowObject, ScriptValue2>(GetAssociatedValue), (System.Action<WindowObject, ScriptValue2>)null);
        // Methods that give no result to the script (alert, clearTimeout, clearInterval) are
        // registered as Action; the rest as Func returning a ScriptValue2. Each callback reads its
        // arguments by position from the array the registry passes in.
        builder.RegisterMethod(StringTable.Get(-880895088), new System.Action<WindowObject, ScriptValue2[]>(CallAlert));
        builder.RegisterMethod(StringTable.Get(-880896916), new System.Func<WindowObject, ScriptValue2[], ScriptValue2>(CallConfirm));
        builder.RegisterMethod(StringTable.Get(-881074787), new System.Func<WindowObject, ScriptValue2[], ScriptValue2>(CallPrompt));
        // The timer entries come in pairs: the id returned by the set method is the value a script
        // must pass to the matching clear method.
        builder.RegisterMethod(StringTable.Get(-880896902), new System.Func<WindowObject, ScriptValue2[], ScriptValue2>(CallSetTimeout));
        builder.RegisterMethod(StringTable.Get(-880896947), new System.Action<WindowObject, ScriptValue2[]>(CallClearTimeout));
        builder.RegisterMethod(StringTable.Get(-880896930), new System.Func<WindowObject, ScriptValue2[], ScriptValue2>(CallSetInterval));
        builder.RegisterMethod(StringTable.Get(-880896992), new System.Action<WindowObject, ScriptValue2[]>(CallClearInterval));
        // Registered last; like the property getters, its result is wrapped only when it is an
        // ElementReference.
        builder.RegisterMethod(StringTable.Get(-880896972), new System.Func<WindowObject, ScriptValue2[], ScriptValue2>(CallGetComputedStyle));
    }
    /// <summary>
    /// Declared on WindowBase rather than WindowObject, so it calls GetWindow() instead of a
    /// property. A result that is not an ElementReference, including null, becomes a null script
    /// value instead of an exception.
    /// </summary>
    private ScriptValue2 GetWindowValue(WindowBase window) {
        // Casting to object first lets the as-test compile whatever static type GetWindow()
        // returns; the test then filters by runtime type.
        ElementReference reference = (object)window.GetWindow() as ElementReference;
        if (reference == null) {
            return null;
        }
        // A new converter is created per read, bound to the current context, and GetScriptValue
        // produces the value handed back to the script; nothing is cached between reads.
        return ValueConverter.Create(reference, GetContext()).GetScriptValue();
    }
    /// <summary>
    /// Same wrap-or-null pattern as GetWindowValue, but reads the Self property; a Self value of
    /// another runtime type yields null.
    /// </summary>
    private ScriptValue2 GetSelfValue(WindowObject window) {
        ElementReference reference = (object)window.Self as ElementReference;
        if (reference == null) {
            return null;
        }
        return ValueConverter.Create(reference, GetContext()).GetScriptValue();
    }
    /// <summary>
    /// Document is already typed as ElementReference, so no type filter is needed; the null check
    /// alone decides between a wrapped value and a null script value.
    /// </summary>
    private ScriptValue2 GetDocumentValue(WindowObject window) {
        ElementReference reference = window.Document;
        if (reference == null) {
            return null;
        }
        return ValueConverter.Create(reference, GetContext()).GetScriptValue();
    }
    /// <summary>
    /// Unlike the reference getters, the name is a plain string and goes through the base
    /// ToScriptValue helper instead of ValueConverter.
    /// </summary>
    private ScriptValue2 GetNameValue(WindowObject window) {
        return ToScriptValue(window.Name);
    }
    /// <summary>
    /// Uses GetRawValue and Convert.ChangeType, so non-string values are turned into text rather
    /// than rejected: a raw 42 becomes "42". Conversion uses the current culture, so a raw 1.5 may
    /// become "1,5". A null raw value becomes a null name; a raw object that is not IConvertible
    /// and not a string throws InvalidCastException; a null ScriptValue2 throws
    /// NullReferenceException.
    /// </summary>
    private void SetNameValue(WindowObject window, ScriptValue2 value) {
        window.Name = (string)System.Convert.ChangeType(value.GetRawValue(), typeof(string));
    }
    /// <summary>
    /// Location is typed as ElementReference, so like Document only null needs handling before
    /// wrapping.
    /// </summary>
    private ScriptValue2 GetLocationValue(WindowObject window) {
        ElementReference reference = window.Location;
        if (reference == null) {
            return null;
        }
        return ValueConverter.Create(reference, GetContext()).GetScriptValue();
    }
    /// <summary>
    /// Top is filtered by runtime type, so a top window that is not an ElementReference reads as
    /// null in script.
    /// </summary>
    private ScriptValue2 GetTopValue(WindowObject window) {
        ElementReference reference = (object)window.Top as ElementReference;
        if (reference == null) {
            return null;
        }
        return ValueConverter.Create(reference, GetContext()).GetScriptValue();
    }
    /// <summary>
    /// A window with no opener, or one whose opener is not an ElementReference, reads as null.
    /// </summary>
    private ScriptValue2 GetOpenerValue(WindowObject window) {
        ElementReference reference = (object)window.Opener as ElementReference;
        if (reference == null) {
            return null;
        }
        return ValueConverter.Create(reference, GetContext()).GetScriptValue();
    }
    /// <summary>
    /// Same runtime filter for Parent; both a missing parent and a parent of another type read as
    /// null.
    /// </summary>
    private ScriptValue2 GetParentValue(WindowObject window) {
        ElementReference reference = (object)window.Parent as ElementReference;
        if (reference == null) {
            return null;
        }
        return ValueConverter.Create(reference, GetContext()).GetScriptValue();
    }
    /// <summary>
    /// FrameElement is already an ElementReference; null, as for a window not hosted in a frame
    /// element, passes through as a null script value.
    /// </summary>
    private ScriptValue2 GetFrameElementValue(WindowObject window) {
        ElementReference reference = window.FrameElement;
        if (reference == null) {
            return null;
        }
        return ValueConverter.Create(reference, GetContext()).GetScriptValue();
    }
    /// <summary>
    /// Takes WindowBase and calls GetAssociatedObject(); the as-test turns any result that is not
    /// an ElementReference into null.
    /// </summary>
    private ScriptValue2 GetAssociatedValue(WindowBase window) {
        ElementReference reference = (object)window.GetAssociatedObject() as ElementReference;
        if (reference == null) {
            return null;
        }
        return ValueConverter.Create(reference, GetContext()).GetScriptValue();
    }
    /// <summary>
    /// Registered under id -880879572, attaches under key id -880878698. The DocumentImplementation
    /// is fetched from the context's active document on every call, so the listener is built by
    /// whichever document is active at that moment. Both casts are explicit and throw
    /// InvalidCastException if the implementation or the window is of another type.
    /// </summary>
    private void AddHandler01(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880878698), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Builds its listener exactly as AddHandler01 does, from the same window and value and under
    /// the same key; if one side changes how it creates the listener or which key it uses, the
    /// other must change with it.
    /// </summary>
    private void RemoveHandler01(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880878698), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879558, attaches under key id -880877974; the script value becomes a
    /// listener bound to this window as an ElementHandle.
    /// </summary>
    private void AddHandler02(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880877974), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Must keep key id -880877974 from AddHandler02, or removal would address a different event.
    /// </summary>
    private void RemoveHandler02(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880877974), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879607, attaches under key id -880880542.
    /// </summary>
    private void AddHandler03(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880542), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler03 with key id -880880542 and the same listener construction.
    /// </summary>
    private void RemoveHandler03(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880542), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879610, attaches under key id -880880527.
    /// </summary>
    private void AddHandler04(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880527), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler04 with key id -880880527.
    /// </summary>
    private void RemoveHandler04(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880527), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879594, attaches under key id -880880561.
    /// </summary>
    private void AddHandler05(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880561), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler05 with key id -880880561.
    /// </summary>
    private void RemoveHandler05(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880561), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879361, attaches under key id -880880558.
    /// </summary>
    private void AddHandler06(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880558), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler06 with key id -880880558.
    /// </summary>
    private void RemoveHandler06(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880558), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879412, attaches under key id -880880607.
    /// </summary>
    private void AddHandler07(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880607), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler07 with key id -880880607.
    /// </summary>
    private void RemoveHandler07(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880607), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879398, attaches under key id -880880579.
    /// </summary>
    private void AddHandler08(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880579), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler08 with key id -880880579.
    /// </summary>
    private void RemoveHandler08(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880579), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879444, attaches under key id -880880627.
    /// </summary>
    private void AddHandler09(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880627), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler09 with key id -880880627.
    /// </summary>
    private void RemoveHandler09(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880627), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879425, attaches under key id -880880614.
    /// </summary>
    private void AddHandler10(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880614), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler10 with key id -880880614.
    /// </summary>
    private void RemoveHandler10(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880614), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879484, attaches under key id -880880415.
    /// </summary>
    private void AddHandler11(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880415), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler11 with key id -880880415.
    /// </summary>
    private void RemoveHandler11(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880415), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879468, attaches under key id -880880385.
    /// </summary>
    private void AddHandler12(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880385), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler12 with key id -880880385.
    /// </summary>
    private void RemoveHandler12(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880385), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879262, attaches under key id -880884737, which lies outside the run
    /// of neighbouring keys; only the pairing with RemoveHandler13 matters.
    /// </summary>
    private void AddHandler13(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880884737), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler13 with key id -880884737.
    /// </summary>
    private void RemoveHandler13(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880884737), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879248, attaches under key id -880877977, which differs by three
    /// from the key of AddHandler02, so the two are easy to confuse when editing.
    /// </summary>
    private void AddHandler14(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880877977), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler14 with key id -880877977.
    /// </summary>
    private void RemoveHandler14(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880877977), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879282, attaches under key id -881235625.
    /// </summary>
    private void AddHandler15(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-881235625), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler15 with key id -881235625.
    /// </summary>
    private void RemoveHandler15(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-881235625), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879268, attaches under key id -880880437.
    /// </summary>
    private void AddHandler16(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880437), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler16 with key id -880880437.
    /// </summary>
    private void RemoveHandler16(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880437), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879316, attaches under key id -880880423; the next handler's key
    /// differs only in its last digit.
    /// </summary>
    private void AddHandler17(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880423), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler17 with key id -880880423.
    /// </summary>
    private void RemoveHandler17(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880423), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879300, attaches under key id -880880425.
    /// </summary>
    private void AddHandler18(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880425), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler18 with key id -880880425.
    /// </summary>
    private void RemoveHandler18(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880425), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879345, attaches under key id -880880476.
    /// </summary>
    private void AddHandler19(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880476), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler19 with key id -880880476.
    /// </summary>
    private void RemoveHandler19(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880476), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879331, attaches under key id -881080565.
    /// </summary>
    private void AddHandler20(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-881080565), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler20 with key id -881080565.
    /// </summary>
    private void RemoveHandler20(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-881080565), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879128, attaches under key id -880880464.
    /// </summary>
    private void AddHandler21(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880464), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler21 with key id -880880464.
    /// </summary>
    private void RemoveHandler21(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880464), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879107, attaches under key id -880880509.
    /// </summary>
    private void AddHandler22(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880509), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler22 with key id -880880509.
    /// </summary>
    private void RemoveHandler22(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880509), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879166, attaches under key id -880880490.
    /// </summary>
    private void AddHandler23(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880490), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler23 with key id -880880490.
    /// </summary>
    private void RemoveHandler23(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880490), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879148, attaches under key id -880880282.
    /// </summary>
    private void AddHandler24(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880282), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler24 with key id -880880282.
    /// </summary>
    private void RemoveHandler24(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880282), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879194, attaches under key id -880880266.
    /// </summary>
    private void AddHandler25(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880266), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler25 with key id -880880266.
    /// </summary>
    private void RemoveHandler25(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880266), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879221, attaches under key id -880880295.
    /// </summary>
    private void AddHandler26(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880295), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler26 with key id -880880295.
    /// </summary>
    private void RemoveHandler26(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880295), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879204, attaches under key id -880880344.
    /// </summary>
    private void AddHandler27(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880344), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler27 with key id -880880344.
    /// </summary>
    private void RemoveHandler27(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880344), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878994, attaches under key id -880880328.
    /// </summary>
    private void AddHandler28(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880328), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler28 with key id -880880328.
    /// </summary>
    private void RemoveHandler28(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880328), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878991, attaches under key id -880880375.
    /// </summary>
    private void AddHandler29(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880375), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler29 with key id -880880375.
    /// </summary>
    private void RemoveHandler29(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880375), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879037, attaches under key id -880880359; AddHandler31 uses
    /// -880880361, two apart.
    /// </summary>
    private void AddHandler30(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880359), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler30 with key id -880880359.
    /// </summary>
    private void RemoveHandler30(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880359), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879021, attaches under key id -880880361.
    /// </summary>
    private void AddHandler31(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880361), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler31 with key id -880880361.
    /// </summary>
    private void RemoveHandler31(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880361), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879068, attaches under key id -881098972.
    /// </summary>
    private void AddHandler32(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-881098972), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler32 with key id -881098972.
    /// </summary>
    private void RemoveHandler32(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-881098972), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879054, attaches under key id -880880154.
    /// </summary>
    private void AddHandler33(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880154), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler33 with key id -880880154.
    /// </summary>
    private void RemoveHandler33(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880154), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879103, attaches under key id -880880141.
    /// </summary>
    private void AddHandler34(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880141), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler34 with key id -880880141.
    /// </summary>
    private void RemoveHandler34(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880141), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880879087, attaches under key id -880880191.
    /// </summary>
    private void AddHandler35(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880191), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler35 with key id -880880191.
    /// </summary>
    private void RemoveHandler35(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880191), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878880, attaches under key id -880880162.
    /// </summary>
    private void AddHandler36(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880162), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler36 with key id -880880162.
    /// </summary>
    private void RemoveHandler36(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880162), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878859, attaches under key id -880880223.
    /// </summary>
    private void AddHandler37(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880223), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler37 with key id -880880223.
    /// </summary>
    private void RemoveHandler37(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880223), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878909, attaches under key id -880880195.
    /// </summary>
    private void AddHandler38(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880195), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler38 with key id -880880195.
    /// </summary>
    private void RemoveHandler38(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880195), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878896, attaches under key id -881096878.
    /// </summary>
    private void AddHandler39(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-881096878), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler39 with key id -881096878.
    /// </summary>
    private void RemoveHandler39(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-881096878), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878943, attaches under key id -880880248; AddHandler41 uses the next
    /// id, -880880249.
    /// </summary>
    private void AddHandler40(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880248), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler40 with key id -880880248.
    /// </summary>
    private void RemoveHandler40(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880248), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878914, attaches under key id -880880249.
    /// </summary>
    private void AddHandler41(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880249), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler41 with key id -880880249.
    /// </summary>
    private void RemoveHandler41(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880249), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878962, attaches under key id -880880235.
    /// </summary>
    private void AddHandler42(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880235), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler42 with key id -880880235.
    /// </summary>
    private void RemoveHandler42(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880235), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878945, attaches under key id -881077103.
    /// </summary>
    private void AddHandler43(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-881077103), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler43 with key id -881077103.
    /// </summary>
    private void RemoveHandler43(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-881077103), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878742, attaches under key id -880880032.
    /// </summary>
    private void AddHandler44(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880032), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler44 with key id -880880032.
    /// </summary>
    private void RemoveHandler44(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880032), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878726, attaches under key id -880880002.
    /// </summary>
    private void AddHandler45(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880002), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler45 with key id -880880002.
    /// </summary>
    private void RemoveHandler45(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880002), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878773, attaches under key id -880880051.
    /// </summary>
    private void AddHandler46(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880051), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler46 with key id -880880051.
    /// </summary>
    private void RemoveHandler46(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880051), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878757, attaches under key id -880880037.
    /// </summary>
    private void AddHandler47(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880037), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler47 with key id -880880037.
    /// </summary>
    private void RemoveHandler47(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880037), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878804, attaches under key id -880880086.
    /// </summary>
    private void AddHandler48(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880086), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler48 with key id -880880086.
    /// </summary>
    private void RemoveHandler48(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880086), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878787, attaches under key id -880880071.
    /// </summary>
    private void AddHandler49(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880071), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler49 with key id -880880071.
    /// </summary>
    private void RemoveHandler49(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880071), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880878848, attaches under key id -880880118.
    /// </summary>
    private void AddHandler50(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880880118), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler50 with key id -880880118.
    /// </summary>
    private void RemoveHandler50(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880880118), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880895349, attaches under key id -880896995.
    /// </summary>
    private void AddHandler51(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880896995), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler51 with key id -880896995.
    /// </summary>
    private void RemoveHandler51(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880896995), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880895332, attaches under key id -880896788.
    /// </summary>
    private void AddHandler52(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880896788), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler52 with key id -880896788.
    /// </summary>
    private void RemoveHandler52(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880896788), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880895136, attaches under key id -880896770.
    /// </summary>
    private void AddHandler53(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880896770), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler53 with key id -880896770.
    /// </summary>
    private void RemoveHandler53(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880896770), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880895113, attaches under key id -880896829.
    /// </summary>
    private void AddHandler54(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880896829), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler54 with key id -880896829.
    /// </summary>
    private void RemoveHandler54(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880896829), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880895144, attaches under key id -880884983, outside the run used by
    /// its neighbours.
    /// </summary>
    private void AddHandler55(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880884983), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler55 with key id -880884983.
    /// </summary>
    private void RemoveHandler55(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880884983), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880895192, attaches under key id -880896814.
    /// </summary>
    private void AddHandler56(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880896814), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler56 with key id -880896814.
    /// </summary>
    private void RemoveHandler56(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880896814), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880895176, attaches under key id -880896864.
    /// </summary>
    private void AddHandler57(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880896864), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler57 with key id -880896864.
    /// </summary>
    private void RemoveHandler57(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880896864), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880895223, attaches under key id -880896833.
    /// </summary>
    private void AddHandler58(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880896833), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler58 with key id -880896833.
    /// </summary>
    private void RemoveHandler58(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880896833), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880895208, attaches under key id -880896884.
    /// </summary>
    private void AddHandler59(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880896884), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler59 with key id -880896884.
    /// </summary>
    private void RemoveHandler59(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880896884), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880894997, attaches under key id -880896867.
    /// </summary>
    private void AddHandler60(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880896867), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler60 with key id -880896867.
    /// </summary>
    private void RemoveHandler60(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880896867), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880894982, attaches under key id -880896662.
    /// </summary>
    private void AddHandler61(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880896662), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler61 with key id -880896662.
    /// </summary>
    private void RemoveHandler61(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880896662), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Registered under id -880895030, attaches under key id -880896648; this is the last event
    /// pair registered.
    /// </summary>
    private void AddHandler62(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.AddEventListener(StringTable.Get(-880896648), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Mirrors AddHandler62 with key id -880896648.
    /// </summary>
    private void RemoveHandler62(WindowObject window, ScriptValue2 value) {
        DocumentImplementation implementation = (DocumentImplementation)(object)GetContext().ActiveDocument.Implementation;
        window.RemoveEventListener(StringTable.Get(-880896648), implementation.CreateEventListener((ElementHandle)window, value));
    }
    /// <summary>
    /// Expects at least one argument; an empty array throws IndexOutOfRangeException, and extra
    /// arguments are ignored. The message must already be a string or null: a direct cast is used,
    /// so a number throws InvalidCastException instead of being converted as SetNameValue does.
    /// </summary>
    private void CallAlert(WindowObject window, ScriptValue2[] args) {
        string message = (string)args[0].GetValue();
        window.Alert(message);
    }
    /// <summary>
    /// Same argument rule as CallAlert; the answer is boxed to object before ToScriptValue turns it
    /// back into a script value.
    /// </summary>
    private ScriptValue2 CallConfirm(WindowObject window, ScriptValue2[] args) {
        string message = (string)args[0].GetValue();
        bool result = window.Confirm(message);
        return ToScriptValue((object)result);
    }
    /// <summary>
    /// Needs two arguments, both cast directly to string: a script passing 5 as the default text
    /// throws InvalidCastException, while null for either is passed on as null. The reply string,
    /// possibly null, goes back through ToScriptValue.
    /// </summary>
    private ScriptValue2 CallPrompt(WindowObject window, ScriptValue2[] args) {
        string message = (string)args[0].GetValue();
        string defaultText = (string)args[1].GetValue();
        string result = window.Prompt(message, defaultText);
        return ToScriptValue(result);
    }
    /// <summary>
    /// The handler is forwarded as a plain object with no type check here; acceptance is left to
    /// SetTimeout. The delay goes through Convert.ChangeType: 250.0 gives 250, 2.5 rounds to even
    /// and gives 2, the text "250" parses to 250, a null delay throws InvalidCastException and a
    /// value beyond the int range throws OverflowException.
    /// </summary>
    private ScriptValue2 CallSetTimeout(WindowObject window, ScriptValue2[] args) {
        object handler = args[0].GetValue();
        int delay = (int)System.Convert.ChangeType(args[1].GetValue(), typeof(int));
        // An empty array is passed as the extra arguments, so any script arguments after the delay
        // are dropped and the handler is invoked without them.
        int id = window.SetTimeout(handler, delay, new object[0]);
        return ToScriptValue((object)id);
    }
    /// <summary>
    /// Accepts the id in the same loose forms as the delay in CallSetTimeout, so a script can pass
    /// back the returned id as a number or as numeric text.
    /// </summary>
    private void CallClearTimeout(WindowObject window, ScriptValue2[] args) {
        int id = (int)System.Convert.ChangeType(args[0].GetValue(), typeof(int));
        window.ClearTimeout(id);
    }
    /// <summary>
    /// Converts handler and delay exactly like CallSetTimeout, with the same rounding and failure
    /// cases, and also forwards no extra arguments; only the window call differs.
    /// </summary>
    private ScriptValue2 CallSetInterval(WindowObject window, ScriptValue2[] args) {
        object handler = args[0].GetValue();
        int delay = (int)System.Convert.ChangeType(args[1].GetValue(), typeof(int));
        int id = window.SetInterval(handler, delay, new object[0]);
        return ToScriptValue((object)id);
    }
    /// <summary>
    /// Takes the id returned by CallSetInterval, converted with the same rules as in
    /// CallClearTimeout.
    /// </summary>
    private void CallClearInterval(WindowObject window, ScriptValue2[] args) {
        int id = (int)System.Convert.ChangeType(args[0].GetValue(), typeof(int));
        window.ClearInterval(id);
    }
    /// <summary>
    /// The first argument must be a DomElement, or the direct cast throws InvalidCastException; the
    /// second must be a string or null. Both are required, so an array shorter than two throws
    /// IndexOutOfRangeException. A style result that is not an ElementReference is returned as
    /// null, as in the property getters.
    /// </summary>
    private ScriptValue2 CallGetComputedStyle(WindowObject window, ScriptValue2[] args) {
        DomElement element = (DomElement)args[0].GetValue();
        string pseudoElement = (string)args[1].GetValue();
        ElementReference style = (object)window.GetComputedStyle(element, pseudoElement) as ElementReference;
        if (style == null) {
            return null;
        }
        return ValueConverter.Create(style, GetContext()).GetScriptValue();
    }
}
