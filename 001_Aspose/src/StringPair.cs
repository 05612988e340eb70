/*
 * Holds two strings as binary values and encodes them as a two-element DER sequence, first then
 * second. The Wrap overloads turn an existing instance, a general object, a range expression or
 * other writable content into a StringPair through Asn1Collection.
 */
using System;
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal sealed partial class StringPair : WritableContent
{
	private BinaryValue first;

	private BinaryValue second;

	public StringPair(string paramString1, string paramString2)
	{
		first = new BinaryValue(paramString1);
		second = new BinaryValue(paramString2);
	}

	/// <summary>
	/// A null input gives null and an existing StringPair is returned unchanged. Anything else is
	/// built from the collection returned by Asn1Collection.FromObject.
	/// </summary>
	public static StringPair Wrap(object paramObject)
	{
		if (paramObject == null)
		{
			return null;
		}
		if (paramObject is StringPair)
		{
			return (StringPair)paramObject;
		}
		return new StringPair(Asn1Collection.FromObject(paramObject));
	}

	public static StringPair Wrap(CellRangeExpression paramExpression, bool paramBoolean)
	{
		return new StringPair(Asn1Collection.FromStream(paramExpression, paramBoolean));
	}

	/// <summary>
	/// Unlike Wrap(object), a null input throws. A null collection from FromItem yields null
	/// instead of a pair.
	/// </summary>
	public static StringPair Wrap(WritableContent paramContent)
	{
		if (paramContent == null)
		{
			throw new ArgumentNullException("obj");
		}
		if (paramContent is StringPair)
		{
			return (StringPair)paramContent;
		}
		Asn1Collection val = Asn1Collection.FromItem(paramContent);
		if (val != null)
		{
			return new StringPair(val);
		}
		return null;
	}

	public static StringPair WrapWithFlag(CellRangeExpression paramExpression, bool paramBoolean)
	{
		return new StringPair(Asn1Collection.FromStreamOptional(paramExpression, paramBoolean));
	}

	public string GetFirst()
	{
		return first.ToStringValue();
	}

	public string GetSecond()
	{
		return second.ToStringValue();
	}

	/// <summary>
	/// The sequence order follows the fields, so swapping them would change the encoding.
	/// </summary>
	public override BinaryObject Open()
	{
		return new DerSequence(first, second);
	}
}
