/*
 * Builds a numeric text form of a string by combining, per character, three derived values from
 * the Primary and Secondary byte arrays and a shared seed table, then records the output length
 * and an alignment for it. The constructor sizes all three arrays to the ASCII byte count of its
 * argument, so every index passed to the character helpers must stay below that count. Transform
 * picks which helpers to format by position modulo 3, then computes the alignment.
 */
using System;
using System.Text;

internal class CharTransformer
{
	private int length;

	private int alignment;

	private byte[] primary;

	private byte[] secondary;

	private byte[] tertiary;

	internal CharTransformer(string strToEncode)
	{
		byte[] strArray = Encoding.ASCII.GetBytes(strToEncode);

		this.Primary(new byte[strArray.Length]);

		this.Secondary(new byte[strArray.Length]);

		this.Tertiary(new byte[strArray.Length]);

		this.Length(0);

		this.Alignment(0);
	}

	internal int Length()
	{
		return this.length;
	}

	internal void Length(int value)
	{
		this.length = value;
	}

	internal int Alignment()
	{
		return this.alignment;
	}

	internal void Alignment(int value)
	{
		this.alignment = value;
	}

	internal byte[] Primary()
	{
		return this.primary;
	}

	internal void Primary(byte[] value)
	{
		this.primary = value;
	}

	internal byte[] Secondary()
	{
		return this.secondary;
	}

	internal void Secondary(byte[] value)
	{
		this.secondary = value;
	}

	internal byte[] Tertiary()
	{
		return this.tertiary;
	}

	internal void Tertiary(byte[] value)
	{
		this.tertiary = value;
	}

	internal virtual char XorChar(string strVal, int indexVal)
	{
		return (char)(this.Primary()[indexVal] ^ strVal[indexVal]);
	}

	internal virtual char OrChar(string strVal, int indexVal)
	{
		return (char)(this.Secondary()[indexVal] | CipherConstants.seedTable[0, indexVal]);
	}

	internal virtual char SelectChar(string strVal, int indexVal)
	{
		char resultVal = '0';

		// Positions divisible by 3 read row 1 of the seed table; all others read row 0, as OrChar
		// does.
		if (indexVal % 3 == 0)
		{
			resultVal = (char)(this.Secondary()[indexVal] | CipherConstants.seedTable[1, indexVal]);
		}
		else
		{
			resultVal = (char)(this.Secondary()[indexVal] | CipherConstants.seedTable[0, indexVal]);
		}

		return resultVal;
	}

	internal virtual string Transform(string strToEncode)
	{
		int position;
		string result = String.Empty;

		foreach (char ch in strToEncode)
		{
			// IndexOf returns the first occurrence, so a repeated character reuses the position of
			// its first appearance; in "aba" the second a is formatted for position 0.
			position = strToEncode.IndexOf(ch);

			switch (position % 3)
			{
				case 0:
					result = result + string.Format(StringResolver.Resolve(-1069159988), (int)this.XorChar(strToEncode, position), (int)this.OrChar(strToEncode, position), (int)this.SelectChar(strToEncode, position));

					break;

				case 1:
					result = result + string.Format(StringResolver.Resolve(-1069159988), (int)this.OrChar(strToEncode, position), (int)this.OrChar(strToEncode, position), (int)this.SelectChar(strToEncode, position));

					break;

				case 2:
					result = result + string.Format(StringResolver.Resolve(-1069159969), (int)this.SelectChar(strToEncode, position), (int)this.OrChar(strToEncode, position), (int)this.SelectChar(strToEncode, position));

					break;

				default:
					break;
			}
		}

		this.Length(result.Length);

		this.Alignment(3);

		// Alignment becomes the smallest divisor of the length that is at least 3: a length of 10
		// tries 3 and 4, then stops at 5; a length of 0 keeps 3.
		while (this.Length() % this.Alignment() != 0)
		{
			this.Alignment(this.Alignment() + 1);
		}

		return result;
	}

	internal virtual byte MixByte(string strVal, int indexVal)
	{
		byte first = (byte)this.XorChar(strVal, indexVal);

		byte second = (byte)this.OrChar(strVal, indexVal);

		byte third = (byte)this.SelectChar(strVal, indexVal);

		// Example: first 5, second 3, third 1 gives 5 > 3 and 3 > 1, so the result is 3 ^ 1 = 2.
		return (byte)(first > second ? second > third ? second ^ third : first | second : first > third ? third ^ first : first & second);
	}

	internal virtual byte MaskByte(string strVal, int indexVal)
	{
		byte first = (byte)this.XorChar(strVal, indexVal);

		byte second = (byte)this.OrChar(strVal, indexVal);

		byte third = (byte)this.SelectChar(strVal, indexVal);

		// AND binds tighter than OR, and the AND term's bits all lie within second's, so the
		// result always equals second.
		return (byte)((first | second << 8) & first & second & third | second);
	}

	internal virtual CharTransformer CreateFor(string strCook)
	{
		return new CharTransformer(strCook);
	}
}
