/*
 * Writes struct values of T alone, with one property, or with an array of properties.
 */
using System.Collections.Generic;

internal abstract class PropertyBagWriter<T> : InfoBase where T : struct
{
    public abstract void Write(T value);

    public abstract void Write(T value, KeyValuePair<string, object> property);

    public abstract void Write(T value, KeyValuePair<string, object>[] properties);
}
