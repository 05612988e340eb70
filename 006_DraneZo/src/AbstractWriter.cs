/*
 * Abstract named writer for value types, offering three Write overloads: a bare value, a value
 * with one key/value attribute, or a value with an attribute array.
 */
using System.Collections.Generic;

internal abstract class AbstractWriter<T> : NamedResource where T : struct
{
    public abstract void Write(T value);

    public abstract void Write(T value, KeyValuePair<string, object> attribute);

    public abstract void Write(T value, KeyValuePair<string, object>[] attributes);
}
