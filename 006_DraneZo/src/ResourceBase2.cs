/*
 * Provides the abstract base for resources whose NodeKind13 category is fixed at construction.
 * Subclasses supply Write and Clone, and the static helpers use Dispose and Clone to empty or
 * deep-copy whole lists.
 */
using System;
using System.Collections.Generic;

internal abstract class ResourceBase2 : IDisposable
{
    readonly NodeKind13 kind = NodeKind13.Unset;

    internal ResourceBase2(NodeKind13 mode)
    {
        this.kind = mode;
    }

    internal NodeKind13 GetCategory()
    {
        return kind;
    }

    /// <summary>
    /// Both checks return true only for kinds ordered before NodeKind13.Complex.
    /// </summary>
    internal virtual bool IsCompact()
    {
        return kind < NodeKind13.Complex;
    }

    internal virtual bool IsShortForm()
    {
        return kind < NodeKind13.Complex;
    }

    /// <summary>
    /// Frees up the memory.
    /// </summary>
    public virtual void Dispose()
    {
    }

    /// <summary>
    /// A null list is ignored; otherwise each item is disposed and the list is then emptied.
    /// </summary>
    internal static void DisposeAll(List<ResourceBase2> list)
    {
        if (list == null)
            return;

        foreach (var row in list)
            row.Dispose();

        list.Clear();
    }

    /// <summary>
    /// Returns null for a null list. Otherwise each item's Clone result is cast back to T, which
    /// throws if Clone returns an unrelated type.
    /// </summary>
    internal static List<T> CloneAll<T>(List<T> list) where T : ResourceBase2
    {
        if (list == null)
            return null;
        List<T> listcopy = new List<T>();
        foreach (T row in list)
            listcopy.Add((T)(row.Clone()));
        return listcopy;
    }

    internal abstract void Write(OutputWriter writer);
    internal abstract ResourceBase2 Clone();
}
