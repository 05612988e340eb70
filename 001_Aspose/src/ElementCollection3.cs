/*
 * Wraps a fixed array of ByteBuffer7 elements and writes them out as one sequence through
 * DerSequence.btpp in Open. The constructors copy the input array and ToArray copies it again, so
 * callers never share the internal array. Each static factory either returns an existing
 * ElementCollection3 unchanged or builds one from an Asn1Collection taken from an object, a stream
 * or a map lookup.
 */
using System;
using System.Text;

internal sealed class ElementCollection3
	: WritableContent
{
	private readonly ByteBuffer7[] elements;

	public ElementCollection3(ByteBuffer7 attributes)
	{
		// A single element is stored as a one-item array, and a null element throws at once.
		this.elements = new ByteBuffer7[1]{ attributes ?? throw new System.ArgumentNullException(StringTable.xjd(-301731425)) };
	}
  
	public ElementCollection3(ByteBuffer7[] attributes)
	{
		// When ArrayCopier.acrq returns true for the array, construction fails with
		// ArgumentNullException.
		if (ArrayCopier.acrq((object[])attributes))
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301731436), StringTable.xjd(-301979681));
		}
		this.elements = CloneArray(attributes);
	}

	public static ElementCollection3 FromObject(
		object obj)
	{
		if (obj == null)
			return null;

		if (obj is ElementCollection3 specific)
			return specific;

		return new ElementCollection3(Asn1Collection.FromObject(obj));
	}

	public static ElementCollection3 FromSource(
		CellRangeExpression obj,
		bool isExplicit)
	{
		return new ElementCollection3(Asn1Collection.FromStream(obj, isExplicit));
	}

	public static ElementCollection3 Wrap(WritableContent obj)
	{
		if (obj == null)
			throw new System.ArgumentNullException(StringTable.xjd(-301731455));

		if (obj is ElementCollection3 specific)
			return specific;

		// A non-null input for which FromItem yields nothing gives null, not an exception.
		Asn1Collection tmp = Asn1Collection.FromItem(obj);
		if (tmp != null)
			return new ElementCollection3(tmp);

		return null;
	}

	public static ElementCollection3 FromSourceStrict(
		CellRangeExpression obj,
		bool isExplicit)
	{
		return new ElementCollection3(Asn1Collection.FromStreamOptional(obj, isExplicit));
	}

	public static ElementCollection3 FromEncoded(
		OrderedKeyMap obj,
		ObjectIdentifier declaredExplicit)
	{
		return ElementCollection3.FromObject(OrderedKeyMap.FindTextValue(obj, declaredExplicit));
	}

	public int GetCount()
	{
		return elements.Length;
	}

	public ByteBuffer7[] ToArray()
	{
		return CloneArray(elements);
	}

	public override BinaryObject Open()
	{
		WritableContent[] items = elements;
		return DerSequence.btpp(items);
	}

	public override string ToString()
	{
		StringBuilder buf = new StringBuilder(StringTable.xjd(-301731330));
		buf.AppendLine();
		foreach (ByteBuffer7 attribute in elements)
		{
			buf.Append(StringTable.xjd(-301354186)).Append(attribute).AppendLine();
		}
		return buf.ToString();
	}

	private static ByteBuffer7[] CloneArray(
		ByteBuffer7[] attributes)
	{
		return (ByteBuffer7[])attributes.Clone();
	}
}
