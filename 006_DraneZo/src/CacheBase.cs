/*
 * Keeps a document handle, a suspended flag and a map from uint ids to int values for subclasses.
 * SetMapping fills the map, and Contains and GetRefCount read it. Trim rebuilds layout data from
 * the handle.
 */
using System;

internal abstract class CacheBase
{
    protected RuleSetBase documentHandle;

    protected bool isSuspended;

    protected System.Collections.Generic.Dictionary<uint, int> idIndexMap = new System.Collections.Generic.Dictionary<uint, int>();

    protected CacheBase(RuleSetBase handle)
    {
        this.documentHandle = handle;
    }

    public virtual void Trim()
    {
        // Trim does nothing when there is no layout. Otherwise it turns the handle into bytes
        // through the factories and hands them, wrapped in a MemoryStream, to the layout.
        if (this.documentHandle.GetLayout() == null)
        {
            return;
        }
        byte[] data = ObjectFactory8.Create(ObjectKind3.Default).__n05e90b80aeaa85553735c909(CMapFactory.Instance().__n8df476ae72ff21650d6d1013(this.documentHandle), Array.Empty<object>());
        this.documentHandle.GetLayout().__n4f75e3a1f49340b3f262d0dc().__nf3c2f16d2017e273fd2cbc9a(ResultFactory3.CreateByKind(ObjectKind3.Default), this.documentHandle.GetLayout(), new System.IO.MemoryStream(data));
    }

    protected T CastOrThrow<T>(object value) where T : class
    {
        // A null value fails the `is` test too, so null input also throws.
        if (!(value is T))
        {
            throw new DraneZo.IncorrectFontUsageException(StringDecoder2.GetString(1581184845));
        }
        return (T)value;
    }

    public void Reset()
    {
        this.isSuspended = true;
    }

    public void Compact()
    {
        this.isSuspended = false;
    }

    public void SetMapping(uint id, int index)
    {
        // The indexer overwrites an existing entry, so a repeated id keeps only the last index.
        this.idIndexMap[id] = index;
    }

    public int GetRefCount(uint id)
    {
        // An absent id gives 0, which looks the same as a stored 0. Use Contains to tell them
        // apart.
        if (!this.idIndexMap.TryGetValue(id, out var value))
        {
            return 0;
        }
        return value;
    }

    public bool Contains(uint id)
    {
        return this.idIndexMap.ContainsKey(id);
    }
}
