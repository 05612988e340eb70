/*
 * Holds one tagged choice value: an integer tag number paired with the content object for that
 * tag. A value can be built in three ways: directly from a content object, from a tag number and
 * text that the string constructor turns into the matching content type, or by FromEncodable
 * unwrapping an already tagged object. Open encodes the pair as a TaggedObject, and ToString
 * prints the tag followed by the content. For tag 7, the text goes through ParseIpAddress, which
 * turns an IPv4 or IPv6 address, with an optional mask, into raw bytes.
 */
using System;
using System.Globalization;
using System.Text;

internal sealed class ByteBuffer7
	: WritableContent, IAsn1Choice
{
	private readonly int m_tagNo;
	private readonly WritableContent m_obj;

	public ByteBuffer7(
		ConfigDefaults	directoryName)
	{
		// The single-argument constructor always uses tag 4 for a ConfigDefaults value.
		m_tagNo = 4;
		m_obj = directoryName;
	}

	public ByteBuffer7(
		BinaryObject	name,
		int				tag)
	{
		m_tagNo = tag;
		m_obj = name;
	}

	public ByteBuffer7(
		int				tag,
		WritableContent	name)
	{
		m_tagNo = tag;
		m_obj = name;
	}

	public ByteBuffer7(
		int		tag,
		string	name)
	{
		m_tagNo = tag;

		// Tags 1, 2 and 6 wrap the text as GroupInfo, 4 as ConfigDefaults, 7 as address bytes and
		// 8 as ObjectIdentifier; any other tag throws ArgumentException.
		switch (tag)
		{
		case 1:
		case 2:
		case 6:
			m_obj = new GroupInfo(name);
			break;
		case 4:
			m_obj = new ConfigDefaults(name);
			break;
		case 7:
			{
				// ParseIpAddress returns null when IpAddressValidator accepts the text as none of
				// IPv4, IPv6 or their CIDR forms, and the constructor then throws.
				byte[] enc = this.ParseIpAddress(name)
					?? throw new ArgumentException(StringTable.xjd(-301731836), StringTable.xjd(-301731744));
				m_obj = new BigIntegerValue(enc);
				break;
			}
		case 8:
			m_obj = new ObjectIdentifier(name);
			break;
		default:
			throw new ArgumentException(string.Format(StringTable.xjd(-301731747), Helper.axds(128, tag)), StringTable.xjd(-301731403));
		}
	}

	public static ByteBuffer7 FromEncodable(WritableContent obj)
	{
		if (obj == null)
			throw new ArgumentNullException(StringTable.xjd(-301731422));

		// An existing instance is returned as it is; otherwise obj must be a tagged object with a
		// supported tag, or the method returns null.
		if (obj is ByteBuffer7 existing)
			return existing;

		CellRangeExpression tagged = CellRangeExpression.FromSourceStrict(obj);
		if (tagged != null)
		{
			WritableContent baseObject = GetOptionalBaseObject(tagged);
			if (baseObject != null)
				return new ByteBuffer7(tagged.Columns(), baseObject);
		}

		return null;
	}

	private static WritableContent GetOptionalBaseObject(CellRangeExpression tagged)
	{
		// The tag is looked at only when IsAllRows() is true; tag 4 is the only case read with
		// true as the second argument, and a tag 5 sequence is also passed to TypeChecker.bftf
		// before it is returned.
		if (tagged.IsAllRows())
		{
			switch (tagged.Columns())
			{
			case 5:
				{
					Asn1Collection sequence = Asn1Collection.FromStreamOptional(tagged, false);
					TypeChecker.bftf(sequence);
					return sequence;
				}
			case 0:
			case 3:
				return Asn1Collection.FromStreamOptional(tagged, false);
			case 1:
			case 2:
			case 6:
				return GroupInfo.ReadTolerantInstance(tagged, false);
			case 4:
				return ConfigDefaults.bsdt(tagged, true);
			case 7:
				return BodyBlock.anng(tagged, false);
			case 8:
				return ObjectIdentifier.ausi(tagged, false);
			}
		}

		return null;
	}

	public int GetTypeCode()
	{
		return m_tagNo;
	}

	public WritableContent GetValue()
	{
		return m_obj;
	}

	public override BinaryObject Open()
	{
		// The first argument is true only for tag 4, matching the true flag used when tag 4 is
		// read back in GetOptionalBaseObject.
		return new TaggedObject(m_tagNo == 4, m_tagNo, m_obj);
	}

	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append(m_tagNo);
		buf.Append(StringTable.xjd(-301394131));

		switch (m_tagNo)
		{
		case 1:
		case 2:
		case 6:
			buf.Append(GroupInfo.GetInstance(m_obj).GetString());
			break;
		case 4:
			buf.Append(ConfigDefaults.bsds(m_obj).ToString());
			break;
		default:
			buf.Append(m_obj.ToString());
			break;
		}

		return buf.ToString();
	}

	private byte[] ParseIpAddress(string ip)
	{
		// The result is 16 or 4 bytes for a plain address, and 32 or 8 bytes when a mask follows a
		// slash, with the mask bytes placed after the address bytes.
		if (IpAddressValidator.IsIpv6Cidr(ip) || IpAddressValidator.IsIpv6Address(ip))
		{
			int slashIndex = StringHelpers.IndexOfChar(ip, '/');

			if (slashIndex < 0)
			{
				byte[] addr = new byte[16];
				CopyInts(ParseIpv6(ip), addr, 0);
				return addr;
			}

			byte[] addrWithMask = new byte[32];
			int[] parsedIp = ParseIpv6(ip.Substring(0, slashIndex));
			CopyInts(parsedIp, addrWithMask, 0);
			string mask = ip.Substring(slashIndex + 1);
			// A mask that contains a colon is parsed as a full IPv6 address; otherwise it is read
			// as a prefix length.
			if (StringHelpers.IndexOfChar(mask, ':') > 0)
			{
				parsedIp = ParseIpv6(mask);
			}
			else
			{
				parsedIp = ParseIpv6Mask(mask);
			}
			CopyInts(parsedIp, addrWithMask, 16);
			return addrWithMask;
		}

		if (IpAddressValidator.IsIpv4Cidr(ip) || IpAddressValidator.IsIpv4Address(ip))
		{
			int slashIndex = StringHelpers.IndexOfChar(ip, '/');

			if (slashIndex < 0)
			{
				byte[] addr = new byte[4];
				ParseIpv4(ip, addr, 0);
				return addr;
			}

			byte[] addrWithMask = new byte[8];
			ParseIpv4(ip.Substring(0, slashIndex), addrWithMask, 0);
			string mask = ip.Substring(slashIndex + 1);
			// A dotted mask is copied byte by byte; otherwise it is read as a prefix length.
			if (StringHelpers.IndexOfChar(mask, '.') > 0)
			{
				ParseIpv4(mask, addrWithMask, 4);
			}
			else
			{
				ParseIpv4Mask(mask, addrWithMask, 4);
			}
			return addrWithMask;
		}

		return null;
	}

	private static void CopyInts(int[] parsedIp, byte[] addr, int offset)
	{
		// Each 16-bit group is written high byte first, so group 0x20AB becomes the bytes 0x20 and
		// 0xAB at positions 2i and 2i + 1 past offset.
		for (int i = 0; i != parsedIp.Length; i++)
		{
			addr[(i * 2) + offset] = (byte)(parsedIp[i] >> 8);
			addr[(i * 2) + 1 + offset] = (byte)parsedIp[i];
		}
	}

	private static void ParseIpv4(string ip, byte[] addr, int offset)
	{
		foreach (string token in ip.Split('.', '/'))
		{
			addr[offset++] = (byte)int.Parse(token);
		}
	}

	private static void ParseIpv4Mask(string mask, byte[] addr, int offset)
	{
		int bits = int.Parse(mask);
		// Whole bytes of ones are written first, then any partial byte: for a prefix of 20, two
		// 0xFF bytes are written, 0xFF00 >> 4 = 0x0FF0 is cast to 0xF0, and the last byte stays
		// zero.
		for (; bits >= 8; bits -= 8)
		{
			addr[offset++] = 0xFF;
		}
		if (bits > 0)
		{
			addr[offset] = (byte)(0xFF00 >> bits);
		}
	}

	private static int[] ParseIpv6(string ip)
	{
		// One character is dropped from the front when the text starts with the table string, or
		// else from the end when the text ends with it.
		if (StringHelpers.StartsWithText(ip, StringTable.xjd(-301321962)))
		{
			ip = ip.Substring(1);
		}
		else if (StringHelpers.EndsWithText(ip, StringTable.xjd(-301321962)))
		{
			ip = ip.Substring(0, ip.Length - 1);
		}

		int index = 0;
		int[] val = new int[8];
		int doubleColon = -1;

		foreach (string e in ip.Split(':'))
		{
			// An empty piece marks where a double colon stood; its index is kept so the missing
			// zero groups can be inserted there later.
			if (e.Length == 0)
			{
				doubleColon = index;
				val[index++] = 0;
			}
			else if (StringHelpers.IndexOfChar(e, '.') < 0)
			{
				val[index++] = int.Parse(e, NumberStyles.AllowHexSpecifier);
			}
			else
			{
				// A dotted IPv4 tail fills two 16-bit groups.
				string[] tokens = e.Split('.');
				val[index++] = int.Parse(tokens[0]) << 8 | int.Parse(tokens[1]);
				val[index++] = int.Parse(tokens[2]) << 8 | int.Parse(tokens[3]);
			}
		}

		// With fewer than eight groups, the groups from doubleColon onward are moved to the end
		// and the gap is zeroed: "1::2" first gives 1,0,2 with doubleColon 1, then becomes
		// 1,0,0,0,0,0,0,2.
		if (index != val.Length)
		{
			Array.Copy(val, doubleColon, val, val.Length - (index - doubleColon), index - doubleColon);
			for (int i = doubleColon; i != val.Length - (index - doubleColon); i++)
			{
				val[i] = 0;
			}
		}

		return val;
	}

	private static int[] ParseIpv6Mask(string mask)
	{
		int[] res = new int[8];
		int bits = int.Parse(mask);
		int index = 0;
		// For a prefix of 52, three groups become 0xFFFF and the fourth becomes (0xFFFF << 12) &
		// 0xFFFF = 0xF000.
		for (; bits >= 16; bits -= 16)
		{
			res[index++] = 0xFFFF;
		}
		if (bits > 0)
		{
			res[index] = (0xFFFF << (16 - bits)) & 0xFFFF;
		}
		return res;
	}
}
