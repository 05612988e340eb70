/*
 * Builds the byte payload of record type 463 from one FormatCondition. SerializeCondition sizes
 * the buffer as 42 fixed bytes, plus a text field, plus two optional byte blocks from cfhj and
 * cfhl. It sets a type code at offset 0, a subtype at offset 4 and a per-type byte at 16, then two
 * ints at 8 and 12. It also writes a flag byte at 28 and the first four bytes of each block at 30
 * and 34. Finally it writes the text from offset 42, followed by both blocks in full.
 */
using System;
using Aspose.Cells;

internal sealed class ConditionalFormatWriter : RecordBase
{
	internal ConditionalFormatWriter()
	{
		// Sets the record type kept in syh; SerializeCondition fills the payload array syg.
		syh = 463;
	}

	internal void SerializeCondition(FormatCondition condition)
	{
		FormatConditionType type = condition.Type;
		int num = 42;
		byte[] array = condition.cfhj();
		byte[] array2 = condition.cfhl();
		if (array != null)
		{
			num += array.Length;
		}
		if (array2 != null)
		{
			num += array2.Length;
		}
		string text = null;
		// Only condition types other than CellValue carry text.
		if (type != FormatConditionType.CellValue)
		{
			text = condition.Text;
		}
		if (text != null)
		{
			// The reserve is 4 bytes plus two per character, so "abc" adds 10 bytes and no text
			// adds 4.
			num += 4 + text.Length * 2;
		}
		else
		{
			num += 4;
		}
		syg = new byte[num];
		switch (type)
		{
		case FormatConditionType.Top10:
			syg[0] = 5;
			syg[4] = 5;
			// The byte cast keeps only the low eight bits of the rank.
			syg[16] = (byte)condition.Top10.Rank;
			break;
		case FormatConditionType.Expression:
			syg[0] = 2;
			syg[4] = 0;
			break;
		case FormatConditionType.CellValue:
			syg[0] = 1;
			syg[4] = 0;
			syg[16] = (byte)FormatCodeConverter.OperatorToCode(condition.Operator);
			break;
		case FormatConditionType.ColorScale:
			syg[0] = 3;
			syg[4] = 2;
			break;
		case FormatConditionType.DataBar:
			syg[0] = 4;
			syg[4] = 3;
			break;
		case FormatConditionType.IconSet:
			syg[0] = 6;
			syg[4] = 4;
			break;
		case FormatConditionType.AboveAverage:
		{
			AboveAverage aboveAverage = condition.AboveAverage;
			// The first four bytes of StdDev's encoding go to offset 16 for every above-average
			// variant.
			Array.Copy(BitConverter.GetBytes(aboveAverage.StdDev), 0, syg, 16, 4);
			if (aboveAverage.IsAboveAverage)
			{
				// The subtype is 25 for above, 29 for above or equal, 26 for below, and 30 for
				// below or equal.
				if (aboveAverage.IsEqualAverage)
				{
					syg[0] = 2;
					syg[4] = 29;
				}
				else
				{
					syg[0] = 2;
					syg[4] = 25;
				}
			}
			else if (aboveAverage.IsEqualAverage)
			{
				syg[0] = 2;
				syg[4] = 30;
			}
			else
			{
				syg[0] = 2;
				syg[4] = 26;
			}
			break;
		}
		case FormatConditionType.UniqueValues:
			syg[0] = 2;
			syg[4] = 7;
			break;
		case FormatConditionType.ContainsText:
			// All four text tests share subtype 8, and byte 16 picks between them with 0 to 3.
			syg[0] = 2;
			syg[4] = 8;
			syg[16] = 0;
			break;
		case FormatConditionType.NotContainsText:
			syg[0] = 2;
			syg[4] = 8;
			syg[16] = 1;
			break;
		case FormatConditionType.BeginsWith:
			syg[0] = 2;
			syg[4] = 8;
			syg[16] = 2;
			break;
		case FormatConditionType.EndsWith:
			syg[0] = 2;
			syg[4] = 8;
			syg[16] = 3;
			break;
		case FormatConditionType.ContainsBlanks:
			syg[0] = 2;
			syg[4] = 9;
			break;
		case FormatConditionType.ContainsErrors:
			syg[0] = 2;
			syg[4] = 11;
			break;
		case FormatConditionType.NotContainsBlanks:
			syg[0] = 2;
			syg[4] = 10;
			break;
		case FormatConditionType.NotContainsErrors:
			syg[0] = 2;
			syg[4] = 12;
			break;
		case FormatConditionType.DuplicateValues:
			syg[0] = 2;
			syg[4] = 27;
			break;
		case FormatConditionType.TimePeriod:
			switch (condition.TimePeriod)
			{
			case TimePeriodType.Today:
				syg[0] = 2;
				syg[4] = 15;
				break;
			case TimePeriodType.Tomorrow:
				syg[0] = 2;
				syg[4] = 16;
				break;
			case TimePeriodType.Yesterday:
				syg[0] = 2;
				syg[4] = 17;
				break;
			case TimePeriodType.Last7Days:
				syg[0] = 2;
				syg[4] = 18;
				break;
			case TimePeriodType.LastMonth:
				syg[0] = 2;
				syg[4] = 19;
				break;
			case TimePeriodType.NextMonth:
				syg[0] = 2;
				syg[4] = 20;
				break;
			case TimePeriodType.ThisWeek:
				syg[0] = 2;
				syg[4] = 21;
				break;
			case TimePeriodType.NextWeek:
				syg[0] = 2;
				syg[4] = 22;
				break;
			case TimePeriodType.LastWeek:
				syg[0] = 2;
				syg[4] = 23;
				break;
			case TimePeriodType.ThisMonth:
				syg[0] = 2;
				syg[4] = 24;
				break;
			// An unrecognised period falls back to the code used for Today, 15.
			default:
				syg[0] = 2;
				syg[4] = 15;
				break;
			}
			break;
		}
		// These run after the switch, so every type gets them; a type missing from the switch
		// leaves offsets 0 and 4 at zero.
		Array.Copy(BitConverter.GetBytes(condition.cfho()), 0, syg, 8, 4);
		Array.Copy(BitConverter.GetBytes(condition.cfgy), 0, syg, 12, 4);
		// Flag bits are 2 for StopIfTrue, 8 for bottom and 0x10 for percent, so stop plus percent
		// gives 0x12.
		byte b = 0;
		if (condition.StopIfTrue)
		{
			b = (byte)(b | 2);
		}
		if (condition.Top10 != null && condition.Top10.IsBottom)
		{
			b = (byte)(b | 8);
		}
		if (condition.Top10 != null && condition.Top10.IsPercent)
		{
			b = (byte)(b | 0x10);
		}
		syg[28] = b;
		if (array != null)
		{
			// Four bytes are copied here unconditionally, so a block shorter than four bytes makes
			// Array.Copy throw ArgumentException.
			Array.Copy(array, 0, syg, 30, 4);
		}
		if (array2 != null)
		{
			Array.Copy(array2, 0, syg, 34, 4);
		}
		int num2 = 42;
		// WriteNullableString returns the next free offset, where the two blocks are appended.
		num2 = BinaryRecordCodec.WriteNullableString(syg, num2, text);
		if (array != null)
		{
			Array.Copy(array, 0, syg, num2, array.Length);
			num2 += array.Length;
		}
		if (array2 != null)
		{
			Array.Copy(array2, 0, syg, num2, array2.Length);
			num2 += array2.Length;
		}
	}
}
