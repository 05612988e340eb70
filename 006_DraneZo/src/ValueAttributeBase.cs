/*
 * Abstract StringProviderBase specialised on a value type T0, with setters that take the value
 * alone, with one string-object pair, or with an array of such pairs.
 */
using System.Collections.Generic;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal abstract class ValueAttributeBase<T0> : StringProviderBase where T0 : struct {
    public abstract void SetValue(T0 p0);
    public abstract void SetValue(T0 p0, KeyValuePair<string, object> p1);
    public abstract void SetValues(T0 p0, KeyValuePair<string, object>[] p1);
}
