/*
 * Declares an abstract base whose Add accepts a struct key alone, with one name/object pair, or
 * with an array of pairs.
 */
using System.Collections.Generic;

internal abstract class AbstractKeyedSetter<T> : ResourceNameBase where T : struct
{
    public abstract void Add(T key);

    public abstract void Add(T key, KeyValuePair<string, object> value);

    public abstract void Add(T key, KeyValuePair<string, object>[] values);
}
