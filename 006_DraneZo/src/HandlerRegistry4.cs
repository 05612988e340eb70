/*
 * Keeps lists of ItemSerializer handlers keyed by element name. Handlers that report no element
 * name go under a shared fallback key. Find returns the first handler in the requested key's list
 * whose CanWrite accepts the writer, then tries the fallback list if none does. The constructor
 * scans the executing assembly's types and registers a DefaultHandler2 for each type whose name
 * matches a looked-up string.
 */
using System;
using System.Collections.Generic;

internal sealed class HandlerRegistry4
{
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ItemSerializer>> handlers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ItemSerializer>>();

    public HandlerRegistry4() { RegisterBuiltIns(); }

    private void RegisterDefault(ItemSerializer handler) { Add(StringTable5.Lookup(-844755688), handler); }

    public void RegisterType(string typeName)
    {
        // Any failure, such as an unknown name (GetType yields null), no parameterless constructor
        // or a type that isn't an ItemSerializer, becomes an ArgumentException naming the type.
        try { System.Type type = System.Type.GetType(typeName); Register((ItemSerializer)type.GetConstructor(System.Type.EmptyTypes).Invoke((object[])null)); }
        catch (Exception) { throw new System.ArgumentException(typeName + StringTable5.Lookup(-843826554) + typeof(ItemSerializer).FullName); }
    }

    public void Register(ItemSerializer handler)
    {
        string elementName = handler.GetElementName();
        if (elementName == null) { RegisterDefault(handler); return; }
        Add(elementName, handler);
    }

    private void Add(string key, ItemSerializer handler)
    {
        System.Collections.Generic.List<ItemSerializer> list = null;
        if (handlers.ContainsKey(key)) { list = handlers[key]; }
        // Handlers under one key keep registration order, which is the order Find tries them in.
        if (list == null) { list = new System.Collections.Generic.List<ItemSerializer>(); handlers.Add(key, list); }
        list.Add(handler);
    }

    public ItemSerializer Find(IDocumentWriter writer, string key)
    {
        // The indexer throws KeyNotFoundException when nothing was registered under the key, and
        // the same holds for the fallback lookup.
        System.Collections.Generic.List<ItemSerializer> list = handlers[key];
        ItemSerializer found = FindIn(writer, list);
        if (found == null) { list = handlers[StringTable5.Lookup(-844755688)]; found = FindIn(writer, list); }
        return found;
    }

    private static ItemSerializer FindIn(IDocumentWriter writer, System.Collections.Generic.List<ItemSerializer> list)
    {
        if (list != null)
        {
            for (int index = 0, count = list.Count; index < count; index++)
            {
                ItemSerializer candidate = list[index];
                if (candidate.CanWrite(writer)) { return candidate; }
            }
        }

        return null;
    }

    private void RegisterBuiltIns()
    {
        System.Type[] types = System.Reflection.Assembly.GetExecutingAssembly().GetTypes();
        foreach (System.Type type in types) { if (type.Name == StringTable5.Lookup(-843826540)) { ItemSerializer handler = new DefaultHandler2(); Register(handler); } }
    }
}
