/*
 * Represents a script-visible keyboard event. The factory methods build key-down, key-up and
 * key-press events from an init bag, and they flag that bag as trusted before constructing. The
 * private constructor then copies the key, code, location, modifier, repeat and composing values
 * out of the bag into properties that only this class can set. The nested init class stores values
 * into its base keyed storage under fixed string keys, which is how a bag gets filled before it
 * reaches a factory.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("KeyboardEvent")]
[Scope(ElementKind.Event)]
internal sealed partial class KeyboardEvent : UiEvent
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

	/// <summary>
	/// The constructor is private, so instances come only from CreateKeyboardEvent. Each property
	/// is assigned exactly once here, and every setter is private, so an event's values cannot
	/// change after construction.
	/// </summary>
	[ConstructorMarker]
	private KeyboardEvent(string type, KeyboardEvent.KeyboardEventInit init) : base(type, init)
	{
        Key = init.harf();
        Code = init.harh();
        Location = init.harj();
        CtrlKey = init.euvm();
        ShiftKey = init.euvo();
        AltKey = init.euvq();
        MetaKey = init.euvs();
        Repeat = init.harl();
        IsComposing = init.harn();
    }
	
	internal static DomEvent CreateKeyDown(KeyboardEvent.KeyboardEventInit init)
	{
		// The three factories differ only in the event type string they pass to
		// CreateKeyboardEvent.
		return KeyboardEvent.CreateKeyboardEvent(StringDecoder2.GetString(1580435172), init);
	}
	
	internal static DomEvent CreateKeyUp(KeyboardEvent.KeyboardEventInit init)
	{
		return KeyboardEvent.CreateKeyboardEvent(StringDecoder2.GetString(1580435194), init);
	}
	
	internal static DomEvent CreateKeyPress(KeyboardEvent.KeyboardEventInit init)
	{
		return KeyboardEvent.CreateKeyboardEvent(StringDecoder2.GetString(1580435083), init);
	}
	
	internal static DomEvent CreateKeyboardEvent(string type, KeyboardEvent.KeyboardEventInit init)
	{
		// The bag is flagged before the constructor runs, so the base constructor already receives
		// it marked trusted. As a result, every event made through these factories is trusted.
		init.SetIsTrusted(true);
		return new KeyboardEvent(type, init);
	}

    [Tag("key")]
    public string Key
    {
        get
        {
            return this.key;
        }
        
        private set
        {
            this.key = value;
        }
    }

    [Tag("code")]
    public string Code
    {
        get
        {
            return this.code;
        }
        
        private set
        {
            this.code = value;
        }
    }

    /// <summary>
    /// The location is stored as an unsigned 64-bit value, so a negative location cannot be
    /// represented.
    /// </summary>
    [Tag("location")]
    public ulong Location
    {
        get
        {
            return this.location;
        }
        
        private set
        {
            this.location = value;
        }
    }

    [Tag("CtrlKey")]
    public bool CtrlKey
    {
        get
        {
            return this.ctrlKey;
        }
        
        private set
        {
            this.ctrlKey = value;
        }
    }

    [Tag("shiftKey")]
    public bool ShiftKey
    {
        get
        {
            return this.shiftKey;
        }
        
        private set
        {
            this.shiftKey = value;
        }
    }

    [Tag("altKey")]
    public bool AltKey
    {
        get
        {
            return this.altKey;
        }
        
        private set
        {
            this.altKey = value;
        }
    }

    [Tag("metaKey")]
    public bool MetaKey
    {
        get
        {
            return this.metaKey;
        }
        
        private set
        {
            this.metaKey = value;
        }
    }

    [Tag("repeat")]
    public bool Repeat
    {
        get
        {
            return this.repeat;
        }
        
        private set
        {
            this.repeat = value;
        }
    }

    [Tag("isComposing")]
    public bool IsComposing
    {
        get
        {
            return this.isComposing;
        }
        
        private set
        {
            this.isComposing = value;
        }
    }
	
	internal sealed partial class KeyboardEventInit : UiEvent.EventFlags
	{

		/// <summary>
		/// Each setter writes one value into the base indexer under a fixed key string.
		/// </summary>
		public void SetKeyName(string value)
		{
			base[StringDecoder2.GetString(1580437557)] = value;
		}
	
		public void SetCodeName(string value)
		{
			base[StringDecoder2.GetString(1580671431)] = value;
		}
		
		public void SetLocationValue(ulong value)
		{
			base[StringDecoder2.GetString(1580671431)] = value;
		}

        /// <summary>
        /// This writes a single flag under a single key; it does not set the four modifier
        /// properties separately.
        /// </summary>
        public void SetModifierState(bool value)
        {
            base[StringDecoder2.GetString(1580681131)] = value;
        }

        public void SetComposingState(bool value)
        {
            base[StringDecoder2.GetString(1580437547)] = value;
        }
	}
}
