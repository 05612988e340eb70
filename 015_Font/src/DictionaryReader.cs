/*
 * Reads operands and operators from the byte buffer liq, with lir as the current position.
 * PeekTokenKind classifies the byte at lir without moving. ReadInteger, ReadReal and
 * ReadOperatorName decode from there and leave lir on the last byte they consumed, not past it.
 * EncodeInteger produces the five-byte integer form that ReadInteger reads back.
 */
using System.Text;

using Aspose.Font;

internal sealed class DictionaryReader : OperandReaderBase
{
	public override OperandKind PeekTokenKind()
	{
		// 0x1c, 0x1d and 0x20 to 0xfe start integers, and 0x1e starts a real. Every other byte
		// (0x00 to 0x1b, 0x1f, 0xff) is an operator.
		byte current = liq[lir];

		if ((current >= 0x1c && current <= 0x1d) || (current >= 0x20 && current <= 0xfe))
		{
			return OperandKind.Integer;
		}
		else if (current == 0x1e)
		{
			return OperandKind.Real;
		}

		return OperandKind.Operator;
	}

	public override int ReadInteger()
	{
		byte current = liq[lir];

		if (current == 0x1c)
		{
			//integer has 3 bytes signed integer
			if (lir + 2 < liq.CurrentSegmentLength())
			{
				// The two bytes after 0x1c form a signed 16-bit value, so 0x1c 0xff 0xfe gives -2.
				// Truncated input in any branch falls through to return 0.
				byte high = liq[++lir];
				byte low = liq[++lir];

				short value = (short)(high << 8 | low);
				return value;
			}
		}
		else if (current == 0x1d)
		{
			if (lir + 4 < liq.CurrentSegmentLength())
			{
				byte first = liq[++lir];
				int second = liq[++lir];
				int third = liq[++lir];
				int fourth = liq[++lir];

				// The four bytes after 0x1d are read big-endian, so 0x1d 0x00 0x00 0x01 0x00 gives
				// 256.
				return first << 24 | second << 16 | third << 8 | fourth;
			}
		}
		else
		{
			if (current <= 0xf6)
			{
				// The one-byte form covers -107 to 107: 0x20 gives -107 and 0x8b (139) gives 0.
				return current - 139;
			}
			else if (current <= 0xfa)
			{
				if (lir + 1 < liq.CurrentSegmentLength())
				{
					int next = liq[++lir];
					// 0xf7 to 0xfa plus one byte give 108 to 1131: 0xf7 0x00 gives 108, and 0xfa
					// 0xff gives 3*256+255+108 = 1131.
					return (current - 0xf7) * 256 + next + 108;
				}
			}
			else if (current <= 0xfe)
			{
				if (lir + 1 < liq.CurrentSegmentLength())
				{
					int next = liq[++lir];
					// 0xfb to 0xfe mirror that range negatively, so 0xfb 0x00 gives -108.
					return -((current - 0xfb) * 256) - next - 108;
				}
			}
		}

		return 0;
	}

	public override double ReadReal()
	{
		// lir must be on the 0x1e prefix on entry, because the first data byte is the one after
		// it.
		byte current = liq[++lir];

		StringBuilder text;

		text = new StringBuilder();

		bool highNibble = true;

		bool done = false;
		while (!done)
		{
			byte nibble;
			// Each byte holds two nibbles, high first, and a new byte is read only after both are
			// used. Example: 0x1e 0x2a 0x5f reads 2, the decimal point, 5, then the end, giving
			// 2.5.
			if (highNibble)
			{
				nibble = (byte)(current >> 4);
			}
			else
			{
				nibble = (byte)(current & 0x0f);
			}

			if (nibble >= 0 && nibble <= 9)
			{
				text.Append(nibble);
			}
			else
			{
				// Nibble 0xd has no case and adds nothing. 0xf ends the number and leaves lir on
				// the byte that holds it.
				switch (nibble)
				{
					case 0xa:
						text.Append(System.Globalization.CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
						break;
					case 0xb:
						text.Append('E');
						break;
					case 0xc:
						text.Append(StringDecoder.GetString(1905215833));
						break;
					case 0xe:
						text.Append('-');
						break;
					case 0xf:
						done = true;
						break;
				}
			}

			if (done) break;

			highNibble = !highNibble;
			if (highNibble)
			{
				current = liq[++lir];
			}

		}

		// Parsing uses the invariant culture, which matches the separator appended for nibble 0xa.
		return double.Parse(text.ToString(), System.Globalization.CultureInfo.InvariantCulture);
	}

	public override string ReadOperatorName()
	{
		byte current = liq[lir];

		// Only bytes 0 to 31 can be operators. 0x0c is an escape whose next byte selects from a
		// second set of names.
		if (current > 31)
		{
			throw new CharStringException(StringDecoder.GetString(1905215208));
		}

		switch (current)
		{
			case 0x00:
				return StringDecoder.GetString(1905215265);
			case 0x01:
				return StringDecoder.GetString(1905215339);
			case 0x02:
				return StringDecoder.GetString(1905215361);
			case 0x03:
				return StringDecoder.GetString(1905215470);
			case 0x04:
				return StringDecoder.GetString(1905215348);
			case 0x05:
				return StringDecoder.GetString(1905215376);
			case 0x0d:
				return StringDecoder.GetString(1905215410);
			case 0x0e:
				return StringDecoder.GetString(1905215517);
			case 0x0f:
				return StringDecoder.GetString(1905215283);
			case 0x10:
				return StringDecoder.GetString(1905215421);
			case 0x11:
				return StringDecoder.GetString(1905215528);
			case 0x12:
				return StringDecoder.GetString(1905215293);

			case 0x0c:
				if (lir + 1 < liq.CurrentSegmentLength())
				{
					lir++;
					int escaped = liq[lir];
					switch (escaped)
					{
						case 0x00:
							return StringDecoder.GetString(1905215600);
						case 0x01:
							return StringDecoder.GetString(1905215632);
						case 0x02:
							return StringDecoder.GetString(1905215550);
						case 0x03:
							return StringDecoder.GetString(1905215674);
						case 0x04:
							return StringDecoder.GetString(1905215698);
						case 0x05:
							return StringDecoder.GetString(1905215616);
						case 0x06:
							return StringDecoder.GetString(1905215723);
						case 0x07:
							return StringDecoder.GetString(1905215487);
						case 0x08:
							return StringDecoder.GetString(1905215564);
						case 0x14:
							return StringDecoder.GetString(1905215761);
						case 0x15:
							return StringDecoder.GetString(1905215500);
						case 0x16:
							return StringDecoder.GetString(1905215655);
						case 0x17:
							return StringDecoder.GetString(1905215781);
						case 0x1e:
							return StringDecoder.GetString(1905215801);
						case 0x1f:
							return StringDecoder.GetString(1905215740);
						case 0x20:
							return StringDecoder.GetString(1905215815);
						case 0x21:
							return StringDecoder.GetString(1905215586);
						case 0x22:
							return StringDecoder.GetString(1905215436);
						case 0x23:
							return StringDecoder.GetString(1905215311);
						case 0x24:
							return StringDecoder.GetString(1905215321);
						case 0x25:
							return StringDecoder.GetString(1905215455);
						case 0x26:
							return StringDecoder.GetString(1905215395);

							case 0x09:
							case 0x0a:
							case 0x0b:
							case 0x0c:
							case 0x0d:
							case 0x0e:
							case 0x0f:
							case 0x10:
							case 0x11:
							case 0x12:
							case 0x13:
							case 0x18:
							case 0x19:
							case 0x1a:
							case 0x1b:
							case 0x1c:
							case 0x1d:
							return StringDecoder.GetString(1905215259);
					}
				}
				// Reached when no byte follows the escape within the current segment, or when the
				// escaped byte matches no case. It returns the same fallback string as unlisted
				// one-byte codes.
				return StringDecoder.GetString(1905215259);
			default:
				return StringDecoder.GetString(1905215259);
		}
	}

	public static byte[] EncodeInteger(int value)
	{
		// Always uses the five-byte 0x1d form, big-endian, even for small values: 1 encodes as 1d
		// 00 00 00 01.
		byte[] result = new byte[] { 0x1d, 0,0,0,0 };
		result[1] = (byte)(value >> 24);
		result[2] = (byte)(value >> 16);
		result[3] = (byte)(value >> 8);
		result[4] = (byte)(value);
		return result;
	}
}
