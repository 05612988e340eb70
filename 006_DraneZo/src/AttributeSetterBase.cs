/*
 * Abstract NamedSource subtype whose Apply overloads take a struct target alone, with one
 * key/value attribute, or with an array of them.
 */
using System.Collections.Generic;

internal abstract class AttributeSetterBase<T0> : NamedSource where T0 : struct
{
	public abstract void Apply(T0 target);

	public abstract void Apply(T0 target, KeyValuePair<string, object> attribute);

	public abstract void Apply(T0 target, KeyValuePair<string, object>[] attributes);
}
