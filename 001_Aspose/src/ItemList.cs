/*
 * Wraps a DER sequence of ValueReference elements, built from a single reference, an array, or a
 * decoded Asn1Collection whose elements are each converted by ValueReference.FromObject. Wrap
 * returns an existing ItemList unchanged and returns null for null. FindMatch returns the first
 * element whose primary identifier matches. ToString joins the elements with a separator after a
 * leading string.
 */
using System;
using System.Text;

internal sealed class ItemList : WritableContent
{
	private readonly DerSequence items;
	private ItemList(Asn1Collection c)
	{
		// The collection and array constructors reject an empty list, and the single-reference
		// constructor rejects null; ToString reads items[0] without a check.
		if (c.Count < 1)
		{
			throw new ArgumentException(StringTable.xjd(-301728244), StringTable.xjd(-301728739));
		}
		this.items = DerSequence.btpp(c, new Func<WritableContent, WritableContent>(ValueReference.FromObject));
	}
	public ItemList(ValueReference c)
	{
		this.items = DerSequence.btpp(c ?? throw new ArgumentNullException(StringTable.xjd(-301728758)));
	}
	public ItemList(ValueReference[] c)
	{
		// When acrq returns true for the array, ArgumentNullException is thrown before the length
		// check.
		if (ArrayCopier.acrq((object[])c))
		{
			throw new ArgumentNullException(StringTable.xjd(-301728761), StringTable.xjd(-301979681));
		}
		if (c.Length < 1)
		{
			throw new ArgumentException(StringTable.xjd(-301728244), StringTable.xjd(-301728644));
		}
		this.items = DerSequence.btpp(c);
	}
	public static ItemList Wrap(object c)
	{
		if (c == null)
		{
			return null;
		}
		ItemList result;
		if ((result = (c as ItemList)) == null)
		{
			result = new ItemList(Asn1Collection.FromObject(c));
		}
		return result;
	}
	public static ItemList FromSource(CellRangeExpression c, bool e)
	{
		return new ItemList(Asn1Collection.FromStream(c, e));
	}
	public static ItemList FromSourceLenient(CellRangeExpression c, bool e)
	{
		return new ItemList(Asn1Collection.FromStreamOptional(c, e));
	}
	public static ItemList FromDescriptor(OrderedKeyMap c)
	{
		// When the lookup finds nothing and returns null, Wrap passes the null through.
		return ItemList.Wrap(OrderedKeyMap.FindTextValue(c, OrderedKeyMap.ConstantKey17));
	}
	public ValueReference FindMatch(ObjectIdentifier c)
	{
		foreach (ValueReference reference in this.items)
		{
			// Elements are tested in sequence order, and null is returned when none matches.
			if (reference.GetPrimary().IsSameAs(c))
			{
				return reference;
			}
		}
		return null;
	}
	public override BinaryObject Open()
	{
		return this.items;
	}
	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301728663));
		stringBuilder.Append(this.items[0]);
		for (int i = 1; i < this.items.Count; i++)
		{
			stringBuilder.Append(StringTable.xjd(-301355181));
			stringBuilder.Append(this.items[i]);
		}
		return stringBuilder.ToString();
	}
}
