/*
 * Wraps an ASN.1 collection in which every element is a BodyBlock. The collection is built from
 * raw byte arrays or parsed from an existing object or encoding. It answers count and membership
 * queries, and Open returns the collection itself.
 */
using System;

internal sealed class SignerSet : WritableContent
{
	private readonly Asn1Collection items;

	private SignerSet(Asn1Collection seq)
	{
		// Rejects the whole input with an ArgumentException naming the type of the first element
		// that is not a BodyBlock.
		for (int num = 0; num != seq.Count; num++)
		{
			if (!(seq[num] is BodyBlock))
			{
				throw new ArgumentException(StringTable.xjd(-301732937) + StringHelpers.GetTypeName(seq[num]));
			}
		}
		items = seq;
	}

	public SignerSet(params byte[][] names)
	{
		items = DerSequence.btpp<byte[]>(names, BigIntegerValue.bbqx);
	}

	public static SignerSet Parse(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is SignerSet result)
		{
			return result;
		}
		return new SignerSet(Asn1Collection.FromObject(obj));
	}

	public static SignerSet FromEncoding(CellRangeExpression obj, bool explicitly)
	{
		return new SignerSet(Asn1Collection.FromStream(obj, explicitly));
	}

	public static SignerSet FromEncodingStrict(CellRangeExpression obj, bool isTagged)
	{
		return new SignerSet(Asn1Collection.FromStreamOptional(obj, isTagged));
	}

	public int Count()
	{
		return items.Count;
	}

	public bool Contains(byte[] name)
	{
		// Linear scan that compares name with each element's annh() bytes through
		// ArrayCopier.acrq; an empty set returns false.
		foreach (WritableContent item in items)
		{
			byte[] array = ((BodyBlock)(object)item).annh();
			if (ArrayCopier.acrq(name, array))
			{
				return true;
			}
		}
		return false;
	}

	public override BinaryObject Open()
	{
		return items;
	}
}
