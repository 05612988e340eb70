/*
 * Abstract base, derived from FormatDescriptor, that emits a value-type item of type T0 on its
 * own, with one string-keyed attribute, or with an array of such attributes; subclasses supply all
 * three Emit overloads.
 */
using System.Collections.Generic;

internal abstract class Emitter<T0> : FormatDescriptor where T0 : struct
{
    public abstract void Emit(T0 p0);
    public abstract void Emit(T0 p0, System.Collections.Generic.KeyValuePair<string, object> p1);
    public abstract void Emit(T0 p0, System.Collections.Generic.KeyValuePair<string, object>[] p1);
}
