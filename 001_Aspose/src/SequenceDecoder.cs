/*
 * Extracts one armoured block from a byte stream. Lines are skipped up to a begin marker,
 * collected up to an end marker, Base64-decoded and parsed as an Asn1Collection. Each marker has
 * two accepted spellings, both built around the type passed in.
 */
using System.IO;
using System.Text;

internal sealed class SequenceDecoder
{
	private readonly string beginMarker;

	private readonly string beginMarkerAlt;

	private readonly string endMarker;

	private readonly string endMarkerAlt;

	internal SequenceDecoder(string type)
	{
		this.beginMarker = StringTable.xjd(-301656442) + type + StringTable.xjd(-301777214);
		this.beginMarkerAlt = StringTable.xjd(-301635447) + type + StringTable.xjd(-301777214);
		this.endMarker = StringTable.xjd(-301656332) + type + StringTable.xjd(-301777214);
		this.endMarkerAlt = StringTable.xjd(-301635342) + type + StringTable.xjd(-301777214);
	}

	private string ReadLine(Stream stream)
	{
		StringBuilder stringBuilder = new StringBuilder();
		while (true)
		{
			int value = stream.ReadByte();
			if (value < 0)
			{
				return null;
			}
			// CR and LF both end a line and empty lines are skipped, so CRLF endings never yield
			// blank lines. Each byte becomes one char, and a final line without a newline is
			// dropped at end of stream.
			if (value == 10 || value == 13)
			{
				if (stringBuilder.Length <= 0)
				{
					continue;
				}
				return stringBuilder.ToString();
			}
			stringBuilder.Append((char)value);
		}
	}

	internal Asn1Collection ReadSection(Stream stream)
	{
		string text;
		while ((text = ReadLine(stream)) != null && !StringHelpers.StartsWithText(text, beginMarker) && !StringHelpers.StartsWithText(text, beginMarkerAlt))
		{
		}
		StringBuilder stringBuilder = new StringBuilder();
		while ((text = ReadLine(stream)) != null && !StringHelpers.StartsWithText(text, endMarker) && !StringHelpers.StartsWithText(text, endMarkerAlt))
		{
			stringBuilder.Append(text);
		}
		// A missing begin marker, or nothing between the markers, gives null; content that parses
		// to something other than a collection throws.
		if (stringBuilder.Length < 1)
		{
			return null;
		}
		Asn1Collection collection = BinaryObject.FromBytes(Base64Helper.DecodeBase64Text(stringBuilder.ToString())) as Asn1Collection;
		if (collection == null)
		{
			throw new IOException(StringTable.xjd(-301635355));
		}
		return collection;
	}
}
