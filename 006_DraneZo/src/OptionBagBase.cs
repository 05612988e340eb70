/*
 * Abstract option bag keyed by a struct option type; an option is added alone, with one named
 * value, or with an array of them.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal abstract class OptionBagBase<T> : OptionBagRoot where T : struct
{
public abstract void Add(T option);
public abstract void Add(T option, System.Collections.Generic.KeyValuePair<string, object> value);
public abstract void Add(T option, System.Collections.Generic.KeyValuePair<string, object>[] values);
}
