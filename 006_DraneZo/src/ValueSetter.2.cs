/*
 * An abstract sink for struct values, each added alone or with one or more string-keyed object
 * attributes.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class ValueSetter<T> : avp where T : struct
{
	public abstract void Add(T p0);

	public abstract void Add(T p0, KeyValuePair<string, object> p1);

	public abstract void Add(T p0, KeyValuePair<string, object>[] p1);
}
