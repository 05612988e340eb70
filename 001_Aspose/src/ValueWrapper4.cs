/*
 * Wraps either an Asn1Integer of 0 or 1 or an ObjectIdentifier, and writes it by delegating Open
 * to the wrapped content.
 */
using System;

internal sealed class ValueWrapper4 : WritableContent, IAsn1Choice
{
	private readonly WritableContent content;

	public ValueWrapper4(Int32 c)
	{
		if (c != 0 && c != 1)
		{
			throw new ArgumentException(StringTable.xjd(-301741229) + c);
		}
		content = Asn1Integer.axft(c);
	}

	public ValueWrapper4(ObjectIdentifier c)
	{
		content = c;
	}

	/// <summary>
	/// Returns an existing wrapper as is and converts integers and object identifiers; anything
	/// else gives null. An integer other than 0 or 1 throws ArgumentException from the constructor.
	/// </summary>
	public static ValueWrapper4 Wrap(WritableContent c)
	{
		if (c == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301741909));
		}
		if (c is ValueWrapper4 result)
		{
			return result;
		}
		if (Asn1Integer.axft(c) is Asn1Integer asn1Integer)
		{
			return new ValueWrapper4(asn1Integer.axfx());
		}
		if (ObjectIdentifier.aush(c) is ObjectIdentifier c2)
		{
			return new ValueWrapper4(c2);
		}
		return null;
	}

	public bool HasIntValue()
	{
		return content is Asn1Integer;
	}

	public Int32 GetIntValue()
	{
		return ((Asn1Integer)content).axfx();
	}

	public ObjectIdentifier GetObjectValue()
	{
		return (ObjectIdentifier)content;
	}

	public override BinaryObject Open()
	{
		return content.Open();
	}
}
