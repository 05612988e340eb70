/*
 * Holds a non-empty DER sequence of key/value pairs, where each key and each value is an object
 * identifier. The pairs can come from an existing ASN.1 collection, from a string dictionary whose
 * keys and values are parsed as identifiers, or from an identifier dictionary. FromObject and
 * FromWrapper send any other input through the collection constructor. GetInnerMap and Open both
 * return the same stored sequence.
 */
using System;
using System.Collections.Generic;

internal sealed partial class AttributeMap2 : WritableContent
{
	public sealed partial class KeyValueItem : WritableContent
	{
		private readonly ObjectIdentifier key;

		private readonly ObjectIdentifier value;

		public KeyValueItem(ObjectIdentifier key, ObjectIdentifier value)
		{
			// Both parts are required, so every pair in the sequence has a key and a value.
			this.key = key ?? throw new ArgumentNullException(StringTable.GetString(-301741386));
			this.value = value ?? throw new ArgumentNullException(StringTable.GetString(-301741405));
		}
	}

	private readonly DerSequence sequence;

	[Obsolete("Use 'GetInstance' instead")]
	public AttributeMap2(Asn1Collection items)
	{
		if (items == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301741416));
		}
		// All three constructors make this check, so an instance never wraps an empty sequence.
		if (items.Count < 1)
		{
			throw new ArgumentException(StringTable.GetString(-301728244), StringTable.GetString(-301741419));
		}
		// KeyValueItem.FromContent turns each element into a pair before the sequence is built.
		sequence = DerSequence.Create(items, AttributeMap2.KeyValueItem.FromContent);
	}

	public AttributeMap2(IDictionary<string, string> attributes)
	{
		if (attributes == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301741438));
		}
		if (attributes.Count < 1)
		{
			throw new ArgumentException(StringTable.GetString(-301728244), StringTable.GetString(-301741313));
		}
		Asn1Vector vector = new Asn1Vector(attributes.Count);
		// Pairs are added in the order the dictionary enumerates them.
		foreach (KeyValuePair<string, string> item in attributes)
		{
			ObjectIdentifier key = new ObjectIdentifier(item.Key);
			ObjectIdentifier value = new ObjectIdentifier(item.Value);
			vector.Add(new KeyValueItem(key, value));
		}
		sequence = DerSequence.Create(vector);
	}

	public AttributeMap2(IDictionary<ObjectIdentifier, ObjectIdentifier> attributes)
	{
		if (attributes == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301741324));
		}
		if (attributes.Count < 1)
		{
			throw new ArgumentException(StringTable.GetString(-301728244), StringTable.GetString(-301741343));
		}
		Asn1Vector vector = new Asn1Vector(attributes.Count);
		foreach (KeyValuePair<ObjectIdentifier, ObjectIdentifier> item in attributes)
		{
			vector.Add(new KeyValueItem(item.Key, item.Value));
		}
		sequence = DerSequence.Create(vector);
	}

	public static AttributeMap2 FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is AttributeMap2 result)
		{
			return result;
		}
		// Any other object is converted to a collection first, so a null or empty result fails the
		// constructor's checks.
		return new AttributeMap2(Asn1Collection.FromObject(obj));
	}

	public static AttributeMap2 FromWrapper(CellRangeExpression wrapper, bool explicitly)
	{
		// A null result from the optional read reaches the constructor's null check and throws.
		return new AttributeMap2(Asn1Collection.FromStreamOptional(wrapper, explicitly));
	}

	public Asn1Collection GetInnerMap()
	{
		return sequence;
	}

	public override BinaryObject Open()
	{
		return sequence;
	}
}
