/*
 * DOM MouseEvent object exposed to COM. Its nested init object stores values under string keys,
 * and the constructor copies the init's values into read-only fields. The nine CreateEventKind
 * helpers differ only in the event type string passed to fhxh. CreateMouseEvent prepares the init,
 * then builds the event.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[ElementMarker]
[DomName("MouseEvent")]
[Config((ElementFlags)3)]
internal partial class MouseEventArgs : uaw
{
	internal partial class MouseEventInit : uaw.uay
	{
		/// <summary>
		/// Each setter stores its value in the init's string-keyed indexer, under a key taken from
		/// StringTable2.
		/// </summary>
		public void SetScreenX(long value)
		{
			this[StringTable2.GetString2(2122052165)] = value;
		}
		public void SetScreenY(long value)
		{
			this[StringTable2.GetString2(2122052275)] = value;
		}
		public void SetClientX(long value)
		{
			this[StringTable2.GetString2(2122052257)] = value;
		}
		public void SetClientY(long value)
		{
			this[StringTable2.GetString2(2122052271)] = value;
		}
		public void SetButton(short value)
		{
			this[StringTable2.GetString2(2122068454)] = value;
		}
		public void SetButtons(ushort value)
		{
			this[StringTable2.GetString2(2122052253)] = value;
		}
		public void SetRelatedTarget(nst value)
		{
			this[StringTable2.GetString2(2122053678)] = value;
		}
	}
	/// <summary>
	/// These fields are written only in the constructor through private setters, so an event's data
	/// is fixed once it is built.
	/// </summary>
	private long screenX;
	private long screenY;
	private long clientX;
	private long clientY;
	private bool ctrlKey;
	private bool shiftKey;
	private bool altKey;
	private bool metaKey;
	private short button;
	private ushort buttons;
	private nst relatedTarget;
	/// <summary>
	/// The constructor is private, so instances come from CreateMouseEvent. The base receives the
	/// type and init first, then each field is copied from the init's accessors.
	/// </summary>
	private MouseEventArgs(string type, MouseEventInit init)
		: base(type, init)
	{
		ScreenX = init.gexc();
		ScreenY = init.gexe();
		ClientX = init.gexg();
		ClientY = init.gexi();
		CtrlKey = init.fhxm();
		ShiftKey = init.fhxo();
		AltKey = init.fhxq();
		MetaKey = init.fhxs();
		Button = init.gexk();
		Buttons = init.gexm();
		RelatedTarget = init.gexo();
	}
	/// <summary>
	/// CreateEventKind1 through CreateEventKind9 each pass a different table string as the event
	/// type to the inherited fhxh, together with the init.
	/// </summary>
	internal static ceh CreateEventKind1(uax init)
	{
		return fhxh(StringTable2.GetString2(2122043047), init);
	}
	internal static ceh CreateEventKind2(uax init)
	{
		return fhxh(StringTable2.GetString2(2122043011), init);
	}
	internal static ceh CreateEventKind3(uax init)
	{
		return fhxh(StringTable2.GetString2(2122039621), init);
	}
	internal static ceh CreateEventKind4(uax init)
	{
		return fhxh(StringTable2.GetString2(2122039733), init);
	}
	internal static ceh CreateEventKind5(uax init)
	{
		return fhxh(StringTable2.GetString2(2122039718), init);
	}
	internal static ceh CreateEventKind6(uax init)
	{
		return fhxh(StringTable2.GetString2(2122039703), init);
	}
	internal static ceh CreateEventKind7(uax init)
	{
		return fhxh(StringTable2.GetString2(2122039687), init);
	}
	internal static ceh CreateEventKind8(uax init)
	{
		return fhxh(StringTable2.GetString2(2122039798), init);
	}
	internal static ceh CreateEventKind9(uax init)
	{
		return fhxh(StringTable2.GetString2(2122039782), init);
	}
	internal static ceh CreateMouseEvent(string type, MouseEventInit init)
	{
		// Calls atal(true) on the init before construction, so the base constructor sees the init
		// already in that state.
		init.atal(true);
		return new MouseEventArgs(type, init);
	}
		/// <summary>
		/// DomName sets the name scripts see. The setter is private, so scripts and other classes
		/// can only read this value.
		/// </summary>
		[DomName("screenX")]
	public long ScreenX
	{
		get
		{
			return screenX;
		}
		private set
		{
			screenX = value;
		}
	}
		[DomName("screenY")]
	public long ScreenY
	{
		get
		{
			return screenY;
		}
		private set
		{
			screenY = value;
		}
	}
		[DomName("clientX")]
	public long ClientX
	{
		get
		{
			return clientX;
		}
		private set
		{
			clientX = value;
		}
	}
		[DomName("clientY")]
	public long ClientY
	{
		get
		{
			return clientY;
		}
		private set
		{
			clientY = value;
		}
	}
		[DomName("ctrlKey")]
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
		[DomName("button")]
	public short Button
	{
		get
		{
			return button;
		}
		private set
		{
			button = value;
		}
	}
		[DomName("buttons")]
	public ushort Buttons
	{
		get
		{
			return buttons;
		}
		private set
		{
			buttons = value;
		}
	}
		[DomName("relatedTarget")]
	public nst RelatedTarget
	{
		get
		{
			return relatedTarget;
		}
		private set
		{
			relatedTarget = value;
		}
	}
		[DomName("getModifierState")]
	private bool GetModifierState(string key)
	{
		return false;
	}
}
