/*
 * Abstract ColorModelBase subclass over a value type T. Its three Apply overloads take the value
 * alone, the value with one string-to-object entry, or the value with an array of entries, and all
 * three must be implemented.
 */
using System.Collections.Generic;

internal abstract class ValueApplier<T> : ColorModelBase where T : struct
{
    public abstract void Apply(T value);
    public abstract void Apply(T value, System.Collections.Generic.KeyValuePair<string, object> entry);
    public abstract void Apply(T value, System.Collections.Generic.KeyValuePair<string, object>[] entries);
}
