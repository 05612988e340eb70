/*
 * Holds up to three ASN.1 INTEGER elements for year, month and day. It is built either from
 * numbers or from a constructed element, and BuildEntry re-encodes it as a SEQUENCE. Month and day
 * must lie in 1..999; year is not checked. Parsing takes an untagged INTEGER as the year and
 * context-specific tags 0 and 1 as month and day. BuildEntry adds the year as it stands and
 * re-wraps the month and day contents under ContextSpecific2 and ContextSpecific3.
 */
using System;
using System.Text;

internal sealed class RangeSpec
{
	internal readonly AsnElement yearElement;
	internal readonly AsnElement monthElement;
	internal readonly AsnElement dayElement;
	internal RangeSpec(int year, int month, int day)
	{
		if (month < 1 || month > 999)
		{
			throw new ErrorCodeException(StringDecoder2.GetString(1581078308));
		}
		if (day < 1 || day > 999)
		{
			throw new ErrorCodeException(StringDecoder2.GetString(1581078491));
		}
		// BitConverter gives the machine's byte order, and reversing gives big-endian on
		// little-endian hosts. The result is always four bytes with leading zeros kept, e.g. month
		// 12 becomes 00 00 00 0C.
		byte[] buf = BitConverter.GetBytes(year);
		Array.Reverse(buf);
		yearElement = new AsnElement(Asn1Tag.Integer, buf);
		buf = BitConverter.GetBytes(month);
		Array.Reverse(buf);
		monthElement = new AsnElement(Asn1Tag.Integer, buf);
		buf = BitConverter.GetBytes(day);
		Array.Reverse(buf);
		dayElement = new AsnElement(Asn1Tag.Integer, buf);
	}
	internal RangeSpec(AsnElement elements)
	{
		for (int i = 0; i < elements.GetChildCount(); i++)
		{
			// Each INTEGER child overwrites yearElement, so the last one wins. Children with
			// neither tag are skipped, and any element not found stays null.
			if (elements[i].GetTagType() == Asn1Tag.Integer)
			{
				yearElement = elements[i];
			}
			else if ((elements[i].GetTagType() & Asn1Tag.ContextSpecific) != 0)
			{
				// Tag numbers other than 0 and 1 throw.
				switch (elements[i].ReadLongTagNumber())
				{
					case 0:
						monthElement = elements[i];
						// A month of 0 or 1000 throws, while 999 is accepted.
						if (monthElement.ReadIntegerContent() < 1 || monthElement.ReadIntegerContent() > 999)
						{
							throw new ErrorCodeException(StringDecoder2.GetString(1581078308));
						}
						break;
					case 1:
						dayElement = elements[i];
						if (dayElement.ReadIntegerContent() < 1 || dayElement.ReadIntegerContent() > 999)
						{
							throw new ErrorCodeException(StringDecoder2.GetString(1581078491));
						}
						break;
					default:
						throw new ErrorCodeException(StringDecoder2.GetString(1581078414));
				}
			}
		}
	}
	internal AsnElement BuildEntry()
	{
		AsnElement target = new AsnElement(Asn1Tag.Sequence);
		// Null elements are left out, so an empty RangeSpec encodes as an empty SEQUENCE.
		if (yearElement != null)
		{
			target.AddChild(yearElement);
		}
		if (monthElement != null)
		{
			target.AddChild(new AsnElement(Asn1Tag.ContextSpecific2, monthElement.EncodeContent()));
		}
		if (dayElement != null)
		{
			target.AddChild(new AsnElement(Asn1Tag.ContextSpecific3, dayElement.EncodeContent()));
		}
		return target;
	}
}
