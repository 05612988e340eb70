/*
 * Holds the formatting state of one pivot table: strings, short values, three indent overrides,
 * and three 32-bit words, OptionsA, OptionsB and OptionsC, that pack boolean options. Most methods
 * are getter and setter pairs over one bit. Setting ORs the bit in, and clearing ANDs with its
 * complement; for example, -2 is ~1 and -4097 is ~0x1000. Some pairs are inverted and return true
 * when their bit is clear. The Resolve methods fall back to fixed defaults when an indent is zero,
 * and CopyFrom and CopyFormatFlags transfer state between two instances.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotTableFormatting
{
	internal string Name;

	internal string DefaultCaption;

	internal short ShortValueA;

	internal PivotTableAutoFormatType AutoFormatType;

	internal string Caption;

	internal string Footer;

	internal string Header;

	internal string TextA;

	internal string Suffix;

	internal string TextB;

	internal short ShortValueB;

	internal string TextC;

	internal string TextD;

	internal string TextE;

	/// <summary>
	/// Holds byte arrays; CopyFrom copies each array into a new one rather than sharing it.
	/// </summary>
	internal ArrayList BinaryRecords;

	internal int IntValue;

	/// <summary>
	/// OptionsA, OptionsB and OptionsC are packed bit fields; each paired method below reads or
	/// writes one bit or one bit range.
	/// </summary>
	internal int OptionsA;

	internal int OptionsB;

	internal int OptionsC;

	internal AxisKind2 Owner;

	internal string TextF;

	internal string TextG;

	internal string TextH;

	/// <summary>
	/// IndentC, IndentB and IndentA use zero to mean not set, which makes the Resolve methods
	/// return a default.
	/// </summary>
	internal int IndentC;

	internal int IndentB;

	internal int IndentA;

	/// <summary>
	/// Starts with the Classic auto format and fixed option words; OptionsC = 2 leaves only the 0x2
	/// bit set, so FlagBitC2 is true and HasHighOptions is false.
	/// </summary>
	internal PivotTableFormatting(string name)
	{
		Name = name;
		DefaultCaption = StringTable.GetString(-301371324);
		ShortValueA = 1;
		AutoFormatType = PivotTableAutoFormatType.Classic;
		OptionsA = -268353471;
		OptionsB = -652211355;
		OptionsC = 2;
		ShortValueB = 0;
	}

	/// <summary>
	/// Returns IndentA when it is non-zero; otherwise the default is 0 when flag is true and 3 when
	/// it is false.
	/// </summary>
	internal int ResolveRowBreaks(bool flag)
	{
		if (IndentA == 0)
		{
			if (!flag)
			{
				return 3;
			}
			return 0;
		}
		return IndentA;
	}

	/// <summary>
	/// Same pattern with IndentB, defaulting to 2 when flag is true and 8 otherwise; IndentB = 5
	/// returns 5 regardless of flag.
	/// </summary>
	internal int ResolveColumnBreaks(bool flag)
	{
		if (IndentB == 0)
		{
			if (!flag)
			{
				return 8;
			}
			return 2;
		}
		return IndentB;
	}

	/// <summary>
	/// Same pattern and defaults as ResolveColumnBreaks, but driven by IndentC.
	/// </summary>
	internal int ResolveSheetBreaks(bool flag)
	{
		if (IndentC == 0)
		{
			if (!flag)
			{
				return 8;
			}
			return 2;
		}
		return IndentC;
	}

	/// <summary>
	/// Zeroing all three makes every Resolve method fall back to its default.
	/// </summary>
	internal void ClearBreaks()
	{
		IndentC = (IndentB = (IndentA = 0));
	}

	/// <summary>
	/// Tests bits 16 to 23 of OptionsC; for example, OptionsC = 0x10000 gives true, while the
	/// constructor value 2 gives false.
	/// </summary>
	internal bool HasHighOptions()
	{
		return (OptionsC >> 16 & 0xFF) != 0;
	}

	/// <summary>
	/// Returns the number of valid conditional formats when it is positive; otherwise returns 0 if
	/// bits 8 to 15 of OptionsC are non-zero, else -1.
	/// </summary>
	internal int CountConditionalFormats(PivotTable table)
	{
		int count = 0;
		PivotConditionalFormatCollection formats = table.ConditionalFormatsInternal;
		// The count is computed only when a non-empty collection exists, so a null collection
		// falls through to the OptionsC test.
		if (formats != null && formats.Count > 0)
		{
			count = PivotValueConverter.CountValidConditionalFormats(table.ConditionalFormatsInternal);
		}
		if (count > 0)
		{
			return count;
		}
		// With the constructor value OptionsC = 2 this byte is zero, so a table without valid
		// formats yields -1.
		if ((OptionsC >> 8 & 0xFF) != 0)
		{
			return 0;
		}
		return -1;
	}

	/// <summary>
	/// Uses different OptionsA and OptionsB values from the constructor and clears OptionsC
	/// entirely, so FlagBitC2 becomes false.
	/// </summary>
	internal void ResetOptions()
	{
		OptionsA = -268369855;
		OptionsB = -803206555;
		OptionsC = 0;
	}

	/// <summary>
	/// FlagBitA1 to FlagBitA7 read bits 0x1 to 0x40 of OptionsA and are true when the bit is set.
	/// </summary>
	internal bool FlagBitA1()
	{
		return (OptionsA & 1) != 0;
	}

	internal void SetFlagBitA1(bool value)
	{
		if (value)
		{
			OptionsA |= 1;
		}
		else
		{
			OptionsA &= -2;
		}
	}

	internal bool FlagBitA2()
	{
		return (OptionsA & 2) != 0;
	}

	internal void SetFlagBitA2(bool value)
	{
		if (value)
		{
			OptionsA |= 2;
		}
		else
		{
			OptionsA &= -3;
		}
	}

	internal bool FlagBitA3()
	{
		return (OptionsA & 4) != 0;
	}

	internal void SetFlagBitA3(bool value)
	{
		if (value)
		{
			OptionsA |= 4;
		}
		else
		{
			OptionsA &= -5;
		}
	}

	internal bool FlagBitA4()
	{
		return (OptionsA & 8) != 0;
	}

	internal void SetFlagBitA4(bool value)
	{
		if (value)
		{
			OptionsA |= 8;
		}
		else
		{
			OptionsA &= -9;
		}
	}

	internal bool FlagBitA5()
	{
		return (OptionsA & 0x10) != 0;
	}

	internal void SetFlagBitA5(bool value)
	{
		if (value)
		{
			OptionsA |= 16;
		}
		else
		{
			OptionsA &= -17;
		}
	}

	internal bool FlagBitA6()
	{
		return (OptionsA & 0x20) != 0;
	}

	internal void SetFlagBitA6(bool value)
	{
		if (value)
		{
			OptionsA |= 32;
		}
		else
		{
			OptionsA &= -33;
		}
	}

	internal bool FlagBitA7()
	{
		return (OptionsA & 0x40) != 0;
	}

	internal void SetFlagBitA7(bool value)
	{
		if (value)
		{
			OptionsA |= 64;
		}
		else
		{
			OptionsA &= -65;
		}
	}

	internal bool FlagBitA9()
	{
		return (OptionsA & 0x100) != 0;
	}

	internal void SetFlagBitA9(bool value)
	{
		if (value)
		{
			OptionsA |= 256;
		}
		else
		{
			OptionsA &= -257;
		}
	}

	/// <summary>
	/// Inverted: true means bit 0x1000 is clear, and setting true clears it with the mask -4097.
	/// </summary>
	internal bool FlagBitA13()
	{
		return (OptionsA & 0x1000) == 0;
	}

	internal void SetFlagBitA13(bool value)
	{
		if (value)
		{
			OptionsA &= -4097;
		}
		else
		{
			OptionsA |= 4096;
		}
	}

	internal bool FlagBitA14()
	{
		return (OptionsA & 0x2000) != 0;
	}

	internal void SetFlagBitA14(bool value)
	{
		if (value)
		{
			OptionsA |= 8192;
		}
		else
		{
			OptionsA &= -8193;
		}
	}

	internal bool FlagBitA15()
	{
		return (OptionsA & 0x4000) != 0;
	}

	internal void SetFlagBitA15(bool value)
	{
		if (value)
		{
			OptionsA |= 16384;
		}
		else
		{
			OptionsA &= -16385;
		}
	}

	/// <summary>
	/// Also inverted, on bit 0x8000.
	/// </summary>
	internal bool FlagBitA16()
	{
		return (OptionsA & 0x8000) == 0;
	}

	internal void SetFlagBitA16(bool value)
	{
		if (value)
		{
			OptionsA &= -32769;
		}
		else
		{
			OptionsA |= 32768;
		}
	}

	/// <summary>
	/// Reads the 7-bit field at bits 16 to 22 of OptionsA, giving a value from 0 to 127.
	/// </summary>
	internal int ExtractOptionBits()
	{
		return OptionsA >> 16 & 0x7F;
	}

	internal void SetOptionBits(int bits)
	{
		// -8323073 is ~0x7F0000, so bits 16 to 22 are cleared first; for bits = 5 the field then
		// becomes 0x50000.
		OptionsA &= -8323073;
		// The value is shifted in unmasked, so bits = 128 sets 0x800000, the bit FlagBitA24 reads.
		OptionsA |= bits << 16;
	}

	/// <summary>
	/// Inverted on bit 0x800000, which sits just above the 7-bit field.
	/// </summary>
	public bool FlagBitA24()
	{
		return (OptionsA & 0x800000) == 0;
	}

	public void SetFlagBitA24(bool value)
	{
		if (value)
		{
			OptionsA &= -8388609;
		}
		else
		{
			OptionsA |= 8388608;
		}
	}

	/// <summary>
	/// True means bit 0x1000000 is set.
	/// </summary>
	internal bool FlagBitA25()
	{
		return (OptionsA & 0x1000000) != 0;
	}

	internal void SetFlagBitA25(bool value)
	{
		if (value)
		{
			OptionsA |= 16777216;
		}
		else
		{
			OptionsA &= -16777217;
		}
	}

	/// <summary>
	/// Inverted on bit 0x2000000.
	/// </summary>
	internal bool FlagBitA26()
	{
		return (OptionsA & 0x2000000) == 0;
	}

	internal void SetFlagBitA26(bool value)
	{
		if (value)
		{
			OptionsA &= -33554433;
		}
		else
		{
			OptionsA |= 33554432;
		}
	}

	internal bool FlagBitA27()
	{
		return (OptionsA & 0x4000000) != 0;
	}

	internal void SetFlagBitA27(bool value)
	{
		if (value)
		{
			OptionsA |= 67108864;
		}
		else
		{
			OptionsA &= -67108865;
		}
	}

	internal bool FlagBitA28()
	{
		return (OptionsA & 0x8000000) != 0;
	}

	internal void SetFlagBitA28(bool value)
	{
		if (value)
		{
			OptionsA |= 134217728;
		}
		else
		{
			OptionsA &= -134217729;
		}
	}

	internal bool FlagBitA29()
	{
		return (OptionsA & 0x10000000) != 0;
	}

	internal void SetFlagBitA29(bool value)
	{
		if (value)
		{
			OptionsA |= 268435456;
		}
		else
		{
			OptionsA &= -268435457;
		}
	}

	internal bool FlagBitA30()
	{
		return (OptionsA & 0x20000000) != 0;
	}

	internal void SetFlagBitA30(bool value)
	{
		if (value)
		{
			OptionsA |= 536870912;
		}
		else
		{
			OptionsA &= -536870913;
		}
	}

	internal bool FlagBitA31()
	{
		return (OptionsA & 0x40000000) != 0;
	}

	internal void SetFlagBitA31(bool value)
	{
		if (value)
		{
			OptionsA |= 1073741824;
		}
		else
		{
			OptionsA &= -1073741825;
		}
	}

	/// <summary>
	/// The unsigned mask widens the test to long, so the sign bit 0x80000000 is checked without
	/// overflow.
	/// </summary>
	internal bool FlagBitA32()
	{
		return (OptionsA & 0x80000000u) != 0;
	}

	internal void SetFlagBitA32(bool value)
	{
		if (value)
		{
			// int.MinValue is the lone sign bit, and int.MaxValue is its complement.
			OptionsA |= int.MinValue;
		}
		else
		{
			OptionsA &= int.MaxValue;
		}
	}

	/// <summary>
	/// FlagBitB1 to FlagBitB3 read bits 0x1 to 0x4 of OptionsB; bit 0x8 holds the print order.
	/// </summary>
	internal bool FlagBitB1()
	{
		return (OptionsB & 1) != 0;
	}

	internal void SetFlagBitB1(bool value)
	{
		if (value)
		{
			OptionsB |= 1;
		}
		else
		{
			OptionsB &= -2;
		}
	}

	internal bool FlagBitB2()
	{
		return (OptionsB & 2) != 0;
	}

	internal void SetFlagBitB2(bool value)
	{
		if (value)
		{
			OptionsB |= 2;
		}
		else
		{
			OptionsB &= -3;
		}
	}

	internal bool FlagBitB3()
	{
		return (OptionsB & 4) != 0;
	}

	internal void SetFlagBitB3(bool value)
	{
		if (value)
		{
			OptionsB |= 4;
		}
		else
		{
			OptionsB &= -5;
		}
	}

	/// <summary>
	/// Bit 8 of OptionsB: clear means DownThenOver, set means OverThenDown.
	/// </summary>
	internal PrintOrderType GetPrintOrder()
	{
		if ((OptionsB & 8) == 0)
		{
			return PrintOrderType.DownThenOver;
		}
		return PrintOrderType.OverThenDown;
	}

	internal void SetPrintOrder(PrintOrderType order)
	{
		// Any order other than OverThenDown clears the bit, so it reads back as DownThenOver.
		if (order == PrintOrderType.OverThenDown)
		{
			OptionsB |= 8;
		}
		else
		{
			OptionsB &= -9;
		}
	}

	internal bool FlagBitB5()
	{
		return (OptionsB & 0x10) != 0;
	}

	internal void SetFlagBitB5(bool value)
	{
		if (value)
		{
			OptionsB |= 16;
		}
		else
		{
			OptionsB &= -17;
		}
	}

	internal bool FlagBitB6()
	{
		return (OptionsB & 0x20) != 0;
	}

	internal void SetFlagBitB6(bool value)
	{
		if (value)
		{
			OptionsB |= 32;
		}
		else
		{
			OptionsB &= -33;
		}
	}

	internal bool FlagBitB7()
	{
		return (OptionsB & 0x40) != 0;
	}

	internal void SetFlagBitB7(bool value)
	{
		if (value)
		{
			OptionsB |= 64;
		}
		else
		{
			OptionsB &= -65;
		}
	}

	/// <summary>
	/// Bit 0x80 of OptionsB; CopyFormatFlags copies it together with ShowGridlines and FlagBitB10.
	/// </summary>
	internal bool UseAutoFormat()
	{
		return (OptionsB & 0x80) != 0;
	}

	internal void SetUseAutoFormat(bool value)
	{
		if (value)
		{
			OptionsB |= 128;
		}
		else
		{
			OptionsB &= -129;
		}
	}

	internal bool FlagBitB10()
	{
		return (OptionsB & 0x200) != 0;
	}

	internal void SetFlagBitB10(bool value)
	{
		if (value)
		{
			OptionsB |= 512;
		}
		else
		{
			OptionsB &= -513;
		}
	}

	internal bool FlagBitB11()
	{
		return (OptionsB & 0x400) != 0;
	}

	internal void SetFlagBitB11(bool value)
	{
		if (value)
		{
			OptionsB |= 1024;
		}
		else
		{
			OptionsB &= -1025;
		}
	}

	internal bool FlagBitB12()
	{
		return (OptionsB & 0x800) != 0;
	}

	internal void SetFlagBitB12(bool value)
	{
		if (value)
		{
			OptionsB |= 2048;
		}
		else
		{
			OptionsB &= -2049;
		}
	}

	internal bool FlagBitB13()
	{
		return (OptionsB & 0x1000) != 0;
	}

	internal void SetFlagBitB13(bool value)
	{
		if (value)
		{
			OptionsB |= 4096;
		}
		else
		{
			OptionsB &= -4097;
		}
	}

	internal bool FlagBitB14()
	{
		return (OptionsB & 0x2000) != 0;
	}

	internal void SetFlagBitB14(bool value)
	{
		if (value)
		{
			OptionsB |= 8192;
		}
		else
		{
			OptionsB &= -8193;
		}
	}

	internal bool FlagBitB15()
	{
		return (OptionsB & 0x4000) != 0;
	}

	internal void SetFlagBitB15(bool value)
	{
		if (value)
		{
			OptionsB |= 16384;
		}
		else
		{
			OptionsB &= -16385;
		}
	}

	internal bool FlagBitB16()
	{
		return (OptionsB & 0x8000) != 0;
	}

	internal void SetFlagBitB16(bool value)
	{
		if (value)
		{
			OptionsB |= 32768;
		}
		else
		{
			OptionsB &= -32769;
		}
	}

	/// <summary>
	/// FlagBitB17 through FlagBitB28 read true when their bit is set, unlike the inverted B29 to
	/// B32.
	/// </summary>
	internal bool FlagBitB17()
	{
		return (OptionsB & 0x10000) != 0;
	}

	internal void SetFlagBitB17(bool value)
	{
		if (value)
		{
			OptionsB |= 65536;
		}
		else
		{
			OptionsB &= -65537;
		}
	}

	internal bool FlagBitB18()
	{
		return (OptionsB & 0x20000) != 0;
	}

	internal void SetFlagBitB18(bool value)
	{
		if (value)
		{
			OptionsB |= 131072;
		}
		else
		{
			OptionsB &= -131073;
		}
	}

	internal bool FlagBitB19()
	{
		return (OptionsB & 0x40000) != 0;
	}

	internal void SetFlagBitB19(bool value)
	{
		if (value)
		{
			OptionsB |= 262144;
		}
		else
		{
			OptionsB &= -262145;
		}
	}

	internal bool FlagBitB20()
	{
		return (OptionsB & 0x80000) != 0;
	}

	internal void SetFlagBitB20(bool value)
	{
		if (value)
		{
			OptionsB |= 524288;
		}
		else
		{
			OptionsB &= -524289;
		}
	}

	internal bool FlagBitB21()
	{
		return (OptionsB & 0x100000) != 0;
	}

	internal void SetFlagBitB21(bool value)
	{
		if (value)
		{
			OptionsB |= 1048576;
		}
		else
		{
			OptionsB &= -1048577;
		}
	}

	internal bool FlagBitB22()
	{
		return (OptionsB & 0x200000) != 0;
	}

	internal void SetFlagBitB22(bool value)
	{
		if (value)
		{
			OptionsB |= 2097152;
		}
		else
		{
			OptionsB &= -2097153;
		}
	}

	internal bool FlagBitB23()
	{
		return (OptionsB & 0x400000) != 0;
	}

	internal void SetFlagBitB23(bool value)
	{
		if (value)
		{
			OptionsB |= 4194304;
		}
		else
		{
			OptionsB &= -4194305;
		}
	}

	internal bool FlagBitB25()
	{
		return (OptionsB & 0x1000000) != 0;
	}

	internal void SetFlagBitB25(bool value)
	{
		if (value)
		{
			OptionsB |= 16777216;
		}
		else
		{
			OptionsB &= -16777217;
		}
	}

	/// <summary>
	/// Bit 0x2000000 of OptionsB, also copied by CopyFormatFlags.
	/// </summary>
	internal bool ShowGridlines()
	{
		return (OptionsB & 0x2000000) != 0;
	}

	internal void SetShowGridlines(bool value)
	{
		if (value)
		{
			OptionsB |= 33554432;
		}
		else
		{
			OptionsB &= -33554433;
		}
	}

	internal bool FlagBitB27()
	{
		return (OptionsB & 0x4000000) != 0;
	}

	internal void SetFlagBitB27(bool value)
	{
		if (value)
		{
			OptionsB |= 67108864;
		}
		else
		{
			OptionsB &= -67108865;
		}
	}

	internal bool FlagBitB28()
	{
		return (OptionsB & 0x8000000) != 0;
	}

	internal void SetFlagBitB28(bool value)
	{
		if (value)
		{
			OptionsB |= 134217728;
		}
		else
		{
			OptionsB &= -134217729;
		}
	}

	/// <summary>
	/// FlagBitB29 to FlagBitB32 are all inverted: true means the bit is clear.
	/// </summary>
	internal bool FlagBitB29()
	{
		return (OptionsB & 0x10000000) == 0;
	}

	internal void SetFlagBitB29(bool value)
	{
		if (value)
		{
			OptionsB &= -268435457;
		}
		else
		{
			OptionsB |= 268435456;
		}
	}

	internal bool FlagBitB30()
	{
		return (OptionsB & 0x20000000) == 0;
	}

	internal void SetFlagBitB30(bool value)
	{
		if (value)
		{
			OptionsB &= -536870913;
		}
		else
		{
			OptionsB |= 536870912;
		}
	}

	internal bool FlagBitB31()
	{
		return (OptionsB & 0x40000000) == 0;
	}

	internal void SetFlagBitB31(bool value)
	{
		if (value)
		{
			OptionsB &= -1073741825;
		}
		else
		{
			OptionsB |= 1073741824;
		}
	}

	internal bool FlagBitB32()
	{
		// int.MinValue is bit 31, so this is true whenever OptionsB is non-negative.
		return (OptionsB & int.MinValue) == 0;
	}

	internal void SetFlagBitB32(bool value)
	{
		if (value)
		{
			OptionsB &= int.MaxValue;
		}
		else
		{
			OptionsB |= int.MinValue;
		}
	}

	/// <summary>
	/// OptionsC starts at 2 from the constructor, so FlagBitC2 is true on a new instance and
	/// FlagBitC1 is false.
	/// </summary>
	internal bool FlagBitC1()
	{
		return (OptionsC & 1) != 0;
	}

	internal void SetFlagBitC1(bool value)
	{
		if (value)
		{
			OptionsC |= 1;
		}
		else
		{
			OptionsC &= -2;
		}
	}

	internal bool FlagBitC2()
	{
		return (OptionsC & 2) != 0;
	}

	internal void SetFlagBitC2(bool value)
	{
		if (value)
		{
			OptionsC |= 2;
		}
		else
		{
			OptionsC &= -3;
		}
	}

	internal bool FlagBitC3()
	{
		return (OptionsC & 4) != 0;
	}

	internal void SetFlagBitC3(bool value)
	{
		if (value)
		{
			OptionsC |= 4;
		}
		else
		{
			OptionsC &= -5;
		}
	}

	internal bool FlagBitC4()
	{
		return (OptionsC & 8) != 0;
	}

	internal void SetFlagBitC4(bool value)
	{
		if (value)
		{
			OptionsC |= 8;
		}
		else
		{
			OptionsC &= -9;
		}
	}

	/// <summary>
	/// Reads bit 4, the same bit as FlagBitC3 but inverted, so the two always return opposite
	/// values.
	/// </summary>
	internal bool FlagBitC5()
	{
		return (OptionsC & 4) == 0;
	}

	/// <summary>
	/// Setting this true clears bit 4, which also turns FlagBitC3 false.
	/// </summary>
	internal void SetFlagBitC5(bool value)
	{
		if (value)
		{
			OptionsC &= -5;
		}
		else
		{
			OptionsC |= 4;
		}
	}

	internal bool FlagBitC6()
	{
		return (OptionsC & 0x10) != 0;
	}

	internal void SetFlagBitC6(bool value)
	{
		if (value)
		{
			OptionsC |= 16;
		}
		else
		{
			OptionsC &= -17;
		}
	}

	internal bool FlagBitC9()
	{
		return (OptionsC & 0x100) != 0;
	}

	internal void SetFlagBitC9(bool value)
	{
		if (value)
		{
			OptionsC |= 256;
		}
		else
		{
			OptionsC &= -257;
		}
	}

	internal bool FlagBitC10()
	{
		return (OptionsC & 0x200) != 0;
	}

	internal void SetFlagBitC10(bool value)
	{
		if (value)
		{
			OptionsC |= 512;
		}
		else
		{
			OptionsC &= -513;
		}
	}

	internal bool FlagBitC11()
	{
		return (OptionsC & 0x400) != 0;
	}

	internal void SetFlagBitC11(bool value)
	{
		if (value)
		{
			OptionsC |= 1024;
		}
		else
		{
			OptionsC &= -1025;
		}
	}

	internal bool FlagBitC12()
	{
		return (OptionsC & 0x800) != 0;
	}

	internal void SetFlagBitC12(bool value)
	{
		if (value)
		{
			OptionsC |= 2048;
		}
		else
		{
			OptionsC &= -2049;
		}
	}

	internal bool FlagBitC13()
	{
		return (OptionsC & 0x1000) != 0;
	}

	internal void SetFlagBitC13(bool value)
	{
		if (value)
		{
			OptionsC |= 4096;
		}
		else
		{
			OptionsC &= -4097;
		}
	}

	internal bool FlagBitC14()
	{
		return (OptionsC & 0x2000) != 0;
	}

	internal void SetFlagBitC14(bool value)
	{
		if (value)
		{
			OptionsC |= 8192;
		}
		else
		{
			OptionsC &= -8193;
		}
	}

	/// <summary>
	/// FlagBitC17 and FlagBitC18 are inverted on bits 0x10000 and 0x20000, both inside the range
	/// HasHighOptions tests.
	/// </summary>
	internal bool FlagBitC17()
	{
		return (OptionsC & 0x10000) == 0;
	}

	internal void SetFlagBitC17(bool value)
	{
		if (value)
		{
			OptionsC &= -65537;
		}
		else
		{
			OptionsC |= 65536;
		}
	}

	internal bool FlagBitC18()
	{
		return (OptionsC & 0x20000) == 0;
	}

	internal void SetFlagBitC18(bool value)
	{
		if (value)
		{
			OptionsC &= -131073;
		}
		else
		{
			OptionsC |= 131072;
		}
	}

	/// <summary>
	/// Bit 0x40000 of OptionsC, not inverted, and also inside the range HasHighOptions tests.
	/// </summary>
	internal bool FlagBitC19()
	{
		return (OptionsC & 0x40000) != 0;
	}

	internal void SetFlagBitC19(bool value)
	{
		if (value)
		{
			OptionsC |= 262144;
		}
		else
		{
			OptionsC &= -262145;
		}
	}

	/// <summary>
	/// Clears the table's custom style flag before storing the new auto format type.
	/// </summary>
	internal void ApplyAutoFormat(PivotTable table, PivotTableAutoFormatType type)
	{
		table.IsCustomStyled = false;
		AutoFormatType = type;
	}

	internal PivotTableAutoFormatType GetAutoFormatType()
	{
		return AutoFormatType;
	}

	/// <summary>
	/// Copies only the auto format type and three OptionsB bits, leaving every other bit of this
	/// instance as it was.
	/// </summary>
	internal void CopyFormatFlags(PivotTableFormatting source)
	{
		AutoFormatType = source.AutoFormatType;
		SetUseAutoFormat(source.UseAutoFormat());
		SetShowGridlines(source.ShowGridlines());
		SetFlagBitB10(source.FlagBitB10());
	}

	/// <summary>
	/// Copies every field except BinaryRecords by assignment; Name is kept when the options ask to
	/// keep the destination name.
	/// </summary>
	internal void CopyFrom(PivotTableFormatting source, CopyOptions options)
	{
		Suffix = source.Suffix;
		TextB = source.TextB;
		IntValue = source.IntValue;
		AutoFormatType = source.AutoFormatType;
		Caption = source.Caption;
		// Any other NameCopyMode value overwrites Name with the source's value.
		if (options.NameCopyMode != CopyMode.KeepDestinationName)
		{
			Name = source.Name;
		}
		DefaultCaption = source.DefaultCaption;
		ShortValueA = source.ShortValueA;
		// The three option words are copied whole, so every flag and the 7-bit field follow the
		// source.
		OptionsA = source.OptionsA;
		OptionsB = source.OptionsB;
		OptionsC = source.OptionsC;
		TextF = source.TextF;
		Owner = source.Owner;
		TextG = source.TextG;
		TextH = source.TextH;
		IndentA = source.IndentA;
		IndentC = source.IndentC;
		IndentB = source.IndentB;
		Footer = source.Footer;
		Header = source.Header;
		TextA = source.TextA;
		ShortValueB = source.ShortValueB;
		TextC = source.TextC;
		TextD = source.TextD;
		TextE = source.TextE;
		// Returning here leaves this instance's own BinaryRecords untouched when the source has
		// none.
		if (source.BinaryRecords == null || source.BinaryRecords.Count <= 0)
		{
			return;
		}
		// A fresh list is created, so records already held here are replaced, not merged.
		BinaryRecords = new ArrayList();
		// Each element is cast to byte[] and copied into a new array, so later edits to the source
		// arrays do not reach this copy.
		foreach (byte[] item in source.BinaryRecords)
		{
			byte[] array = new byte[item.Length];
			System.Array.Copy(item, array, array.Length);
			BinaryRecords.Add(array);
		}
	}
}
