/*
 * Keeps handlers grouped by name, listeners waiting on names, and two lists that track pending and
 * resolved names. Listeners for a name are called in three cases: when the first handler for a
 * name that is not pending is registered, when a pending name is resolved, or when
 * NotifyDependents walks the names a handler reports. After the listeners are called, their list
 * is removed, so each AddListener call is answered once. A name made pending with AddPending holds
 * back notification until Resolve is called.
 */
using System.Collections.Generic;

/// <summary>
/// Keeps handlers by name and notifies listeners when names are resolved.
/// </summary>
internal sealed class DependencyRegistry
{
    private Dictionary<string, List<Handler>> handlers = new Dictionary<string, List<Handler>>();

    private Dictionary<string, List<IKeywordIndex>> listeners = new Dictionary<string, List<IKeywordIndex>>();

    private List<string> pending = new List<string>();

    private List<string> resolved = new List<string>();

    public DependencyRegistry()
    {
    }

    /// <summary>
    /// Only the first handler for a name is announced with crgl and may trigger notification. Later
    /// distinct handlers are appended silently, and a handler already in the list is ignored.
    /// </summary>
    public void Register(string name, Handler handler)
    {
        List<Handler> list;
        if (!handlers.TryGetValue(name, out list))
        {
            list = new List<Handler>();
            handlers.Add(name, list);
            list.Add(handler);
            handler.crgl(name);
            if (!pending.Contains(name))
            {
                // Notification happens here only if the name is not pending. A pending name waits
                // for Resolve.
                NotifyListeners(name, list);
                return;
            }
        }
        else if (!list.Contains(handler))
        {
            list.Add(handler);
        }
    }

    public void AddPending(string name)
    {
        pending.Add(name);
    }

    public void Resolve(string name)
    {
        // The name is marked resolved even when it was never pending. In that case no listener is
        // called.
        resolved.Add(name);
        if (!pending.Contains(name))
        {
            return;
        }
        pending.Remove(name);
        List<Handler> list;
        // If no handler was registered, list stays null and listeners receive null.
        handlers.TryGetValue(name, out list);
        List<IKeywordIndex> nameListeners;
        if (listeners.TryGetValue(name, out nameListeners) && nameListeners != null)
        {
            foreach (IKeywordIndex listener in nameListeners)
            {
                listener.__nbce8f2c0060fe39c435f6db4(name, list);
            }
            listeners.Remove(name);
        }
    }

    public bool IsResolved(string name)
    {
        return resolved.Contains(name);
    }

    private void NotifyListeners(string name, List<Handler> list)
    {
        List<IKeywordIndex> nameListeners;
        if (listeners.TryGetValue(name, out nameListeners))
        {
            foreach (IKeywordIndex listener in nameListeners)
            {
                // While the name is pending, the loop stops before calling anyone or removing the
                // listener list, leaving it for Resolve.
                if (pending.Contains(name))
                {
                    return;
                }
                listener.__nbce8f2c0060fe39c435f6db4(name, list);
                // The name is added to resolved once for each listener called, so the list can
                // hold duplicates.
                resolved.Add(name);
                listeners.Remove(name);
            }
        }
    }

    public void NotifyDependents(Handler handler)
    {
        string[] names = handler.__n746b758c6eaade64da6f9593();
        if (names != null)
        {
            foreach (string name in names)
            {
                List<Handler> list;
                // Names with no handlers, or with an empty handler list, are skipped.
                if (handlers.TryGetValue(name, out list) && list.Count != 0)
                {
                    NotifyListeners(name, list);
                }
            }
        }
    }

    public List<Handler> GetHandlers(string name)
    {
        List<Handler> list;
        // A missing name gives a fresh empty list, not null, so GetFirstHandler and GetLastHandler
        // return null only through the Count check.
        if (handlers == null || handlers.Count == 0 || !handlers.TryGetValue(name, out list))
        {
            return new List<Handler>();
        }
        return list;
    }

    public Handler GetFirstHandler(string name)
    {
        List<Handler> list = GetHandlers(name);
        if (list != null)
        {
            if (list.Count != 0)
            {
                return list[0];
            }
        }
        return null;
    }

    public Handler GetLastHandler(string name)
    {
        List<Handler> list = GetHandlers(name);
        if (list != null)
        {
            if (list.Count != 0)
            {
                return list[list.Count - 1];
            }
        }
        return null;
    }

    public void AddListener(string name, IKeywordIndex listener)
    {
        List<IKeywordIndex> list;
        if (!listeners.TryGetValue(name, out list))
        {
            list = new List<IKeywordIndex>();
            listeners.Add(name, list);
        }
        // No duplicate check, so a listener added twice is called twice.
        list.Add(listener);
    }
}
