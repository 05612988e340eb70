/*
 * An abstract setter for a struct value, with optional single or array string-object pairs.
 */
using System.Collections.Generic;

internal abstract class ValueSetterBase<TValue> : IUriParts where TValue : struct
{
	public abstract void Set(TValue value);

	public abstract void Set(TValue value, KeyValuePair<string, object> keyValuePair);

	public abstract void Set(TValue value, KeyValuePair<string, object>[] keyValuePairs);
}
