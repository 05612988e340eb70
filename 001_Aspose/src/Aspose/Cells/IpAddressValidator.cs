/*
 * Checks by hand whether strings are IPv4 or IPv6 addresses or CIDR blocks, without building
 * address objects. Each check splits the text on its separator and sends every piece to a decimal
 * or a hex digit scanner. The scanner enforces a maximum length, an optional ban on leading zeros
 * and a value range. All methods are static and share no state.
 */
namespace Aspose.Cells
{
	internal sealed class IpAddressValidator
	{
		public IpAddressValidator()
		{
		}

		public static bool IsIpAddress(string address)
		{
			return IsIpv4Address(address) || IsIpv6Address(address);
		}

		public static bool IsIpCidr(string address)
		{
			return IsIpv4Cidr(address) || IsIpv6Cidr(address);
		}

		public static bool IsIpv4Address(string address)
		{
			int length = address.Length;
			if (length < 7 || length > 15)
			{
				return false;
			}
			int start = 0;
			// Three dot-ended octets are checked, then the rest of the string as the fourth. Each
			// octet is 1 to 3 decimal digits from 0 to 255, with leading zeros allowed.
			for (int octet = 0; octet < 3; octet++)
			{
				int end = StringHelpers.IndexOfCharFrom(address, '.', start);
				if (!IsParseableIpv4Octet(address, start, end))
				{
					return false;
				}
				start = end + 1;
			}
			return IsParseableIpv4Octet(address, start, length);
		}

		public static bool IsIpv4Cidr(string address)
		{
			int slash = StringHelpers.IndexOfChar(address, '/');
			// Index 0 or a negative index fails, so at least one character must come before the
			// slash.
			if (slash < 1)
			{
				return false;
			}
			string ip = address.Substring(0, slash);
			string mask = address.Substring(slash + 1);
			return IsIpv4Address(ip) && (IsIpv4Address(mask) || IsIpv4Mask(mask));
		}

		public static bool IsIpv6Address(string address)
		{
			if (address.Length == 0)
			{
				return false;
			}
			if (address[0] != ':' && HexDigit(address, 0) < 0)
			{
				return false;
			}
			int segmentCount = 0;
			string text = address + StringTable.Get(-301351153);
			bool doubleColonFound = false;
			int start = 0;
			while (start < text.Length)
			{
				int end = StringHelpers.IndexOfCharFrom(text, ':', start);
				if (end < start)
				{
					break;
				}
				if (segmentCount == 8)
				{
					return false;
				}
				if (start != end)
				{
					string segment = text.Substring(start, end - start);
					// A last piece with a dot after its first character is an embedded IPv4
					// address. It counts as two groups: this increment plus the one at the end of
					// the loop.
					if (end == text.Length - 1 && StringHelpers.IndexOfChar(segment, '.') > 0)
					{
						if (++segmentCount == 8)
						{
							return false;
						}
						if (!IsIpv4Address(segment))
						{
							return false;
						}
					}
					else if (!IsParseableIpv6Segment(text, start, end))
					{
						return false;
					}
				}
				else
				{
					// An empty piece marks a double colon. A second one passes only when it ends
					// at index 1 or at the last character of text, so ::1 gives empty pieces at 0
					// and 1 and is accepted.
					if ((end != 1 && end != text.Length - 1) & doubleColonFound)
					{
						return false;
					}
					doubleColonFound = true;
				}
				start = end + 1;
				segmentCount++;
			}
			// Needs exactly eight groups unless a double colon was seen, which stands for the
			// omitted ones.
			return segmentCount == 8 | doubleColonFound;
		}

		public static bool IsIpv6Cidr(string address)
		{
			int slash = StringHelpers.IndexOfChar(address, '/');
			if (slash < 1)
			{
				return false;
			}
			string ip = address.Substring(0, slash);
			string mask = address.Substring(slash + 1);
			return IsIpv6Address(ip) && (IsIpv6Address(mask) || IsIpv6Mask(mask));
		}

		private static bool IsIpv4Mask(string text)
		{
			return IsParseableDecimal(text, 0, text.Length, 2, false, 0, 32);
		}

		private static bool IsParseableIpv4Octet(string text, int start, int end)
		{
			return IsParseableDecimal(text, start, end, 3, true, 0, 255);
		}

		private static bool IsIpv6Mask(string text)
		{
			return IsParseableDecimal(text, 0, text.Length, 3, false, 1, 128);
		}

		private static bool IsParseableIpv6Segment(string text, int start, int end)
		{
			return IsParseableHex(text, start, end, 4, true, 0, 65535);
		}

		private static bool IsParseableDecimal(string text, int start, int end, int maxLength, bool allowLeadingZero, int minValue, int maxValue)
		{
			int length = end - start;
			if (length < 1 || length > maxLength)
			{
				return false;
			}
			if (length > 1 && !allowLeadingZero && text[start] == '0')
			{
				return false;
			}
			int value = 0;
			while (start < end)
			{
				int digit = DecimalDigit(text, start++);
				if (digit < 0)
				{
					return false;
				}
				value *= 10;
				value += digit;
			}
			return value >= minValue && value <= maxValue;
		}

		private static bool IsParseableHex(string text, int start, int end, int maxLength, bool allowLeadingZero, int minValue, int maxValue)
		{
			int length = end - start;
			if (length < 1 || length > maxLength)
			{
				return false;
			}
			if (length > 1 && !allowLeadingZero && text[start] == '0')
			{
				return false;
			}
			int value = 0;
			while (start < end)
			{
				int digit = HexDigit(text, start++);
				if (digit < 0)
				{
					return false;
				}
				value *= 16;
				value += digit;
			}
			return value >= minValue && value <= maxValue;
		}

		private static int DecimalDigit(string text, int index)
		{
			// Unsigned subtraction makes characters below '0' wrap to huge values, so the single
			// test against 9 rejects both sides.
			uint digit = text[index] - 48u;
			if (digit > 9)
			{
				return -1;
			}
			return (int)digit;
		}

		private static int HexDigit(string text, int index)
		{
			// OR-ing 0x20 lowers A-F to a-f. Letters then drop by 87, so 'C' (67) becomes 99 and
			// then 12, while digits use their own code minus 48.
			uint digit = (uint)(text[index] | 0x20);
			bool isLetter = digit >= 97;
			digit = isLetter ? digit - 87u : text[index] - 48u;
			if (digit > (isLetter ? 15u : 9u))
			{
				return -1;
			}
			return (int)digit;
		}
	}
}
