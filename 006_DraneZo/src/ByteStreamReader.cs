/*
 * Decodes a compact byte encoding of numbers and operators, reading `source` at the shared
 * `position` cursor. GetColorSpace classifies the byte at `position`. The caller then uses
 * GetComponentCount for integers, GetScale for reals or GetLabel for operators. Each of these
 * leaves `position` on the last byte it consumed, so the next token starts one byte further on.
 */
using System.Security.Permissions;

internal sealed class ByteStreamReader : ColorValueBase
{
	public override CborKind GetColorSpace()
	{
		// Classification only; `position` is not moved. Bytes 0 to 27, 31 and 255 count as
		// operators.
		byte b = this.source[this.position];
		CborKind result;
		if ((b >= 28 && b <= 29) || (b >= 32 && b <= 254))
		{
			result = CborKind.Integer;
		}
		else if (b == 30)
		{
			result = CborKind.Real;
		}
		else
		{
			result = CborKind.Operator;
		}
		return result;
	}
	public override int GetComponentCount()
	{
		// Meant for bytes that GetColorSpace calls Integer. Other bytes below 32 fall into the
		// one-byte formula, so 0 would give -139.
		byte b = this.source[this.position];
		int result;
		if (b == 28)
		{
			if (this.position + 2 < this.source.CurrentLength())
			{
				int high = this.source[++this.position];
				int low = this.source[++this.position];
				// The short cast sign-extends: 0xFF 0xFF gives -1, while 0x01 0x00 gives 256.
				return (short)(high << 8 | low);
			}
		}
		else if (b == 29)
		{
			if (this.position + 4 < this.source.CurrentLength())
			{
				int b1 = this.source[++this.position];
				int b2 = this.source[++this.position];
				int b3 = this.source[++this.position];
				int b4 = this.source[++this.position];
				result = b1 << 24 | b2 << 16 | b3 << 8 | b4;
				return result;
			}
		}
		else
		{
			if (b <= 246)
			{
				// The one-byte form covers -107..107: 32 gives -107, 139 gives 0 and 246 gives
				// 107.
				result = (int)(b - 139);
				return result;
			}
			if (b <= 250)
			{
				if (this.position + 1 < this.source.CurrentLength())
				{
					int next = this.source[++this.position];
					// The positive two-byte form covers 108..1131: 247,0 gives 108, and 250,255
					// gives 3*256+255+108 = 1131.
					result = (b - 247) * 256 + next + 108;
					return result;
				}
			}
			else if (b <= 254 && this.position + 1 < this.source.CurrentLength())
			{
				int next = this.source[++this.position];
				// The negative mirror: 251,0 gives -108, and 254,255 gives -1131.
				result = -((b - 251) * 256) - next - 108;
				return result;
			}
		}
		// Reached when the trailing bytes would run past CurrentLength, or when the byte is 255; 0
		// is returned with `position` unchanged.
		result = 0;
		return result;
	}
	public override double GetScale()
	{
		// The pre-increment skips the 30 marker byte. Within each byte the high nibble is read
		// first, then the low nibble.
		byte b = this.source[++this.position];
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		bool flag = true;
		bool flag2 = false;
		while (!flag2)
		{
			byte b2;
			if (flag)
			{
				b2 = (byte)(b >> 4);
			}
			else
			{
				b2 = (byte)(b & 15);
			}
			if (b2 >= 0 && b2 <= 9)
			{
				stringBuilder.Append(b2);
			}
			else
			{
				if (b2 == 10)
				{
					// Nibble 10 is the decimal point, 11 starts a positive exponent, 12 a negative
					// one, 14 is a minus sign and 15 ends the number. Nibble 13 appends nothing.
					stringBuilder.Append(System.Globalization.CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
				}
				else if (b2 == 11)
				{
					stringBuilder.Append('E');
				}
				else if (b2 == 12)
				{
					stringBuilder.Append("E-");
				}
				else if (b2 == 14)
				{
					stringBuilder.Append('-');
				}
				else if (b2 == 15)
				{
					flag2 = true;
				}
			}
			if (flag2)
			{
				break;
			}
			flag = !flag;
			// A new byte is fetched only after both of its nibbles are used, so the loop ends with
			// `position` on the byte holding the terminator.
			if (flag)
			{
				b = this.source[++this.position];
			}
		}
		// For example, 30, 0x1A, 0x25, 0xFF builds "1.25". An immediate terminator leaves an empty
		// string, which double.Parse rejects with a FormatException.
		return double.Parse(stringBuilder.ToString(), System.Globalization.CultureInfo.InvariantCulture);
	}
	public override string GetLabel()
	{
		string result;
		byte b = this.source[this.position];
		// Bytes above 31 are operands, not operators, and are rejected.
		if (b > 31)
		{
			throw new DecodeException2("Invalid byte in charstring");
		}
		switch (b)
		{
		case 6:
			result = "hstem";
			break;
		case 7:
			result = "vstem";
			break;
		case 8:
			result = "vmoveto";
			break;
		case 9:
			result = "rlineto";
			break;
		case 10:
			result = "hlineto";
			break;
		case 11:
			result = "vlineto";
			break;
		case 12:
			// 12 is an escape: the following byte selects the operator, and `position` is left on
			// that byte. With no byte left, or an unlisted second byte, the result is "number".
			if (this.position + 1 < this.source.CurrentLength())
			{
				this.position++;
				int num = (int)this.source[this.position];
				switch (num)
				{
				case 9:
					result = "abs";
					break;
				case 10:
					result = "add";
					break;
				case 11:
					result = "sub";
					break;
				case 12:
					result = "div";
					break;
				case 13:
					result = "load";
					break;
				case 14:
					result = "store";
					break;
				case 17:
					result = "get";
					break;
				case 18:
					result = "ifelse";
					break;
				case 19:
					result = "random";
					break;
				default:
					result = "number";
					break;
				}
			}
			else
			{
				result = "number";
			}
			break;
		case 19:
			result = "hstemhm";
			break;
		case 20:
			result = "vstemhm";
			break;
		case 21:
			result = "rmoveto";
			break;
		default:
			// Unlisted one-byte operators also come back as "number".
			result = "number";
			break;
		}
		return result;
	}
}
