/*
 * Abstract XML node base for setting a struct value, either alone or together with one or many
 * key-value attributes.
 */
using System.Collections.Generic;

internal abstract class ValueSetter<T> : XmlNodeBase where T : struct
{
    public abstract void SetValue(T value);

    public abstract void SetValue(T value, KeyValuePair<string, object> attribute);

    public abstract void SetValue(T value, KeyValuePair<string, object>[] attributes);
}
