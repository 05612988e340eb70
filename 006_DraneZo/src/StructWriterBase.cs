/*
 * Abstract writer that adds value-type items alone, or with one or several string-keyed object
 * attributes.
 */
using System.Collections.Generic;

abstract class StructWriterBase<T> : ElementNameSource where T : struct
{
    public abstract void Add(T value);
    public abstract void Add(T value, KeyValuePair<string, object> attribute);
    public abstract void Add(T value, KeyValuePair<string, object>[] attributes);
}
