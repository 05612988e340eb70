/*
 * A scriptable wheel event that copies the delta and mode values from a WheelEventInit dictionary
 * into read-only properties when it is built.
 */
using System.Collections.Generic;
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("WheelEvent")]
[Scope(ElementKind.Window)]
internal sealed class WheelEvent : MouseEventData {
	private WheelEvent(string type, WheelEventInit dictionary)
		  : base(type, (IDictionary<string, object>)dictionary) {
		// Values are copied once, so later changes to the init dictionary do not reach the event.
		this.DeltaX = dictionary.DeltaX2;
		this.DeltaY = dictionary.DeltaY2;
		this.DeltaZ = dictionary.DeltaZ2;
		this.DeltaMode = dictionary.DeltaMode2;
	}
	internal static DomEvent Create(WheelEventInit dictionary) {
		return CreateFromInit(StringDecoder2.GetString(1580372642), dictionary);
	}
	internal static DomEvent CreateFromInit(string type, WheelEventInit dictionary) {
		// Every event built through these factories marks its init dictionary as trusted before
		// construction.
		dictionary.SetIsTrusted(true);
		return new WheelEvent(type, dictionary);
	}
	[Tag("deltaX")]
	public double DeltaX { get; private set; }
	[Tag("deltaY")]
	public double DeltaY { get; private set; }
	[Tag("deltaZ")]
	public double DeltaZ { get; private set; }
	[Tag("deltaMode")]
	public ulong DeltaMode { get; private set; }
	internal sealed class WheelEventInit : MouseEventData.MouseEventInit {
		[Tag("deltaX")]
		public double DeltaX2 {
			get {
				// The getter unboxes directly, so the stored value must be a boxed double; an int
				// stored under this key fails the cast.
				return (double)base[StringDecoder2.GetString(1580440395)];
			}
			set {
				base[StringDecoder2.GetString(1580440395)] = value;
			}
		}

		[Tag("deltaY")]
		public double DeltaY2 {
			get {
				return (double)base[StringDecoder2.GetString(1580440414)];
			}
			set {
				base[StringDecoder2.GetString(1580440414)] = value;
			}
		}

		[Tag("deltaZ")]
		public double DeltaZ2 {
			get {
				return (double)base[StringDecoder2.GetString(1580440429)];
			}
			set {
				base[StringDecoder2.GetString(1580440429)] = value;
			}
		}

		[Tag("deltaMode")]
		public ulong DeltaMode2 {
			get {
				// Likewise, this key must hold a boxed ulong.
				return (ulong)base[StringDecoder2.GetString(1580440416)];
			}
			set {
				base[StringDecoder2.GetString(1580440416)] = value;
			}
		}
	}
}
