/*
 * Keeps per-name lists of Handler3 objects and of IResourceTarget listeners waiting on those
 * names. A pending list holds names back from notification, and a resolved list records names
 * already announced. Registering the first handler for a name sets the handler's name and, unless
 * the name is pending, tells that name's listeners. Later handlers simply join the list.
 * ResolveName is the path that releases a pending name. Lookups return a new empty list or null
 * rather than throwing.
 */
using System.Collections.Generic;

internal sealed class ModuleRegistry
{
    private Dictionary<string, List<Handler3>> handlers = new Dictionary<string, List<Handler3>>();

    private Dictionary<string, List<IResourceTarget>> listeners = new Dictionary<string, List<IResourceTarget>>();

    private List<string> pending = new List<string>();

    private List<string> resolved = new List<string>();

    public ModuleRegistry()
    {
    }

    public void Register(string name, Handler3 handler)
    {
        List<Handler3> list;

        if (!handlers.TryGetValue(name, out list))
        {
            list = (new List<Handler3>());
            handlers.Add(name, list);
            list.Add(handler);
            handler.SetName(name);
            // For a pending name, notice waits for ResolveName, so listeners added earlier stay
            // queued.
            if (pending.Contains(name))
            {
                return;
            }

            NotifyListeners(name, list);
        }
        else if (!list.Contains(handler))
        {
            // Registering the same handler again is ignored, so a handler appears at most once per
            // name.
            list.Add(handler);
        }
    }

    public void MarkPending(string name)
    {
        pending.Add(name);
    }

    public void ResolveName(string name)
    {
        // The name is recorded as resolved even when it was never pending, and repeated calls add
        // duplicates.
        resolved.Add(name);
        if (!pending.Contains(name))
        {
            return;
        }

        pending.Remove(name);
        List<Handler3> list;
        // The list stays null when no handler was registered, and listeners then receive null.
        handlers.TryGetValue(name, out list);
        List<IResourceTarget> list2;
        listeners.TryGetValue(name, out list2);
        if (list2 != null)
        {
            foreach (IResourceTarget target in list2)
            {
                target.OnResolved(name, list);
            }

            listeners.Remove(name);
        }
    }

    public bool IsResolved(string name)
    {
        bool flag = resolved.Contains(name);
        return flag;
    }

    private void NotifyListeners(string name, List<Handler3> registered)
    {
        IResourceTarget target;
        if (listeners.TryGetValue(name, out List<IResourceTarget> list))
        {
            foreach (var item in list)
            {
                target = item;
                // Each non-pending call hands the handler list to the listener, adds the name to
                // resolved and drops the name's listener entry. A pending name stops the loop at
                // once.
                if (!pending.Contains(name))
                {
                    target.OnResolved(name, registered);
                    resolved.Add(name);
                    listeners.Remove(name);
                }
                else
                {
                    break;
                }
            }
        }
    }

    public void NotifyListeners(Handler3 handler)
    {
        // Only aliases that already have at least one handler trigger notification; a null alias
        // array does nothing.
        string[] aliases = handler.GetAliases();
        if (aliases == null)
        {
            return;
        }

        string[] array = aliases;
        foreach (string text in array)
        {
            if (handlers.TryGetValue(text, out List<Handler3> list))
            {
                if (list.Count != 0)
                {
                    NotifyListeners(text, list);
                }
            }
        }
    }

    public List<Handler3> GetHandlers(string name)
    {
        if (handlers != null && handlers.Count != 0 && handlers.TryGetValue(name, out List<Handler3> list))
        {
            return list;
        }

        // An unknown name yields a fresh empty list, so adding to the result registers nothing.
        return new List<Handler3>();
    }

    public Handler3 GetFirstHandler(string name)
    {
        List<Handler3> list = GetHandlers(name);
        if (list != null)
        {
            if (list.Count != 0)
            {
                return list[0];
            }
        }

        return null;
    }

    public Handler3 GetLastHandler(string name)
    {
        List<Handler3> list = GetHandlers(name);
        if (list != null)
        {
            if (list.Count != 0)
            {
                return list[(list.Count - 1)];
            }
        }

        return null;
    }

    public void AddListener(string name, IResourceTarget target)
    {
        if (!listeners.TryGetValue(name, out List<IResourceTarget> list))
        {
            list = (new List<IResourceTarget>());
            listeners.Add(name, list);
        }

        // A target added twice is kept twice and is notified once per entry.
        list.Add(target);
    }
}
