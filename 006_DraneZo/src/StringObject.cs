/*
 * Script object wrapping an interned string. Besides the ordinary properties kept in the base
 * class, it exposes a length property held in its own descriptor and one read-only, enumerable
 * one-character property per index. GetOwnProperty checks the special keys first, then base
 * storage, then in-range integer indices. Key listing puts the index keys before the base keys,
 * and set and delete route the length key to the local field.
 */
using System;
using System.Collections.Generic;

internal class StringObject : ArrayObject, IPairHolder
{
	internal ValueDescriptor lengthDescriptor;

	private InternedText primitiveValue;

	public StringObject(Context6 symbolblock, InternedText chartable)
		: base(symbolblock, ScriptValueType.String, ValueKind4.Object)
	{
		SetPrimitiveValue(chartable);
		// Length is taken from the string once, at construction; afterwards only SetOwnProperty or
		// DeleteOwnProperty change it.
		lengthDescriptor = ValueDescriptor.IndexedDescriptor.ForIndex(chartable.GetLength());
	}

	JsValueType IPairHolder.GetFirst()
	{
		return JsValueType.String;
	}

	ScriptValue2 IPairHolder.GetSecond()
	{
		return GetPrimitiveValue();
	}

	internal InternedText GetPrimitiveValue()
	{
		return primitiveValue;
	}

	private void SetPrimitiveValue(InternedText value)
	{
		primitiveValue = value;
	}

	/// <summary>
	/// Succeeds only for whole numbers within int range: 3.0 gives 3, while 3.5 and 1e10 both fail.
	/// </summary>
	private static bool TryGetIndex(double number, out int index)
	{
		if (number >= -2147483648.0 && number <= 2147483647.0)
		{
			index = (int)number;
			return index == number;
		}
		index = 0;
		return false;
	}

	public sealed override ValueDescriptor GetOwnProperty(ScriptValue2 key)
	{
		// This key is reported as absent even if the base holds it.
		if (((ScriptValue2)BindFlags.ExcludedKey).Equals(key))
		{
			return ValueDescriptor.Default;
		}
		if (((ScriptValue2)BindFlags.LengthKey).Equals(key))
		{
			return lengthDescriptor ?? ValueDescriptor.Default;
		}
		ValueDescriptor descriptor = base.GetOwnProperty(key);
		if (!ReferenceEquals(descriptor, ValueDescriptor.Default))
		{
			return descriptor;
		}
		// Only string or numeric keys can name an index: on "abc", key 2 yields 'c', while 3 or -1
		// yields Default.
		if ((key.Kind & (ValueKind4.String | ValueKind4.Number | ValueKind4.Integer)) == 0)
		{
			return ValueDescriptor.Default;
		}
		string text = GetPrimitiveValue().ToString();
		if (!TryGetIndex(Checks.ToNumber(key), out var index) || index < 0 || index >= text.Length)
		{
			return ValueDescriptor.Default;
		}
		return new ValueDescriptor((ScriptValue2)text[index], BindingFlags2.EnumerableReadOnly);
	}

	public sealed override IEnumerable<KeyValuePair<ScriptValue2, ValueDescriptor>> GetOwnPropertyEntries()
	{
		IEnumerator<KeyValuePair<ScriptValue2, ValueDescriptor>> enumerator = base.GetOwnPropertyEntries().GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<ScriptValue2, ValueDescriptor> current = enumerator.Current;
				yield return current;
			}
		}
		finally
		{
			if (enumerator != null)
			{
				enumerator.Dispose();
			}
		}
		// Length is listed after the base entries, and not at all once it has been deleted.
		if (lengthDescriptor != null)
		{
			yield return new KeyValuePair<ScriptValue2, ValueDescriptor>((ScriptValue2)BindFlags.LengthKey, lengthDescriptor);
		}
	}

	internal sealed override IEnumerable<ScriptValue2> GetIndexKeys()
	{
		yield return InternedText.WellKnownText15;
	}

	public sealed override List<ScriptValue2> GetOwnPropertyKeys(JsValueType types = JsValueType.String | JsValueType.Symbol)
	{
		// Capacity is one key per character plus one; for "ab", the keys come out as 0, 1, then
		// the base string keys, then symbols if requested.
		List<ScriptValue2> list = new List<ScriptValue2>(GetPrimitiveValue().GetLength() + 1);
		if ((types & JsValueType.String) != 0)
		{
			for (uint num = 0u; num < GetPrimitiveValue().GetLength(); num++)
			{
				list.Add(InternedText.FromUInt(num));
			}
			list.AddRange(base.GetOwnPropertyKeys(JsValueType.String));
		}
		if ((types & JsValueType.Symbol) != 0)
		{
			list.AddRange(base.GetOwnPropertyKeys(JsValueType.Symbol));
		}
		return list;
	}

	protected internal sealed override void SetOwnProperty(ScriptValue2 key, ValueDescriptor descriptor)
	{
		if (((ScriptValue2)BindFlags.LengthKey).Equals(key))
		{
			lengthDescriptor = descriptor;
		}
		else
		{
			base.SetOwnProperty(key, descriptor);
		}
	}

	public sealed override void DeleteOwnProperty(ScriptValue2 key)
	{
		if (((ScriptValue2)BindFlags.LengthKey).Equals(key))
		{
			// Deletion also reaches the base class, while SetOwnProperty keeps the length key out
			// of it.
			lengthDescriptor = null;
		}
		base.DeleteOwnProperty(key);
	}
}
