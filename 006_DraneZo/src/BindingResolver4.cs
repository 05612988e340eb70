/*
 * Exposes a stored value and a stored flag under two fixed binding names of an array-like script
 * object, deferring every other name to the base class. Create fills in defaults for missing
 * arguments, and CreateForPair packs two values into one ObjectSet while recording whether both
 * were absent. ResolveValue returns the raw stored values, and GetBinding wraps the same two
 * values as read-only, non-enumerable, non-deletable descriptors.
 */
using System;
using System.Xml.Serialization;
internal sealed class BindingResolver4 : ArrayObject
{
	private readonly ScriptValue2 boundValue;

	private readonly CachedBoolean boundFlag;

	public BindingResolver4(Context6 context, ScriptValue2 value, CachedBoolean flag) : base(context)
	{
		boundValue = value;
		boundFlag = flag;
	}

	public static BindingResolver4 Create(Context6 context, ScriptValue2 value, CachedBoolean flag)
	{
		// Casting to object forces a reference null check, bypassing any == overload on
		// ScriptValue2.
		if ((object)value == null)
		{
			value = ScriptValue2.dpwy;
		}
		return new BindingResolver4(context, value, flag ?? CachedBoolean.coog);
	}

	public static BindingResolver4 CreateForPair(Context6 context, ScriptValue2 first, ScriptValue2 second)
	{
		// The flag is true only when both are null; a single null still gets wrapped, e.g. (x,
		// null) gives a two-element set and flag false.
		bool isEmpty = first == null && second == null;
		ScriptValue2 value = isEmpty ? ScriptValue2.dpwy : new ObjectSet(context, new ScriptValue2[2] { first, second });
		return new BindingResolver4(context, value, CachedBoolean.FromBool(isEmpty));
	}

	public override ScriptValue2 ResolveValue(ScriptValue2 name, ScriptValue2 other)
	{
		if (((ScriptValue2)BindFlags.eloh).Equals(name))
		{
			return boundValue;
		}
		if (((ScriptValue2)BindFlags.elnr).Equals(name))
		{
			return boundFlag;
		}
		return base.ResolveValue(name, other);
	}

	/// <summary>
	/// Must stay in step with ResolveValue so both lookups agree on the same two names.
	/// </summary>
	public override ValueDescriptor GetBinding(ScriptValue2 name)
	{
		if (((ScriptValue2)BindFlags.eloh).Equals(name))
		{
			return new ValueDescriptor(boundValue, BindingFlags2.ReadOnly | BindingFlags2.DontEnum | BindingFlags2.DontDelete);
		}
		if (((ScriptValue2)BindFlags.elnr).Equals(name))
		{
			return new ValueDescriptor((ScriptValue2)boundFlag, BindingFlags2.ReadOnly | BindingFlags2.DontEnum | BindingFlags2.DontDelete);
		}
		return base.GetBinding(name);
	}

	public override object AsObject()
	{
		return this;
	}
}
