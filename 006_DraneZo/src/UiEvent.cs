/*
 * Script-visible UI event carrying a view and a numeric detail. EventInit stores both under
 * decoded string keys through the base indexer, and EventFlags adds fourteen boolean setters that
 * work the same way. Each factory passes its own decoded type name to BuildEvent, which marks the
 * init as trusted and runs the private constructor. The constructor reads view and detail from the
 * init once, and both properties have private setters.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("UIEvent")]
[Scope(ElementKind.All)]
internal partial class UiEvent : DomEvent {
	/// <summary>
	/// Inherits the view and detail setters and adds one setter per flag key; nothing shown here
	/// reads the flags back.
	/// </summary>
	internal class EventFlags : UiEvent.EventInit {
		public void SetFlag01(bool value) {
			base[StringDecoder2.GetString(1580438327)] = value;
		}

		public void SetFlag02(bool value) {
			base[StringDecoder2.GetString(1580438469)] = value;
		}

		public void SetFlag03(bool value) {
			base[StringDecoder2.GetString(1580438490)] = value;
		}

		public void SetFlag04(bool value) {
			base[StringDecoder2.GetString(1580438505)] = value;
		}

		public void SetFlag05(bool value) {
			base[StringDecoder2.GetString(1580392899)] = value;
		}

		public void SetFlag06(bool value) {
			base[StringDecoder2.GetString(1580392936)] = value;
		}

		public void SetFlag07(bool value) {
			base[StringDecoder2.GetString(1580392945)] = value;
		}

		public void SetFlag08(bool value) {
			base[StringDecoder2.GetString(1580392832)] = value;
		}

		public void SetFlag09(bool value) {
			base[StringDecoder2.GetString(1580392879)] = value;
		}

		public void SetFlag10(bool value) {
			base[StringDecoder2.GetString(1580392891)] = value;
		}

		public void SetFlag11(bool value) {
			base[StringDecoder2.GetString(1580392513)] = value;
		}

		public void SetFlag12(bool value) {
			base[StringDecoder2.GetString(1580392552)] = value;
		}

		public void SetFlag13(bool value) {
			base[StringDecoder2.GetString(1580392564)] = value;
		}

		public void SetFlag14(bool value) {
			base[StringDecoder2.GetString(1580392451)] = value;
		}
	}

	internal partial class EventInit : DomEvent.EventInit {
		public void SetView(IWindowHost2 value) {
			base[StringDecoder2.GetString(1580699598)] = value;
		}

		public void SetDetail(long value) {
			base[StringDecoder2.GetString(1580447778)] = value;
		}
	}

	private IWindowHost2 view;
	private long detail;

	/// <summary>
	/// The constructor is private, so instances come from BuildEvent; the base constructor receives
	/// type and init before View and Detail are copied.
	/// </summary>
	private UiEvent(string type, UiEvent.EventInit init) : base(type, init) {
		View = init.GetView();
		Detail = init.GetDetail();
	}

	internal static DomEvent CreateBasic(UiEvent.EventInit init) {
		return BuildEvent(StringDecoder2.GetString(1580435103), init);
	}

	internal static DomEvent CreateWithDetail(UiEvent.EventInit init) {
		return BuildEvent(StringDecoder2.GetString(1580459285), init);
	}

	internal static DomEvent CreateCustom(UiEvent.EventInit init) {
		return BuildEvent(StringDecoder2.GetString(1580435372), init);
	}

	internal static DomEvent CreateSimple(UiEvent.EventInit init) {
		return BuildEvent(StringDecoder2.GetString(1580487058), init);
	}

	internal static DomEvent BuildEvent(string type, UiEvent.EventInit init) {
		// The trusted flag is set on the caller's own init object, which the constructor then
		// receives.
		init.SetIsTrusted(true);
		UiEvent uiEvent = new UiEvent(type, init);
		return uiEvent;
	}

	[Tag("view")]
	public IWindowHost2 View {
		get {
			return view;
		}

		private set {
			view = value;
		}
	}

	[Tag("detail")]
	public long Detail {
		get {
			return detail;
		}

		private set {
			detail = value;
		}
	}
}
