/*
 * Holds a required primary encodable and an optional secondary one, and encodes the pair as a DER
 * sequence. The static factories return an existing wrapper unchanged, or build a new one from an
 * Asn1Collection taken from an object, an item or a stream.
 */
using System;

internal sealed partial class EncodableWrapper2 : WritableContent
{
	private readonly PrimaryEncodable primary;

	private readonly SecondaryEncodable secondary;

	/// <summary>
	/// Only primary is checked; a null secondary is accepted and stored as given.
	/// </summary>
	public EncodableWrapper2(PrimaryEncodable primary, SecondaryEncodable secondary)
	{
		if (primary == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301972305));
		}
		this.primary = primary;
		this.secondary = secondary;
	}

	/// <summary>
	/// Null input yields null here, whereas FromEncodable throws on null.
	/// </summary>
	public static EncodableWrapper2 FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		EncodableWrapper2 wrapper = obj as EncodableWrapper2;
		if (wrapper != null)
		{
			return wrapper;
		}
		return new EncodableWrapper2(Asn1Collection.FromObject(obj));
	}

	public static EncodableWrapper2 FromKeyPair(CellRangeExpression obj, bool isExplicit)
	{
		return new EncodableWrapper2(Asn1Collection.FromStream(obj, isExplicit));
	}

	public static EncodableWrapper2 FromEncodable(WritableContent content)
	{
		if (content == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301972338));
		}
		EncodableWrapper2 wrapper = content as EncodableWrapper2;
		if (wrapper != null)
		{
			return wrapper;
		}
		// Returns null when FromItem yields no collection.
		Asn1Collection collection = Asn1Collection.FromItem(content);
		if (collection != null)
		{
			return new EncodableWrapper2(collection);
		}
		return null;
	}

	public static EncodableWrapper2 FromPublicKey(CellRangeExpression obj, bool isExplicit)
	{
		return new EncodableWrapper2(Asn1Collection.FromStreamOptional(obj, isExplicit));
	}

	public PrimaryEncodable GetPrimary()
	{
		return primary;
	}

	public SecondaryEncodable GetSecondary()
	{
		return secondary;
	}

	public override BinaryObject Open()
	{
		Asn1Vector v = new Asn1Vector(2);
		v.Add((WritableContent)primary);
		// Primary always goes first; secondary follows through AddOptionalTagged with tag 0 and
		// the explicit flag set.
		v.AddOptionalTagged(true, 0, (WritableContent)secondary);
		return new DerSequence(v);
	}
}
