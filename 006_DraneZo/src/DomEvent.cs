[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[TagAttribute("Event")]
[ScopeAttribute(ElementKind.iqrh)]
internal partial class DomEvent : ObservableModel
{
    internal partial class EventInit : System.Collections.Generic.Dictionary<string, object>
    {
        /// <summary>
        /// This is kept as a plain field, not as a dictionary entry, so it is not among the
        /// key/value pairs; Create sets it to true.
        /// </summary>
        private bool isTrusted;

        public void SetBubbles(bool bubbles)
        {
            // The setting is stored as a dictionary entry under a decoded key, so it travels with
            // the init object.
            base[StringDecoder2.GetString(1580447967)] = bubbles;
        }

        public void SetCancelable(bool cancelable)
        {
            base[StringDecoder2.GetString(1580447981)] = cancelable;
        }

        internal bool GetIsTrusted()
        {
            return isTrusted;
        }

        internal void SetIsTrusted(bool value)
        {
            isTrusted = value;
        }
    }

    /// <summary>
    /// Each static field holds the value that AddName returned when its name was registered, and
    /// that value is what SetFlag, ClearFlag and HasFlag take. Each event owns its own instance
    /// holding its bits.
    /// </summary>
    private sealed class EventFlags : FlagSet5
    {
        public static readonly int PropagationStopped;

        public static readonly int ImmediateStopped;

        public static readonly int Canceled;

        public static readonly int Passive;

        public static readonly int ReservedFlag;

        public static readonly int Initialized;

        public static readonly int Dispatching;

        private static readonly FlagSet5.FlagNameList flagNames;

        static EventFlags()
        {
            FlagSet5.FlagNameList names = new FlagSet5.FlagNameList();
            PropagationStopped = names.AddName(StringDecoder2.GetString(1580394010));
            ImmediateStopped = names.AddName(StringDecoder2.GetString(1580394019));
            Canceled = names.AddName(StringDecoder2.GetString(1580394178));
            Passive = names.AddName(StringDecoder2.GetString(1580394195));
            ReservedFlag = names.AddName(StringDecoder2.GetString(1580394229));
            Initialized = names.AddName(StringDecoder2.GetString(1580394122));
            Dispatching = names.AddName(StringDecoder2.GetString(1580394132));
            // The name list is filled completely before it is published through
            // Interlocked.Exchange, so flagNames only ever points at a finished list.
            System.Threading.Interlocked.Exchange(ref flagNames, names);
        }

        protected override FlagSet5.FlagNameList __n4fedbbdbe1761bc633f825eb()
        {
            return flagNames;
        }
    }

    private bool bubbles;

    private bool cancelable;

    private EventTarget currentTarget;

    /// <summary>
    /// Dispatch sets this to 1 while walking ancestors outermost first, 2 at the target, 3 while
    /// walking back out, and 0 outside dispatch.
    /// </summary>
    private ushort eventPhase;

    private EventTarget target;

    /// <summary>
    /// This holds DateTime.Now.Ticks, which are local-time 100-nanosecond ticks; they are never
    /// negative, so ToUInt64 cannot fail.
    /// </summary>
    private ulong timeStamp;

    private string type;

    private bool isTrusted;

    private EventFlags flags = new EventFlags();

    [TagAttribute("bubbles")]
    public bool Bubbles
    {
        get
        {
            return bubbles;
        }
        private set
        {
            bubbles = value;
        }
    }

    [TagAttribute("cancelable")]
    public bool Cancelable
    {
        get
        {
            return cancelable;
        }
        private set
        {
            cancelable = value;
        }
    }

    [TagAttribute("currentTarget")]
    [ExposedAttribute]
    public EventTarget CurrentTarget
    {
        get
        {
            return currentTarget;
        }
        internal set
        {
            currentTarget = value;
        }
    }

    [TagAttribute("eventPhase")]
    public ushort EventPhase
    {
        get
        {
            return eventPhase;
        }
        internal set
        {
            eventPhase = value;
        }
    }

    [TagAttribute("target")]
    [ExposedAttribute]
    public EventTarget Target
    {
        get
        {
            return target;
        }
        internal set
        {
            target = value;
        }
    }

    [TagAttribute("timeStamp")]
    public ulong TimeStamp
    {
        get
        {
            return timeStamp;
        }
        private set
        {
            timeStamp = value;
        }
    }

    [TagAttribute("type")]
    public string Type
    {
        get
        {
            return type;
        }
        private set
        {
            type = value;
        }
    }

    [TagAttribute("defaultPrevented")]
    public bool DefaultPrevented
    {
        get
        {
            // This is derived from Canceled, which only PreventDefault sets and InitEvent clears.
            // Dispatch leaves the flag set afterwards.
            return flags.HasFlag(EventFlags.Canceled);
        }
    }

    [TagAttribute("isTrusted")]
    public bool IsTrusted
    {
        get
        {
            return isTrusted;
        }
        private set
        {
            isTrusted = value;
        }
    }

    /// <summary>
    /// Marks the event as initialized so that Dispatch accepts it, and starts it in phase 0.
    /// </summary>
    internal DomEvent(string typeArg, EventInit bindingObj)
    {
        EventPhase = 0;
        flags.SetFlag(EventFlags.Initialized);
        Type = typeArg;
        Bubbles = bindingObj.dqli();
        Cancelable = bindingObj.dqlk();
        IsTrusted = bindingObj.GetIsTrusted();
        TimeStamp = System.Convert.ToUInt64(System.DateTime.Now.Ticks);
    }

    [TagAttribute("initEvent")]
    public void InitEvent(string typeArg, bool bubblesArg, bool cancelableArg)
    {
        // A call made during dispatch is ignored. Otherwise the stop and cancel flags are reset,
        // Target is cleared and the event becomes untrusted.
        if (flags.HasFlag(EventFlags.Dispatching))
        {
            return;
        }
        flags.SetFlag(EventFlags.Initialized);
        flags.ClearFlag(EventFlags.PropagationStopped);
        flags.ClearFlag(EventFlags.ImmediateStopped);
        flags.ClearFlag(EventFlags.Canceled);
        IsTrusted = false;
        Target = null;
        Type = typeArg;
        Bubbles = bubblesArg;
        Cancelable = cancelableArg;
        TimeStamp = System.Convert.ToUInt64(System.DateTime.Now.Ticks);
    }

    [TagAttribute("preventDefault")]
    public void PreventDefault()
    {
        // Only a cancelable event that is not passive records the cancellation; in every other
        // case the call has no effect.
        if (Cancelable)
        {
            if (!flags.HasFlag(EventFlags.Passive))
            {
                flags.SetFlag(EventFlags.Canceled);
            }
        }
    }

    [TagAttribute("stopPropagation")]
    public void StopPropagation()
    {
        flags.SetFlag(EventFlags.PropagationStopped);
    }

    [TagAttribute("stopImmediatePropagation")]
    public void StopImmediatePropagation()
    {
        // Also sets PropagationStopped, so no further targets are visited; ImmediateStopped stops
        // the remaining handlers on the current target.
        flags.SetFlag(EventFlags.PropagationStopped);
        flags.SetFlag(EventFlags.ImmediateStopped);
    }

    /// <summary>
    /// Throws through ThrowHelper if the event is already dispatching or was never initialized. The
    /// ancestor path is walked forward in phase 1, then the target in phase 2, then the path
    /// backward in phase 3, and the third walk happens only when Bubbles is true.
    /// PropagationStopped is checked before each node. For a target whose parents are body, html
    /// and a document, the path is the window (if it is an EventTarget), document, html, body.
    /// Returns false if any listener canceled.
    /// </summary>
    internal bool Dispatch(EventTarget target)
    {
        if (flags.HasFlag(EventFlags.Dispatching) || !flags.HasFlag(EventFlags.Initialized))
        {
            ThrowHelper.ThrowError11Default();
        }
        flags.SetFlag(EventFlags.Dispatching);
        Target = target;
        System.Collections.Generic.LinkedList<EventTarget> path = BuildPropagationPath(Target);
        EventPhase = 1;
        System.Collections.Generic.LinkedListNode<EventTarget> node = path.First;
        while (node != null && !flags.HasFlag(EventFlags.PropagationStopped))
        {
            InvokeListeners(node.Value);
            node = node.Next;
        }
        EventPhase = 2;
        // The target phase is skipped if a listener in phase 1 stopped propagation.
        if (!flags.HasFlag(EventFlags.PropagationStopped))
        {
            InvokeListeners(Target);
        }
        if (Bubbles)
        {
            node = path.Last;
            EventPhase = 3;
            while (node != null && !flags.HasFlag(EventFlags.PropagationStopped))
            {
                InvokeListeners(node.Value);
                node = node.Previous;
            }
        }
        flags.ClearFlag(EventFlags.Dispatching);
        // The stop flags are reset so the same object can be dispatched again. Canceled and Target
        // are left as they are, so the return value reflects PreventDefault from any phase.
        flags.ClearFlag(EventFlags.PropagationStopped);
        flags.ClearFlag(EventFlags.ImmediateStopped);
        EventPhase = 0;
        CurrentTarget = null;
        return !flags.HasFlag(EventFlags.Canceled);
    }

    /// <summary>
    /// Collects ancestors outermost first by adding each parent at the front of the list; the
    /// target itself is not included. A document (NodeType 9) continues to its context's window.
    /// The walk ends at a null parent or at the first node that is not a Node4.
    /// </summary>
    private System.Collections.Generic.LinkedList<EventTarget> BuildPropagationPath(EventTarget node)
    {
        System.Collections.Generic.LinkedList<EventTarget> path = new System.Collections.Generic.LinkedList<EventTarget>();
        while (node != null)
        {
            Node4 current = node as Node4;
            if (current == null)
            {
                return path;
            }
            if (current.NodeType == 9)
            {
                // The as-cast gives null when the window is not an EventTarget, and that ends the
                // walk.
                node = ((DomDocument)current).Context.Window as EventTarget;
            }
            else
            {
                node = current.ParentNode;
            }
            if (node != null)
            {
                path.AddFirst(node);
            }
        }
        return path;
    }

    private void InvokeListeners(EventTarget currentNode)
    {
        // The handlers are copied into a new list first, so listeners added or removed during this
        // loop do not change which handlers run now.
        System.Collections.Generic.List<EventBindingRegistry.HandlerEntry> handlers = new System.Collections.Generic.List<EventBindingRegistry.HandlerEntry>(currentNode.entm().GetHandlers(Type));
        CurrentTarget = currentNode;
        foreach (EventBindingRegistry.HandlerEntry entry in handlers)
        {
            // This is checked before each handler, so handlers after one that calls
            // stopImmediatePropagation on this target are skipped.
            if (flags.HasFlag(EventFlags.ImmediateStopped))
            {
                return;
            }
            // In phase 1 only entries whose GetIsActive() is true run, in phase 3 only those where
            // it is false, and in phase 2 every entry runs.
            if (EventPhase != 1 || entry.GetIsActive())
            {
                if (EventPhase != 3 || !entry.GetIsActive())
                {
                    // A throwing handler does not stop the others. Its exception is wrapped in
                    // ParseError2 and dispatched to the node's cthe, or, for a target that is not
                    // a Node4, to the active document of the window's browser context.
                    try
                    {
                        entry.GetHandler().__n7b350714aa1451865a416b33(this);
                    }
                    catch (System.Exception ex)
                    {
                        Node4 node = currentNode as Node4;
                        (node != null ? node.cthe : ((WindowElement)(object)currentNode).GetBrowserContext().ActiveDocument).DispatchEvent(new ParseError2(ex));
                    }
                }
            }
        }
    }

    /// <summary>
    /// The event type is a fixed decoded name, and the init object passes through Create.
    /// </summary>
    internal static DomEvent CreateFromInit(EventInit bindingObj)
    {
        return Create(StringDecoder2.GetString(1580375394), bindingObj);
    }

    internal static DomEvent Create(string typeArg)
    {
        return Create(typeArg, new EventInit());
    }

    /// <summary>
    /// Events built here are marked trusted, and the caller's init object is changed in place to
    /// say so.
    /// </summary>
    internal static DomEvent Create(string typeArg, EventInit bindingObj)
    {
        bindingObj.SetIsTrusted(true);
        return new DomEvent(typeArg, bindingObj);
    }

    /// <summary>
    /// The result is the same ParseError2 type that InvokeListeners dispatches when a handler
    /// throws.
    /// </summary>
    internal static DomEvent FromException(System.Exception e)
    {
        return new ParseError2(e);
    }
}
