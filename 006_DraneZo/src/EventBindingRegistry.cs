internal sealed partial class EventBindingRegistry : RefCountedBase
{
    /// <summary>
    /// Binds one named event on its owner target to a listener, with at most one HandlerEntry
    /// registered on the owner at a time.
    /// </summary>
    private sealed class EventBinding : LabeledItem2
    {
        private readonly EventTarget owner;

        private HandlerEntry entry;

        public EventBinding(EventTarget owner, string name)
            : base(name)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Returns null when no entry is registered, which is the case before the first label and
        /// after a null label.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override IEventListener GetValue()
        {
            if (entry == null)
            {
                return null;
            }
            return entry.GetHandler();
        }

        /// <summary>
        /// A null label removes the entry. Any other text is wrapped in a LabelledElement built
        /// from the owner's context, so owner must be a Node4 whose context is a DocumentSession2,
        /// or the casts throw InvalidCastException.
        /// </summary>
        public override void SetLabel(string value)
        {
            if (value == null)
            {
                DetachHandler();
            }
            else
            {
                SetListener(new LabelledElement((DocumentSession2)((Node4)owner).cthe.Context, owner, value));
            }
        }

        /// <summary>
        /// Removes the entry through owner.entm() and always clears the reference, so a second call
        /// does nothing.
        /// </summary>
        private void DetachHandler()
        {
            if (entry != null)
            {
                owner.entm().RemoveHandler(entry);
            }
            entry = null;
        }

        /// <summary>
        /// The first listener creates an entry and registers it with owner.entn(). Later listeners
        /// only swap the handler inside that entry, so the entry keeps its place in the owner's
        /// handler list.
        /// </summary>
        private void SetListener(IEventListener listener)
        {
            if (entry == null)
            {
                entry = new HandlerEntry(GetLabel(), listener);
                owner.entn().AddHandler(entry);
            }
            else
            {
                entry.SetHandler(listener);
            }
        }
    }

    internal sealed partial class HandlerEntry
    {
        private string eventName;

        private IEventListener handler;

        private bool isActive;

        private bool isAppendOnly;

        private bool isWeak;

        private bool isOneShot;

        private bool isSuspended;

        /// <summary>
        /// Only the handler and the suspended flag can change after construction, because the other
        /// setters are private.
        /// </summary>
        public HandlerEntry(string eventName, IEventListener handler, bool isActive, bool isAppendOnly, bool isWeak, bool isOneShot, bool isSuspended)
        {
            SetEventName(eventName);
            SetHandler(handler);
            SetIsActive(isActive);
            SetIsAppendOnly(isAppendOnly);
            SetIsWeak(isWeak);
            SetIsOneShot(isOneShot);
            SetIsSuspended(isSuspended);
        }

        public string GetEventName()
        {
            return eventName;
        }

        private void SetEventName(string value)
        {
            eventName = value;
        }

        public IEventListener GetHandler()
        {
            return handler;
        }

        public void SetHandler(IEventListener value)
        {
            handler = value;
        }

        public bool GetIsActive()
        {
            return isActive;
        }

        private void SetIsActive(bool value)
        {
            isActive = value;
        }

        public bool GetIsAppendOnly()
        {
            return isAppendOnly;
        }

        private void SetIsAppendOnly(bool value)
        {
            isAppendOnly = value;
        }

        public bool GetIsWeak()
        {
            return isWeak;
        }

        private void SetIsWeak(bool value)
        {
            isWeak = value;
        }

        public bool GetIsOneShot()
        {
            return isOneShot;
        }

        private void SetIsOneShot(bool value)
        {
            isOneShot = value;
        }

        public bool GetIsSuspended()
        {
            return isSuspended;
        }

        public void SetIsSuspended(bool value)
        {
            isSuspended = value;
        }

        /// <summary>
        /// Two entries are equal when they are the same object, or when they share event name,
        /// handler and active flag. The append-only, weak, one-shot and suspended flags are
        /// ignored, so AddHandler treats entries that differ only in those flags as duplicates.
        /// </summary>
        public override bool Equals(object obj)
        {
            return IsSameEntry(obj as HandlerEntry);
        }

        private bool IsSameEntry(HandlerEntry other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            // This calls Equals on this side's name and handler, so both must be non-null on this
            // entry.
            if (GetEventName().Equals(other.GetEventName()) && GetHandler().Equals(other.GetHandler()))
            {
                return GetIsActive().Equals(other.GetIsActive());
            }
            return false;
        }
    }

    /// <summary>
    /// Decides which names count as event names for this registry.
    /// </summary>
    private readonly NameList names;

    /// <summary>
    /// Created on first use; maps each stripped event name to its single cached binding.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, LabeledItem2> bindings;

    /// <summary>
    /// Created on first use; maps each event name to its ordered entries, and goes back to null
    /// when the last entry is removed.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<HandlerEntry>> handlers;

    /// <summary>
    /// Shared empty result that GetHandlers returns when nothing is registered.
    /// </summary>
    private static readonly HandlerEntry[] EmptyHandlers = new HandlerEntry[0];

    /// <summary>
    /// These four shared instances are the ones IsSharedRegistry compares against by reference.
    /// </summary>
    public static readonly EventBindingRegistry DefaultRegistry = new EventBindingRegistry();

    public static readonly EventBindingRegistry FirstScopeRegistry = new EventBindingRegistry(NameList.cutz);

    public static readonly EventBindingRegistry SecondScopeRegistry = new EventBindingRegistry(NameList.cutx);

    public static readonly EventBindingRegistry ThirdScopeRegistry = new EventBindingRegistry(NameList.cuty);

    public EventBindingRegistry(NameList names)
    {
        this.names = names;
    }

    /// <summary>
    /// Returns null for names the NameList rejects. Otherwise it drops the first two characters,
    /// interns the rest, and returns the one cached binding for that name, creating it on the first
    /// call. The target is used only when the binding is created, so a later call with a different
    /// target gets the binding made for the first one.
    /// </summary>
    public LabeledItem2 GetOrCreateBinding(EventTarget target, string name)
    {
        LabeledItem2 result;
        if (names.IsEventName(name))
        {
            name = string.Intern(name.Substring(2));
            System.Collections.Generic.Dictionary<string, LabeledItem2> dictionary = GetBindings();
            if (dictionary.ContainsKey(name))
            {
                result = dictionary[name];
            }
            else
            {
                LabeledItem2 binding = new EventBinding(target, name);
                dictionary.Add(name, binding);
                result = binding;
            }
        }
        else
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Builds an entry from the name, the listener and two values read from flags, then passes it
    /// to the private AddHandler below.
    /// </summary>
    public void AddHandler(string eventName, IEventListener listener, FlagDictionary flags)
    {
        AddHandler(new HandlerEntry(eventName, listener, flags.fftw(), flags.ffty()));
    }

    /// <summary>
    /// Builds the entry the same way AddHandler does, so Equals can match the stored one.
    /// </summary>
    public void RemoveHandler(string eventName, IEventListener listener, FlagDictionary flags)
    {
        RemoveHandler(new HandlerEntry(eventName, listener, flags.fftw(), flags.ffty()));
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so changing handlers for the same event while
    /// enumerating it makes the List enumerator throw. Unknown names and an empty registry get the
    /// shared empty array.
    /// </summary>
    public System.Collections.Generic.IEnumerable<HandlerEntry> GetHandlers(string eventName)
    {
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<HandlerEntry>> dictionary = GetHandlerMap();
        System.Collections.Generic.IEnumerable<HandlerEntry> result;
        if (dictionary == null)
        {
            result = EmptyHandlers;
        }
        else if (dictionary.ContainsKey(eventName))
        {
            result = dictionary[eventName];
        }
        else
        {
            result = EmptyHandlers;
        }
        return result;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool IsSharedRegistry(EventBindingRegistry registry)
    {
        return DefaultRegistry == registry
            || FirstScopeRegistry == registry
            || SecondScopeRegistry == registry
            || ThirdScopeRegistry == registry;
    }

    /// <summary>
    /// Gives a registry with the same NameList but no bindings or handlers; nothing is copied.
    /// </summary>
    public EventBindingRegistry Clone()
    {
        return new EventBindingRegistry(names);
    }

    public bool IsValidName(string name)
    {
        return names.IsEventName(name);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private System.Collections.Generic.Dictionary<string, LabeledItem2> GetBindings()
    {
        if (bindings == null)
        {
            bindings = new System.Collections.Generic.Dictionary<string, LabeledItem2>();
        }
        return bindings;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<HandlerEntry>> GetHandlerMap()
    {
        return handlers;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<HandlerEntry>> GetOrCreateHandlerMap()
    {
        if (handlers == null)
        {
            handlers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<HandlerEntry>>();
        }
        return handlers;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void SetHandlerMap(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<HandlerEntry>> map)
    {
        handlers = map;
    }

    private void AddHandler(HandlerEntry entry)
    {
        // An entry without a handler is never stored.
        if (entry.GetHandler() == null)
        {
            return;
        }
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<HandlerEntry>> dictionary = GetOrCreateHandlerMap();
        if (!dictionary.ContainsKey(entry.GetEventName()))
        {
            dictionary.Add(entry.GetEventName(), new System.Collections.Generic.List<HandlerEntry>());
        }
        System.Collections.Generic.List<HandlerEntry> list = dictionary[entry.GetEventName()];
        bool flag = false;
        foreach (HandlerEntry item in list)
        {
            if (item.Equals(entry))
            {
                flag = true;
                break;
            }
        }
        // A duplicate, by the Equals rules above, is not added a second time.
        if (!flag)
        {
            // Append-only entries always go to the very end.
            if (entry.GetIsAppendOnly())
            {
                list.Add(entry);
                return;
            }
            // Other entries go just before the trailing run of append-only entries. With [A, B*,
            // C*], where * marks append-only, num walks from 2 down to 0, so D is inserted at 1,
            // giving [A, D, B*, C*].
            int num = list.Count - 1;
            while (num >= 0 && list[num].GetIsAppendOnly())
            {
                num--;
            }
            list.Insert(num + 1, entry);
        }
    }

    /// <summary>
    /// Removes every equal entry, deletes the event's list once it is empty, and drops the whole
    /// map when no events remain, so GetHandlers falls back to the empty array.
    /// </summary>
    private void RemoveHandler(HandlerEntry entry)
    {
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<HandlerEntry>> dictionary = GetHandlerMap();
        if (dictionary == null)
        {
            return;
        }
        if (!dictionary.ContainsKey(entry.GetEventName()))
        {
            return;
        }
        System.Collections.Generic.List<HandlerEntry> list = dictionary[entry.GetEventName()];
        // Remove returns false once no equal entry is left, which ends the loop.
        while (list.Remove(entry))
        {
        }
        if (list.Count == 0)
        {
            dictionary.Remove(entry.GetEventName());
        }
        if (dictionary.Count == 0)
        {
            SetHandlerMap(null);
        }
    }

    /// <summary>
    /// Drops both maps; each is created again on its next use.
    /// </summary>
    public void Clear()
    {
        if (bindings != null)
        {
            bindings.Clear();
            bindings = null;
        }
        if (handlers != null)
        {
            handlers.Clear();
            handlers = null;
        }
    }
}
