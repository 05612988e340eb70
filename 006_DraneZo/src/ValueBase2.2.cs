/*
 * Abstract ObjectDescriptor that records a struct-typed kind, either alone or with one or more
 * string-keyed properties.
 */
using System.Collections.Generic;

internal abstract class ValueBase2<T> : ObjectDescriptor where T : struct
{
    public abstract void Record(T kind);
    public abstract void Record(T kind, KeyValuePair<string, object> property);
    public abstract void Record(T kind, KeyValuePair<string, object>[] properties);
}
