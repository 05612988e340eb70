/*
 * Defines a mouse event object plus several small handlers and binary records. A mouse event is
 * built from a MouseEventInit dictionary: callers fill it through its setters, and Create marks it
 * trusted before the constructor copies each value into a read-only property. The handlers look at
 * the value on top of an ExecutionContext. They either append a result to it or send an error
 * through ProtocolMessage, and they return true in every case. LongListWrapper reads and writes a
 * flat list of 32-bit entries, and PackedFlagsRecord2 packs three fields into one byte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

[ComVisible(true)]
[Scriptable]
[Tag("MouseEvent")]
[Scope(ElementKind.Full)]
internal partial class MouseEventData : UiEvent
{
	[Tag("screenX")]
	public long ScreenX { get; private set; }

	[Tag("screenY")]
	public long ScreenY { get; private set; }

	[Tag("clientX")]
	public long ClientX { get; private set; }

	[Tag("clientY")]
	public long ClientY { get; private set; }

	[Tag("")]
	public bool CtrlKey { get; private set; }

	[Tag("shiftKey")]
	public bool ShiftKey { get; private set; }

	[Tag("altKey")]
	public bool AltKey { get; private set; }

	[Tag("metaKey")]
	public bool MetaKey { get; private set; }

	[Tag("button")]
	public short Button { get; private set; }

	[Tag("buttons")]
	public ushort Buttons { get; private set; }

	[Tag("relatedTarget")]
	public EventTarget RelatedTarget { get; private set; }

	[Tag("getModifierState")]
	private bool GetModifierState(string key)
	{
		return false;
	}

	/// <summary>
	/// Private, so instances come only through Create. The base constructor handles the shared
	/// event fields first, and each mouse-specific property is then read once from the same
	/// dictionary and never changed afterwards.
	/// </summary>
	private MouseEventData(string type, MouseEventInit dict) : base(type, dict)
	{
		ScreenX = dict.GetScreenX();
		ScreenY = dict.GetScreenY();
		ClientX = dict.GetClientX();
		ClientY = dict.GetClientY();
		CtrlKey = dict.GetCtrlKey();
		ShiftKey = dict.GetShiftKey();
		AltKey = dict.GetAltKey();
		MetaKey = dict.GetMetaKey();
		Button = dict.GetButton();
		Buttons = dict.GetButtons();
		RelatedTarget = dict.GetRelatedTarget();
	}

	/// <summary>
	/// CreateMouseEventA through CreateMouseEventI differ only in the string id they decode. Each
	/// passes its fixed event type and the caller's configure callback straight to
	/// UiEvent.BuildEvent.
	/// </summary>
	internal static DomEvent CreateMouseEventA(UiEvent.EventInit configure)
	{
		return UiEvent.BuildEvent(StringDecoder2.GetString(1580435064), configure);
	}

	internal static DomEvent CreateMouseEventB(UiEvent.EventInit configure)
	{
		return UiEvent.BuildEvent(StringDecoder2.GetString(1580434972), configure);
	}

	internal static DomEvent CreateMouseEventC(UiEvent.EventInit configure)
	{
		return UiEvent.BuildEvent(StringDecoder2.GetString(1580433758), configure);
	}

	internal static DomEvent CreateMouseEventD(UiEvent.EventInit configure)
	{
		return UiEvent.BuildEvent(StringDecoder2.GetString(1580433774), configure);
	}

	internal static DomEvent CreateMouseEventE(UiEvent.EventInit configure)
	{
		return UiEvent.BuildEvent(StringDecoder2.GetString(1580433785), configure);
	}

	internal static DomEvent CreateMouseEventF(UiEvent.EventInit configure)
	{
		return UiEvent.BuildEvent(StringDecoder2.GetString(1580433672), configure);
	}

	internal static DomEvent CreateMouseEventG(UiEvent.EventInit configure)
	{
		return UiEvent.BuildEvent(StringDecoder2.GetString(1580433688), configure);
	}

	internal static DomEvent CreateMouseEventH(UiEvent.EventInit configure)
	{
		return UiEvent.BuildEvent(StringDecoder2.GetString(1580433705), configure);
	}

	internal static DomEvent CreateMouseEventI(UiEvent.EventInit configure)
	{
		return UiEvent.BuildEvent(StringDecoder2.GetString(1580433721), configure);
	}

	/// <summary>
	/// The trusted flag is set on the dictionary before the event is constructed, so the event is
	/// always built from a dictionary that already carries it. The caller's dictionary object is
	/// changed as a side effect.
	/// </summary>
	internal static DomEvent Create(string type, MouseEventInit dict)
	{
		dict.SetIsTrusted(true);

		return new MouseEventData(type, dict);
	}

	internal partial class MouseEventInit : UiEvent.EventFlags
	{
		/// <summary>
		/// Each setter stores its value in the dictionary under a decoded key. The constructor
		/// reads these values back through the matching getters, so a field that is never set
		/// reaches the event as whatever the getter yields for a missing key.
		/// </summary>
		public void SetScreenX(long value)
		{
			this[StringDecoder2.GetString(1580438057)] = value;
		}

		public void SetScreenY(long value)
		{
			this[StringDecoder2.GetString(1580438079)] = value;
		}

		public void SetClientX(long value)
		{
			this[StringDecoder2.GetString(1580438221)] = value;
		}

		public void SetClientY(long value)
		{
			this[StringDecoder2.GetString(1580438211)] = value;
		}

		public void SetButton(short value)
		{
			this[StringDecoder2.GetString(1580487071)] = value;
		}

		public void SetButtons(ushort value)
		{
			this[StringDecoder2.GetString(1580438225)] = value;
		}

		public void SetRelatedTarget(EventTarget value)
		{
			this[StringDecoder2.GetString(1580435850)] = value;
		}

	}

}

[Serializable]
internal sealed class StringSerializer : DescriptorBase3
{
	public override string GetSerialName()
	{
		return StringDecoder2.GetString(1580360112);
	}

}

[Serializable]
internal sealed class NoWriteSerializer : ProcessorSet
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580717535);
	}

	/// <summary>
	/// Pushes false as the result and reports success without reading anything from the context.
	/// </summary>
	public override bool Process(ExecutionContext r)
	{
		r.Append(false);

		return true;
	}

}

internal sealed class LongListWrapper : DataBlock6
{
	/// <summary>
	/// Both constructors set the extra size to zero, whether or not an offset is supplied.
	/// </summary>
	public LongListWrapper(long offset) : base(offset)
	{
		this.SetExtraSize(0L);
	}

	public LongListWrapper()
	{
		this.SetExtraSize(0L);
	}

	/// <summary>
	/// Returns the base class's Entries list itself, so changes made by the caller show up in later
	/// writes.
	/// </summary>
	internal List<long> GetValues()
	{
		return this.Entries;
	}

	/// <summary>
	/// Each entry is read as an unsigned 32-bit value. WriteEntry casts the stored object to long
	/// before writing it as 32 bits.
	/// </summary>
	protected override object ReadEntry(BinaryReader reader)
	{
		return BinaryHelper.ReadUInt32(reader);
	}

	/// <summary>
	/// There is no child data: reading yields null, and WriteChild writes nothing.
	/// </summary>
	protected override object ReadChild(BinaryReader reader)
	{
		return null;
	}

	protected override void WriteEntry(BinaryWriter writer, object value)
	{
		BinaryHelper.WriteInt32(writer, (long)value);
	}

	protected override void WriteChild(BinaryWriter writer, object value)
	{
	}

}

internal sealed partial class PackedFlagsRecord2 : BinaryRecord10
{
	private ModeKind glyphReference;
	private bool embedded;
	private StateKind type;

	internal ModeKind GetKind()
	{
		return this.glyphReference;
	}

	internal void SetKind(ModeKind value)
	{
		this.glyphReference = value;
	}

	internal bool GetFlag()
	{
		return this.embedded;
	}

	internal void SetFlag(bool value)
	{
		this.embedded = value;
	}

	internal StateKind GetState()
	{
		return this.type;
	}

	internal void SetState(StateKind value)
	{
		this.type = value;
	}

	/// <summary>
	/// The byte layout is: bits 0–1 hold the kind, bit 2 holds the flag, and bits 4–6 hold the
	/// state. For example, 0x5D (0101 1101) gives kind 1, flag true and state 5. Bit 3 and bit 7
	/// are not read.
	/// </summary>
	protected override void ReadContent(BinaryReader reader)
	{
		short token = (short)BinaryHelper.ReadUInt8(reader);
		SetKind((ModeKind)(token & 0x3));
		SetFlag(((token>>2) & 1) == 1);
		SetState((StateKind)((token>>4) & 0x7));
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		// Writes the same layout and always sets bit 3. For kind 1, flag true and state 5, the
		// value is 1 | 0x4 | 0x50 | 0x8 = 0x5D. A state above 7 would spill into bits beyond 6.
		short token = (short)(((short)GetKind()) | (GetFlag() ? 0x4 : 0) | (((short)GetState())<<4) | (1<<3));
		BinaryHelper.WriteByte(writer, token);
	}

}

[Serializable]
internal sealed class IntegerWriteHandler : ProviderRegistry4
{
	private bool done = false;

	/// <summary>
	/// The guard runs SetAllowedTypes once per instance. The serialization constructor below does
	/// not call it, so allowedTypes is not assigned there.
	/// </summary>
	public IntegerWriteHandler()
	{
		if (!this.done)
		{
			this.SetAllowedTypes();
			this.done = true;
		}
	}

	public IntegerWriteHandler(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580235422);
	}


	private void SetAllowedTypes()
	{
		this.allowedTypes = new Type[]{typeof(IntegerValue6)};
	}

	/// <summary>
	/// Peeks at the top value without removing it. A negative value such as -1 sends a
	/// LabelProvider12 error. A value such as 3 appends a ConfigTable(3, current frame).
	/// </summary>
	public override bool Process(ExecutionContext r)
	{
		IntegerValue6 a = r.PeekSsp();

		if (a.GetIntValue() < 0) {
			ProtocolMessage.SendError(r, new LabelProvider12());
		} else {
			r.Append(new ConfigTable(a.GetIntValue(), r.GetCurrentFrame()));
		}

		return true;
	}
}

[Serializable]
internal sealed class FlushHandler : ComponentRegistry6
{
	private bool done = false;

	public FlushHandler()
	{
		if (!this.done)
		{
			this.SetAllowedTypes();
			this.done = true;
		}
	}

	public FlushHandler(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581228865);
	}


	private void SetAllowedTypes()
	{
		this.allowedTypes = new Type[]{typeof(RecordBase2)};
	}

	/// <summary>
	/// Only an IOException from Close2 becomes a DescribedItem3 error; any other exception
	/// propagates. Success is reported whether or not the close failed.
	/// </summary>
	public override bool Process(ExecutionContext r)
	{
		RecordBase2 a = r.PeekJgd();

		try {
			a.Close2();
		} catch (IOException) {
			ProtocolMessage.SendError(r, new DescribedItem3());
		}

		return true;
	}
}
