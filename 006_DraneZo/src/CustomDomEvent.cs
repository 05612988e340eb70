/*
 * Exposes a script-visible CustomEvent that carries an arbitrary detail object alongside the base
 * DomEvent state.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("CustomEvent")]
[Priority(PriorityLevel.Normal)]
internal sealed partial class CustomDomEvent : DomEvent
{
	private object detail;

	private CustomDomEvent(string type, CustomDomEvent.CustomEventInit init) : base(type, init)
	{
		// The constructor takes the detail from the init dictionary through GetDetail.
		Detail = init.GetDetail();
	}

	[DomName("detail")]
	public object Detail
	{
		get
		{
			return this.detail;
		}
		private set
		{
			this.detail = value;
		}
	}

	[DomName("initCustomEvent")]
	public void InitCustomEvent(string type, bool bubbles, bool cancelable, object detail)
	{
		// Overwrites any detail given at construction before the base event is reinitialized.
		Detail = detail;
		InitEvent(type, bubbles, cancelable);
	}

	private sealed partial class CustomEventInit : DomEvent.EventInit
	{
		public void SetDetail(object detail)
		{
			// Stores the value through the base EventInit indexer under a looked-up key.
			base[StringTable5.Lookup(-845016141)] = detail;
		}
	}
}
