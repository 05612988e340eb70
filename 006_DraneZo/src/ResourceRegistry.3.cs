using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Resolves named entries in stages. Entries are registered by name, names can be marked
/// as pending, and tasks waiting for a name are run once the name is resolved.
/// </summary>
internal sealed class ResourceRegistry
{
    /// <summary>
    /// Registered entries by name.
    /// </summary>
    private Dictionary<string, List<ITheme>> entries = new();

    /// <summary>
    /// Tasks waiting for a name to be resolved.
    /// </summary>
    private Dictionary<string, List<apm>> waiters = new();

    /// <summary>
    /// Names whose resolution is postponed.
    /// </summary>
    private List<string> pending = new();

    /// <summary>
    /// Names that are already resolved.
    /// </summary>
    private List<string> resolved = new();

    public ResourceRegistry()
    {
    }

    /// <summary>
    /// Adds an entry to the list of entries registered under the name.
    /// </summary>
    /// <param name="key">Name of the entry.</param>
    /// <param name="value">The entry to register.</param>
    public void Register(string key, ITheme value)
    {
        // Trying to get the list of entries already registered under the name.
        if (!this.entries.TryGetValue(key, out System.Collections.Generic.List<ITheme> list))
        {
            // Otherwise adding the name with a new list.
            list = new System.Collections.Generic.List<ITheme>();
            // Only the first registration of a name passes the key to the entry through esou and
            // may run the waiters, unless the name is pending.
            this.entries.Add(key, list);
            list.Add(value);
            value.esou(key);

            if (!this.pending.Contains(key))
            {
                // If the name is not pending, run the tasks waiting for it.
                this.ResolveWaiters(key, list);
            }
        }
        else if (!list.Contains(value))
        {
            // Otherwise add new item to the list.
            list.Add(value);
        }
    }

    /// <summary>
    /// Marks the name as pending, so that waiting tasks are run only when it is resolved.
    /// </summary>
    /// <param name="key">Name of the entry.</param>
    public void MarkPending(string key)
    {
        // A name may be added more than once. List.Remove drops one occurrence per Resolve, so a
        // name marked twice stays pending after one Resolve.
        this.pending.Add(key);
    }

    /// <summary>
    /// Marks the name as resolved and runs the tasks waiting for it if it was pending.
    /// </summary>
    /// <param name="key">Name of the entry.</param>
    public void Resolve(string key)
    {
        // The name counts as resolved even when it was never pending. A pending name must be
        // registered before Resolve, or the entries indexer throws KeyNotFoundException.
        this.resolved.Add(key);
        if (!this.pending.Contains(key))
        {
            return;
        }

        this.pending.Remove(key);
        var entryList = this.entries[key];
        if (this.waiters.TryGetValue(key, out System.Collections.Generic.List<apm> waiterList))
        {
            // Every waiter receives the full entry list, and the queue is then dropped, so each
            // waiter runs once.
            foreach (var waiter in waiterList)
            {
                waiter.Load(key, entryList);
            }

            this.waiters.Remove(key);
        }
    }

    /// <summary>
    /// True only after Resolve, or after a waiter loaded through ResolveWaiters. A plain Register
    /// with no waiters does not set it.
    /// </summary>
    public bool IsLoaded(string key)
    {
        // Return the resolved flag for the name;
        return this.resolved.Contains(key);
    }

    /// <summary>
    /// Runs the tasks waiting for the name.
    /// </summary>
    /// <param name="name">Name which should be resolved.</param>
    /// <param name="list">Entries registered under the name.</param>
    private void ResolveWaiters(string name, List<ITheme> list)
    {
        // Trying to get the list of tasks waiting for this name.
        if (this.waiters.TryGetValue(name, out List<apm> waiterList))
        {
            apm item;

            // Removing the name from waiters does not alter waiterList, so the loop carries on.
            // The name is added to resolved once per waiter that loads.
            foreach (var i in waiterList)
            {
                item = i;

                // Pending is checked before every waiter, so a name marked pending is left for
                // Resolve.
                if (!this.pending.Contains(name))
                {
                    item.Load(name, list);
                    this.resolved.Add(name);
                    this.waiters.Remove(name);
                }
                else
                {
                    // If the name is pending, stop here.
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Reruns waiters for every key the entry reports. Null keys, unregistered names and empty
    /// lists are skipped.
    /// </summary>
    public void NotifyDependents(ITheme entry)
    {
        var keys = entry.GetKeys();
        if (keys == null)
        {
            return;
        }

        foreach (var key in keys)
        {
            if (!this.entries.TryGetValue(key, out List<ITheme> list))
            {
                continue;
            }

            if (list.Count == 0)
            {
                continue;
            }

            this.ResolveWaiters(key, list);
        }
    }

    /// <summary>
    /// Gets the entries registered under the name.
    /// </summary>
    /// <param name="key">Name of the entry.</param>
    /// <returns>The registered entries, or an empty list.</returns>
    public List<ITheme> GetEntries(string key)
    {
        // Returns the stored list itself, so callers that change it change the registry. An
        // unknown name gets a new empty list that is not stored.
        return this.entries != null && this.entries.Count != 0 && this.entries.TryGetValue(key, out List<ITheme> list)
            ? list
            : new();
    }

    /// <summary>
    /// Gets the entries registered under the name and returns the first of them.
    /// </summary>
    /// <param name="name">Name of the entry.</param>
    /// <returns>The first entry, or null.</returns>
    public ITheme GetFirstEntry(string name)
    {
        List<ITheme> nameList = this.GetEntries(name);
        return nameList != null && nameList.Count != 0
            ? nameList[0]
            : default;
    }

    /// <summary>
    /// Gets the entries registered under the name and returns the last of them.
    /// </summary>
    /// <param name="name">Name of the entry.</param>
    /// <returns>The last entry, or null.</returns>
    public ITheme GetLastEntry(string name)
    {
        List<ITheme> nameList = this.GetEntries(name);
        return nameList != null && nameList.Count != 0
            ? nameList[nameList.Count - 1]
            : default;
    }

    /// <summary>
    /// Adds a task that waits for the name to be resolved.
    /// </summary>
    /// <param name="key">Name the task waits for.</param>
    /// <param name="value">The waiting task.</param>
    public void AddWaiter(string key, apm value)
    {
        // Adding a waiter never runs it, even for a resolved name. It runs on a later first
        // Register, a Resolve of a pending name, or NotifyDependents.
        if (!this.waiters.TryGetValue(key, out List<apm> list))
        {
            list = new List<apm>();
            this.waiters.Add(key, list);
        }

        list.Add(value);
    }
}
