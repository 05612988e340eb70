/*
 * Wraps a string-to-string dictionary so each operation runs under one private lock; missing keys
 * and out-of-range indexes return null instead of throwing, and SetValue adds or overwrites.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class SynchronizedStringMap : IKeyValueStore
{
    private Dictionary<string, string> items = new Dictionary<string, string>();
    private readonly object syncRoot = new object();

    public SynchronizedStringMap()
    {
    }

    public long GetCount()
    {
        lock (this.syncRoot)
            return (long)this.items.Count;
    }

    public string GetKeyAt(long a)
    {
        lock (this.syncRoot)
        {
            // The keys are copied on every call, so an index lookup costs time linear in the
            // count, and the order follows the dictionary's enumeration, which can change after
            // removals.
            string[] array = this.items.Keys.ToArray<string>();
            if (a < 0L || array.Length == 0 || (a >= (long)array.Length))
                return (string)null;
            return array[a];
        }
    }

    public string GetValue(string a)
    {
        lock (this.syncRoot)
            return this.items.ContainsKey(a) ? this.items[a] : (string)null;
    }

    public void SetValue(string a, string b)
    {
        lock (this.syncRoot)
        {
            if (this.items.ContainsKey(a))
                this.items[a] = b;
            else
                this.items.Add(a, b);
        }
    }

    public void RemoveKey(string a)
    {
        lock (this.syncRoot)
        {
            if (!this.items.ContainsKey(a))
                return;
            this.items.Remove(a);
        }
    }

    public void Clear()
    {
        lock (this.syncRoot)
            this.items.Clear();
    }
}
