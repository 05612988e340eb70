/*
 * Exposes a key-value store through IStorage. Reads go straight to the store. SetItem, RemoveItem
 * and Clear change the store and then dispatch a DomEvent, named by the same table string each
 * time, to the owner window when there is one.
 */
using System;
using System.Resources;
using System.Runtime.CompilerServices;

internal sealed class NotifyingStream : BrushBase4, IStorage
{
    private IKeyValueStore store;
    private IWindow owner;
    internal NotifyingStream(IWindow owner, IKeyValueStore store)
    {
        this.owner = owner;
        this.store = store;
    }

    public override Type GetInterfaceType()
    {
        return typeof(IStorage);
    }

    public long Length => store.GetCount();

    public string __n7051e7ceaee3926dc522e4f8(long pos)
    {
        return store.__n7051e7ceaee3926dc522e4f8(pos);
    }

    public string GetItem(string filter)
    {
        return store.GetValue(filter);
    }

    public void SetItem(string key, string value)
    {
        store.SetValue(key, value);
        // The event is raised after the store changes, so listeners see the new contents. With no
        // owner, the change raises nothing.
        if (owner != null) owner.DispatchEvent(new DomEvent(StringTable5.Lookup(-845005145)));
    }

    public void RemoveItem(string key)
    {
        store.RemoveKey(key);
        if (owner != null) owner.DispatchEvent(new DomEvent(StringTable5.Lookup(-845005145)));
    }

    public void Clear()
    {
        store.Clear();
        if (owner != null) owner.DispatchEvent(new DomEvent(StringTable5.Lookup(-845005145)));
    }
}
