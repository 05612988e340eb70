/*
 * Abstract StyleSourceBase writer for a struct type T0, so values are never null. It writes a
 * value alone, with one string-object pair, or with an array of such pairs.
 */
using System.Collections.Generic;

abstract class ValueWriter<T0> : StyleSourceBase where T0 : struct
{
	public abstract void Write(T0 p0);

	public abstract void WriteWith(T0 p0, KeyValuePair<string, object> p1);

	public abstract void WriteAll(T0 p0, KeyValuePair<string, object>[] p1);
}
