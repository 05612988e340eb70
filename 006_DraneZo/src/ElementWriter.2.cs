/*
 * Abstract base for writers keyed by a value-type tag: subclasses implement writing a tag alone,
 * with one name/object attribute pair, or with an array of such pairs.
 */
using System.Collections.Generic;
using DraneZo;

internal abstract class ElementWriter<T0> : ElementNameSource where T0 : struct
{
    public abstract void Write(T0 tag);

    public abstract void Write(T0 tag, System.Collections.Generic.KeyValuePair<string, object> attribute);

    public abstract void Write(T0 tag, System.Collections.Generic.KeyValuePair<string, object>[] attributes);
}
