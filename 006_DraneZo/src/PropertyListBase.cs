/*
 * Abstract node descriptor over a struct kind, which adds a kind alone, with one property, or with
 * a property array.
 */
using System.Collections.Generic;


using DraneZo;

internal abstract class PropertyListBase<T> : NodeDescriptor where T : struct
{
    public abstract void Add(T kind);

    public abstract void Add(T kind, KeyValuePair<string, object> property);

    public abstract void Add(T kind, KeyValuePair<string, object>[] properties);
}
