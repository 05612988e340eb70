/*
 * Static numeric helpers for decoding packed fields and layout records: signed bit-field
 * extraction, scaling by a divisor and factor, and power-of-two bit tests. The remaining methods
 * apply flag-driven rules, where set bits decide which counts from a header or record are added
 * into offsets or writer state. Some of those additions are scaled by the builder's ascender or
 * descender.
 */
#nullable enable

internal static class ValueMath
{
	public static sbyte ExtractBits(ushort value, int offset, int length)
	{
		// Bits are counted from the most significant end of the 16-bit value, so the field ends
		// end bits below the top.
		int end = offset + length;
		int mask = (int)(System.Math.Pow(2d, length) - 1d);
		if (end > 16)
		{
			throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1580476716), offset, length));
		}
		sbyte result = 0;
		if (end < 16)
		{
			// Shift binds looser than subtraction, so this is value >> (16 - end).
			result = (sbyte)(value >> 16 - end);
			result = (sbyte)(result & mask);
		}
		else
		{
			result = (sbyte)(value & mask);
		}
		int signBit = (int)System.Math.Pow(2d, length - 1);
		if ((result & signBit) == 0)
		{
			return result;
		}
		// Two's-complement magnitude: value 0xF000, offset 0, length 4 gives 15, the sign bit 8 is
		// set, ~15 + 1 = -15, & 15 = 1, negated to -1.
		result = (sbyte)(~result + 1);
		result = (sbyte)(result & mask);
		result = (sbyte)(-result);
		return result;
	}

	public static void ScaleValues(double x, double y, uint divisor, double factor, out double scaledX, out double scaledY)
	{
		// Division runs in double, so a divisor of zero yields infinity or NaN rather than an
		// exception.
		scaledX = x / divisor * factor;
		scaledY = y / divisor * factor;
	}

	public static double DivideAndMultiply(double value, uint divisor, double factor)
	{
		double quotient = value / divisor;
		return quotient * factor;
	}

	public static bool IsFieldMatch(int index, Connector connector, MessageBase message, FlagWord flags)
	{
		if (connector == null)
		{
			return false;
		}
		CounterMap startPoint = connector.GetStartPoint();
		// A non-letter at index fails the match before any flag is considered, and the system flag
		// then wins over archived and high-byte checks.
		if (Connector.ParseKind(startPoint.GetValue(index)) != Connector.CharacterClass.Letter)
		{
			return false;
		}
		if (flags.IsSystem())
		{
			return true;
		}
		if (flags.IsArchived())
		{
			if (message.GetIndex() > connector.GetBrush().dsqq().Length - 1)
			{
				throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580476907), message.GetIndex(), message.GetCode()));
			}
			return connector.GetBrush().dsqq()[(int)message.GetIndex()].fzan(index);
		}
		if (flags.GetHighByte() != 0)
		{
			if (connector.GetEndPoint() == null)
			{
				throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580476501), flags.GetHighByte(), message.GetCode()));
			}
			// Matches when the end point value at index differs from the high byte.
			return !(connector.GetEndPoint().GetValue(index) == flags.GetHighByte());
		}
		return false;
	}

	internal static void ComputeOffsets(HeaderInfo3 header, GlyphRunBuilder2 builder, out int first, out int second)
	{
		first = header.GetFlags();
		second = header.GetLevel();
		// Only a size of 3 adds the scaled ascender and descender terms; other sizes keep the raw
		// flags and level.
		if (header.GetSize() != 3)
		{
			return;
		}
		if (builder.GetAscender() != 0)
		{
			first = first + header.GetFirst().fpre(builder.GetAscender());
		}
		if (builder.GetDescender() != 0)
		{
			second = second + header.GetFirst().fpre(builder.GetDescender());
		}
	}

	internal static void ApplyModifiers(RecordHeader2 record, WriterState state, GlyphRunBuilder2 builder)
	{
		// Bits 1, 2, 4 and 8 add fixed codes; bits 16 to 128 add scaled amounts, with the ascender
		// feeding row count and pending spaces and the descender feeding line width and code
		// depth. For example, a count of 17 adds the first code and the scaled primary to row
		// count.
		if ((record.GetCount() & 1) != 0)
		{
			state.SetRowCount(state.GetRowCount() + record.GetFirstCode());
		}
		if ((record.GetCount() & 2) != 0)
		{
			state.SetLineWidth(state.GetLineWidth() + record.GetSecondCode());
		}
		if ((record.GetCount() & 4) != 0)
		{
			state.SetPendingSpaces(state.GetPendingSpaces() + record.GetThirdCode());
		}
		if ((record.GetCount() & 8) != 0)
		{
			state.SetCodeDepth(state.GetCodeDepth() + record.GetFourthCode());
		}
		if ((record.GetCount() & 16) != 0 && builder.GetAscender() != 0)
		{
			state.SetRowCount(state.GetRowCount() + record.GetPrimary().fpre(builder.GetAscender()));
		}
		if ((record.GetCount() & 32) != 0 && builder.GetDescender() != 0)
		{
			state.SetLineWidth(state.GetLineWidth() + record.GetSecondary().fpre(builder.GetDescender()));
		}
		if ((record.GetCount() & 64) != 0 && builder.GetAscender() != 0)
		{
			state.SetPendingSpaces(state.GetPendingSpaces() + record.GetTertiary().fpre(builder.GetAscender()));
		}
		if ((record.GetCount() & 128) != 0 && builder.GetDescender() != 0)
		{
			state.SetCodeDepth(state.GetCodeDepth() + record.GetQuaternary().fpre(builder.GetDescender()));
		}
	}

	internal static bool IsBitSet(uint value, ushort bit)
	{
		if (bit > 31)
		{
			return false;
		}
		// Using long keeps bit 31 positive: value 0x80000000 with bit 31 gives mask 2147483648 and
		// returns true.
		long mask = (long)System.Math.Pow(2d, bit);
		return ((long)value & mask) != 0L;
	}
}
