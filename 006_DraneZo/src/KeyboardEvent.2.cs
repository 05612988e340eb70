/*
 * Holds a keyboard event for scripting: key, code, location, and the modifier, repeat and
 * composing flags, exposed as read-only properties copied from a KeyboardEventInit. Instances come
 * only from Build or from the three CreateVariant methods, which each pass an event type string
 * from StringTable5. Build marks the init trusted before constructing the event. The nested
 * KeyboardEventInit writes its values into the base init's string-keyed indexer.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("KeyboardEvent")]
[Priority(PriorityLevel.High)]
internal sealed class KeyboardEvent : UiEvent
{
    private string key;

    private string code;

    private ulong location;

    private bool ctrlKey;

    private bool shiftKey;

    private bool altKey;

    private bool metaKey;

    private bool repeat;

    private bool isComposing;

    [NotScriptable]
    private KeyboardEvent(string type, KeyboardEvent.KeyboardEventInit init) : base(type, init)
    {
        Key = init.GetKey();
        Code = init.GetCode();
        Location = init.GetLocation();
        CtrlKey = init.GetCtrlKey();
        ShiftKey = init.GetShiftKey();
        AltKey = init.GetAltKey();
        MetaKey = init.GetMetaKey();
        Repeat = init.GetRepeat();
        IsComposing = init.GetIsComposing();
    }

    /// <summary>
    /// The three variants differ only in the event type string they pass to Build.
    /// </summary>
    internal static DomEvent CreateVariantOne(KeyboardEvent.KeyboardEventInit init)
    {
        return Build(StringTable5.Lookup(-845014423), init);
    }

    internal static DomEvent CreateVariantTwo(KeyboardEvent.KeyboardEventInit init)
    {
        return Build(StringTable5.Lookup(-845014405), init);
    }

    internal static DomEvent CreateVariantThree(KeyboardEvent.KeyboardEventInit init)
    {
        return Build(StringTable5.Lookup(-845014516), init);
    }

    internal static DomEvent Build(string type, KeyboardEvent.KeyboardEventInit init)
    {
        // The trusted flag is set on the init before the constructor runs, so it is already in
        // place when the init reaches the UiEvent base constructor.
        init.SetIsTrusted(true);
        return new KeyboardEvent(type, init);
    }

    /// <summary>
    /// Each property below has a private setter that only the constructor calls, so the event is
    /// read-only from outside.
    /// </summary>
    [DomName("key")]
    public string Key
    {
        get
        {
            return key;
        }

        private set
        {
            key = value;
        }
    }

    [DomName("code")]
    public string Code
    {
        get
        {
            return code;
        }

        private set
        {
            code = value;
        }
    }

    [DomName("location")]
    public ulong Location
    {
        get
        {
            return location;
        }

        private set
        {
            location = value;
        }
    }

    [DomName("")]
    public bool CtrlKey
    {
        get
        {
            return ctrlKey;
        }

        private set
        {
            ctrlKey = value;
        }
    }

    [DomName("shiftKey")]
    public bool ShiftKey
    {
        get
        {
            return shiftKey;
        }

        private set
        {
            shiftKey = value;
        }
    }

    [DomName("altKey")]
    public bool AltKey
    {
        get
        {
            return altKey;
        }

        private set
        {
            altKey = value;
        }
    }

    [DomName("metaKey")]
    public bool MetaKey
    {
        get
        {
            return metaKey;
        }

        private set
        {
            metaKey = value;
        }
    }

    [DomName("repeat")]
    public bool Repeat
    {
        get
        {
            return repeat;
        }

        private set
        {
            repeat = value;
        }
    }

    [DomName("isComposing")]
    public bool IsComposing
    {
        get
        {
            return isComposing;
        }

        private set
        {
            isComposing = value;
        }
    }

    internal sealed class KeyboardEventInit : UiEvent.FlagEventInit
    {
        /// <summary>
        /// Each setter boxes its value and stores it in the base indexer under a key string from
        /// StringTable5. Setting the same key again replaces the earlier entry.
        /// </summary>
        public void SetKey(string value)
        {
            base[StringTable5.Lookup(-845007799)] = (object)value;
        }

        public void SetCode(string value)
        {
            base[StringTable5.Lookup(-844726218)] = (object)value;
        }

        public void SetLocation(ulong value)
        {
            base[StringTable5.Lookup(-844726218)] = (object)value;
        }

        public void SetBooleanFlagA(bool value)
        {
            base[StringTable5.Lookup(-844703226)] = (object)value;
        }

        public void SetBooleanFlagB(bool value)
        {
            base[StringTable5.Lookup(-845009989)] = (object)value;
        }
    }
}
