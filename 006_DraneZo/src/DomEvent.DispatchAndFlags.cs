/*
 * Implements a DOM-style event: properties expose type, bubbling, cancelability, phase, targets
 * and timestamp, while a private flag set tracks the initialized, dispatching, stop and
 * default-prevented states. Dispatch builds the target's ancestor path. It runs capture listeners
 * from root to parent, then all listeners on the target, then (for bubbling events) bubble
 * listeners from parent back to root, calling InvokeListeners for each host. StopPropagation and
 * StopImmediatePropagation end these loops through the shared flags. Dispatch returns whether the
 * default was left unprevented, and InitEvent can re-prime the event between dispatches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
[Scriptable]
[DomName("Event")]
[Priority(PriorityLevel.High)]
internal partial class DomEvent : BrushBase4
{
	/// <summary>
	/// Starts in phase 0 with the initialized flag already set, so Dispatch accepts it at once; the
	/// timestamp is DateTime.Now in 100-nanosecond ticks.
	/// </summary>
	internal DomEvent(string type, DomEvent.EventInit init)
	{
		this.EventPhase = 0;
		this.flags.SetFlag(DomEvent.EventFlags.InitializedFlag);
		this.Type = type;
		this.Bubbles = init.GetBubbles();
		this.Cancelable = init.GetCancelable();
		this.IsTrusted = init.GetIsTrusted();
		this.TimeStamp = Convert.ToUInt64(DateTime.Now.Ticks);
	}

	[DomName("bubbles")]
	public bool Bubbles
	{
		get
		{
			return this.bubbles;
		}
		private set
		{
			this.bubbles = value;
		}
	}

	[DomName("cancelable")]
	public bool Cancelable
	{
		get
		{
			return this.cancelable;
		}
		private set
		{
			this.cancelable = value;
		}
	}

	[DomName("currentTarget")]
	[NodeRef]
	public EventListenerHost CurrentTarget
	{
		get
		{
			return this.currentTarget;
		}
		internal set
		{
			this.currentTarget = value;
		}
	}

	[DomName("eventPhase")]
	public ushort EventPhase
	{
		get
		{
			return this.eventPhase;
		}
		internal set
		{
			this.eventPhase = value;
		}
	}

	[DomName("target")]
	[NodeRef]
	public EventListenerHost Target
	{
		get
		{
			return this.target;
		}
		internal set
		{
			this.target = value;
		}
	}

	[DomName("timeStamp")]
	public ulong TimeStamp
	{
		get
		{
			return this.timeStamp;
		}
		private set
		{
			this.timeStamp = value;
		}
	}

	[DomName("type")]
	public string Type
	{
		get
		{
			return this.type;
		}
		private set
		{
			this.type = value;
		}
	}

	[DomName("defaultPrevented")]
	public bool DefaultPrevented
	{
		get
		{
			return this.flags.HasFlag(DomEvent.EventFlags.DefaultPreventedFlag);
		}
	}

	[DomName("isTrusted")]
	public bool IsTrusted
	{
		get
		{
			return this.isTrusted;
		}
		private set
		{
			this.isTrusted = value;
		}
	}

	[DomName("initEvent")]
	public void InitEvent(string type, bool bubbles, bool cancelable)
	{
		// A call made while the event is being dispatched is ignored; otherwise the stop and
		// prevented flags are reset, the target cleared and the event marked untrusted.
		if (this.flags.HasFlag(DomEvent.EventFlags.DispatchingFlag))
		{
			return;
		}
		this.flags.SetFlag(DomEvent.EventFlags.InitializedFlag);
		this.flags.ClearFlag(DomEvent.EventFlags.StopPropagationFlag);
		this.flags.ClearFlag(DomEvent.EventFlags.StopImmediateFlag);
		this.flags.ClearFlag(DomEvent.EventFlags.DefaultPreventedFlag);
		this.IsTrusted = false;
		this.Target = null;
		this.Type = type;
		this.Bubbles = bubbles;
		this.Cancelable = cancelable;
		this.TimeStamp = Convert.ToUInt64(DateTime.Now.Ticks);
	}

	[DomName("preventDefault")]
	public void PreventDefault()
	{
		// Has no effect on a non-cancelable or passive event, so DefaultPrevented and the result
		// of Dispatch stay unchanged.
		if (this.Cancelable && !this.flags.HasFlag(DomEvent.EventFlags.PassiveFlag))
		{
			this.flags.SetFlag(DomEvent.EventFlags.DefaultPreventedFlag);
		}
	}

	[DomName("stopPropagation")]
	public void StopPropagation()
	{
		this.flags.SetFlag(DomEvent.EventFlags.StopPropagationFlag);
	}

	[DomName("stopImmediatePropagation")]
	public void StopImmediatePropagation()
	{
		// The phase loops check StopPropagationFlag and InvokeListeners checks StopImmediateFlag,
		// so setting both is what halts the remaining listeners.
		this.flags.SetFlag(DomEvent.EventFlags.StopPropagationFlag);
		this.flags.SetFlag(DomEvent.EventFlags.StopImmediateFlag);
	}

	internal bool Dispatch(EventListenerHost target)
	{
		// An event cannot be dispatched while already dispatching, nor before it is initialized;
		// both cases go to ErrorHelper.ThrowErrorCode11.
		if (this.flags.HasFlag(DomEvent.EventFlags.DispatchingFlag) || !this.flags.HasFlag(DomEvent.EventFlags.InitializedFlag))
		{
			ErrorHelper.ThrowErrorCode11();
		}
		this.flags.SetFlag(DomEvent.EventFlags.DispatchingFlag);
		this.Target = target;
		// The path holds only ancestors, root first; the target itself is served separately in
		// phase 2.
		LinkedList<EventListenerHost> linkedList = this.BuildPropagationPath(this.Target);
		this.EventPhase = 1;
		LinkedListNode<EventListenerHost> linkedListNode = linkedList.First;
		// Phase 1 walks from the root down to the parent and halts as soon as a listener sets the
		// stop flag.
		while (linkedListNode != null && !this.flags.HasFlag(DomEvent.EventFlags.StopPropagationFlag))
		{
			this.InvokeListeners(linkedListNode.Value);
			linkedListNode = linkedListNode.Next;
		}
		this.EventPhase = 2;
		if (!this.flags.HasFlag(DomEvent.EventFlags.StopPropagationFlag))
		{
			this.InvokeListeners(this.Target);
		}
		// Phase 3 walks the same path back up, parent first, and only for bubbling events.
		if (this.Bubbles)
		{
			linkedListNode = linkedList.Last;
			this.EventPhase = 3;
			while (linkedListNode != null && !this.flags.HasFlag(DomEvent.EventFlags.StopPropagationFlag))
			{
				this.InvokeListeners(linkedListNode.Value);
				linkedListNode = linkedListNode.Previous;
			}
		}
		// The stop flags are cleared after dispatch. The prevented flag stays set until InitEvent.
		this.flags.ClearFlag(DomEvent.EventFlags.DispatchingFlag);
		this.flags.ClearFlag(DomEvent.EventFlags.StopPropagationFlag);
		this.flags.ClearFlag(DomEvent.EventFlags.StopImmediateFlag);
		this.EventPhase = 0;
		this.CurrentTarget = null;
		// False when a listener called PreventDefault on a cancelable, non-passive event during
		// this or an earlier dispatch since InitEvent.
		return !this.flags.HasFlag(DomEvent.EventFlags.DefaultPreventedFlag);
	}

	private LinkedList<EventListenerHost> BuildPropagationPath(EventListenerHost target)
	{
		LinkedList<EventListenerHost> linkedList = new LinkedList<EventListenerHost>();
		// A document node (type 9) continues to its window, any other node to its parent, and a
		// host that is not a Node3 ends the walk. AddFirst keeps the root at the head. For a node
		// with parent P inside document D, the list is window, D, …, P.
		while (target != null)
		{
			Node3 node = target as Node3;
			if (node == null)
			{
				break;
			}
			if (node.NodeType == 9)
			{
				target = ((DocumentContext)node).Context.Window as EventListenerHost;
			}
			else
			{
				target = node.ParentNode;
			}
			if (target != null)
			{
				linkedList.AddFirst(target);
			}
		}
		return linkedList;
	}

	private void InvokeListeners(EventListenerHost target)
	{
		// The listener list is copied first, so callbacks that add or remove listeners do not
		// change this pass.
		List<EventListener> list = new List<EventListener>(target.GetCurrentState().GetListeners(this.Type));
		this.CurrentTarget = target;
		foreach (EventListener listener in list)
		{
			// Checked before each listener, so StopImmediatePropagation in one callback skips the
			// remaining listeners on this host.
			if (this.flags.HasFlag(DomEvent.EventFlags.StopImmediateFlag))
			{
				break;
			}
			// Phase 1 runs only capture listeners, phase 3 only non-capture ones, and phase 2 runs
			// every listener.
			if (this.EventPhase != 1 || listener.IsCapture())
			{
				if (this.EventPhase != 3 || !listener.IsCapture())
				{
					try
					{
						listener.GetCallback().HandleEvent(this);
					}
					catch (Exception exception)
					{
						// A throwing listener does not end dispatch: the exception is wrapped in
						// an ExceptionEvent and dispatched on the node's owner document, or for a
						// window on its current frame's active document.
						Node3 node = target as Node3;
						((node != null) ? node.OwnerDocument : ((WindowObject)target).GetCurrentFrame().ActiveDocument).DispatchEvent(new ExceptionEvent(exception));
					}
				}
			}
		}
	}

	internal static DomEvent CreateFromInit(DomEvent.EventInit init)
	{
		return DomEvent.Create(StringTable5.Lookup(-844941633), init);
	}

	internal static DomEvent Create(string type)
	{
		return DomEvent.Create(type, new DomEvent.EventInit());
	}

	internal static DomEvent Create(string type, DomEvent.EventInit init)
	{
		// Events built through these factories are marked trusted, while InitEvent sets IsTrusted
		// back to false.
		init.SetIsTrusted(true);
		return new DomEvent(type, init);
	}

	internal static DomEvent FromException(Exception exception)
	{
		return new ExceptionEvent(exception);
	}

	private bool bubbles;

	private bool cancelable;

	private EventListenerHost currentTarget;

	private ushort eventPhase;

	private EventListenerHost target;

	private ulong timeStamp;

	private string type;

	private bool isTrusted;

	private DomEvent.EventFlags flags = new DomEvent.EventFlags();

	private sealed class EventFlags : FlagSetBase
	{
		/// <summary>
		/// Registers seven flag names in one table and stores the table only after all are
		/// registered; GetFlagTable returns that same table for every instance.
		/// </summary>
		static EventFlags()
		{
			FlagSetBase.FlagNameTable table = new FlagSetBase.FlagNameTable();
			DomEvent.EventFlags.StopPropagationFlag = table.Register(StringTable5.Lookup(-844940697));
			DomEvent.EventFlags.StopImmediateFlag = table.Register(StringTable5.Lookup(-844940688));
			DomEvent.EventFlags.DefaultPreventedFlag = table.Register(StringTable5.Lookup(-844940769));
			DomEvent.EventFlags.PassiveFlag = table.Register(StringTable5.Lookup(-844940768));
			DomEvent.EventFlags.ReservedFlag = table.Register(StringTable5.Lookup(-844940602));
			DomEvent.EventFlags.InitializedFlag = table.Register(StringTable5.Lookup(-844940585));
			DomEvent.EventFlags.DispatchingFlag = table.Register(StringTable5.Lookup(-844940571));
			Interlocked.Exchange<FlagSetBase.FlagNameTable>(ref DomEvent.EventFlags.flagTable, table);
		}

		protected override FlagSetBase.FlagNameTable GetFlagTable()
		{
			return DomEvent.EventFlags.flagTable;
		}

		public static readonly int StopPropagationFlag;

		public static readonly int StopImmediateFlag;

		public static readonly int DefaultPreventedFlag;

		public static readonly int PassiveFlag;

		public static readonly int ReservedFlag;

		public static readonly int InitializedFlag;

		public static readonly int DispatchingFlag;

		private static readonly FlagSetBase.FlagNameTable flagTable;
	}

	internal partial class EventInit : Dictionary<string, object>
	{
		public void SetBubbles(bool value)
		{
			base[StringTable5.Lookup(-845013936)] = value;
		}

		public void SetCancelable(bool value)
		{
			base[StringTable5.Lookup(-845013918)] = value;
		}

		internal bool GetIsTrusted()
		{
			return this.isTrusted;
		}

		internal void SetIsTrusted(bool value)
		{
			this.isTrusted = value;
		}

		/// <summary>
		/// Held as a field, apart from the dictionary entries that SetBubbles and SetCancelable
		/// write.
		/// </summary>
		private bool isTrusted;
	}
}
