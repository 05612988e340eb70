/*
 * Keeps lists of IBinaryData items grouped under integer ids, built one entry at a time for
 * whichever id is currently selected. A caller sets the selected id, calls BeginEntry, adds items
 * with AddItem and then calls CommitEntry, which files the entry under the id selected at commit
 * time. Committed entries can be read back with GetItems, enabled or disabled, pruned or removed.
 * Separately, an active key is held, with -1 meaning none.
 */
using System;
using System.Collections.Generic;

internal sealed class PageCache
{
    private IDictionary<int, Entry> entries;
    private Entry currentEntry;

    internal int GetSelectedId()
    {
        return selectedId;
    }

    internal void SetSelectedId(int id)
    {
        this.selectedId = id;
    }

    private int selectedId;

    internal int GetActiveKey()
    {
        return activeKey;
    }

    internal void SetActiveKey(int key)
    {
        this.activeKey = key;
    }

    private int activeKey = -1;

    internal void ClearActiveKey()
    {
        activeKey = -1;
    }

    internal void BeginEntry()
    {
        // The entry records the selected id now, but CommitEntry files it under whatever id is
        // selected at commit time.
        currentEntry = new Entry(GetSelectedId());
    }

    internal void CommitEntry()
    {
        // The dictionary is created lazily, so every reader checks it for null first.
        if (entries == null)
            entries = new Dictionary<int, Entry>();
        // A second commit for the same id replaces the earlier entry and its items rather than
        // merging them.
        if (entries.ContainsKey(GetSelectedId()))
            entries[GetSelectedId()] = currentEntry;
        else
            entries.Add(GetSelectedId(), currentEntry);
        currentEntry = null;
    }

    internal void AddItem(IBinaryData item)
    {
        // Requires BeginEntry first; after CommitEntry, Clear or a matching Remove, currentEntry
        // is null and this call throws.
        currentEntry.AddItem(item);
    }

    internal IList<IBinaryData> GetItems(int id)
    {
        if (entries != null && entries.ContainsKey(id))
            return entries[id].GetItemList();
        else
            return null;
    }

    internal void Clear()
    {
        if (entries != null)
            entries.Clear();
        currentEntry = null;
    }

    internal void PruneInactive()
    {
        if (entries == null)
            return;
        var keys = entries.Keys;
        // Keys are gathered first because removing from the dictionary while enumerating Keys
        // would invalidate the enumerator.
        var toRemove = new List<int>(entries.Count);
        foreach (int k in keys)
        {
            int key = k;
            // Entries whose flag is false are kept; only those reporting IsEnabled true are
            // collected.
            if (!entries[key].IsEnabled())
                continue;
            toRemove.Add(key);
        }
        foreach (int removedKey in toRemove)
        {
            entries.Remove(removedKey);
        }
        if (currentEntry != null && currentEntry.IsEnabled())
            currentEntry = null;
    }

    internal void Remove(int id)
    {
        if (entries != null && entries.ContainsKey(id))
            entries.Remove(id);
        // An in-progress entry for the removed id is dropped too, so a later CommitEntry cannot
        // bring it back.
        if (selectedId == id)
            currentEntry = null;
    }

    internal void SetEntryEnabled(int id, bool enabled)
    {
        // A committed entry takes precedence; the in-progress entry is changed only when no
        // committed one exists for that id.
        if (entries != null && entries.ContainsKey(id))
            entries[id].SetEnabled(enabled);
        else if (selectedId == id && currentEntry != null)
            currentEntry.SetEnabled(enabled);
    }

    private sealed class Entry
    {
        internal int GetKey()
        {
            return key;
        }

        internal void SetKey(int value)
        {
            this.key = value;
        }

        private int key;

        internal IList<IBinaryData> GetItemList()
        {
            return items;
        }

        internal void AddItem(IBinaryData item)
        {
            this.items.Add(item);
        }

        internal bool IsEnabled()
        {
            return enabled;
        }

        internal void SetEnabled(bool value)
        {
            this.enabled = value;
        }

        internal Entry(int key)
        {
            SetKey(key);
            items = new List<IBinaryData>();
        }

        private IList<IBinaryData> items;
        /// <summary>
        /// Entries start enabled, so a new entry counts as enabled unless SetEnabled(false) is
        /// called.
        /// </summary>
        private bool enabled = true;
    }
}
