/*
 * Abstract ObjectDescriptor that emits struct values of type T, either alone, with one
 * string-keyed property, or with an array of such properties.
 */
using System.Collections.Generic;

internal abstract class Emitter<T> : ObjectDescriptor where T : struct
{
    public abstract void Emit(T value);
    public abstract void Emit(T value, KeyValuePair<string, object> property);
    public abstract void Emit(T value, KeyValuePair<string, object>[] properties);
}
