/*
 * Builds the binary body of a tagged block with tag 158 and a base size of 24, describing the
 * filter on one column. Serialize writes the base block and then, when one was loaded, a second
 * criteria block. ApplyFilter picks the layout by filter type. Custom filters, top-10 filters, and
 * multiple-value filters with no values or with one or two plain string values go through
 * ApplyCriteria. ApplyCriteria first grows the size for any trailing text, then allocates Data and
 * fills up to two condition slots through WriteCondition. Every other case writes a fixed 24-byte
 * body, and multiple-value filters also load an AutoFilterRecord2.
 */
using System;
using System.Text;
using Aspose.Cells;

internal sealed class AutoFilterRecord : TaggedBlock
{
	/// <summary>
	/// Second block that Serialize writes right after this one. ApplyFilter clears it first and
	/// sets it only for multiple-value filters that the two-slot layout cannot hold.
	/// </summary>
	internal AutoFilterRecord2 ColumnCriteria;

	internal AutoFilterRecord()
	{
		// The 24-byte base size is the fixed part only; ApplyCriteria adds to it for text values
		// before Data is allocated.
		SetTag(158);
		SetSize(24);
	}

	internal override void Serialize(BinaryStreamWriter writer)
	{
		// The base block goes out first, so the optional criteria block always follows it in the
		// stream.
		base.Serialize(writer);
		if (ColumnCriteria != null)
		{
			ColumnCriteria.Serialize(writer);
		}
	}

	[BoolFlag(true)]
	internal void ApplyFilter(FilterColumn column)
	{
		// Cleared so that criteria loaded for an earlier column are not written again when this
		// column takes another path.
		ColumnCriteria = null;
		switch (column.FilterType)
		{
		case FilterType.CustomFilters:
		case FilterType.Top10:
			ApplyCriteria(new FilterColumnState(column));
			return;
		case FilterType.ColorFilter:
			break;
		case FilterType.MultipleFilters:
		{
			FilterValueCollection filterValues = column.FilterValues;
			// A filter with no values still goes through the condition encoding.
			if (filterValues.Count < 1)
			{
				ApplyCriteria(new FilterColumnState(column));
				return;
			}
			switch (filterValues.Count)
			{
			case 0:
				ApplyCriteria(new FilterColumnState(column));
				return;
			case 1:
				// One string value without blank matching fits one condition. A non-string value,
				// or MatchBlank set, falls through to the separate criteria block.
				if (!filterValues.MatchBlank && filterValues[0].ValueType == FilterValueType.IsString)
				{
					ApplyCriteria(new FilterColumnState(column));
					return;
				}
				break;
			case 2:
				// Two string values without blank matching fit the two condition slots; three or
				// more values always end up in ColumnCriteria.
				if (!filterValues.MatchBlank && filterValues[0].ValueType == FilterValueType.IsString && filterValues[1].ValueType == FilterValueType.IsString)
				{
					ApplyCriteria(new FilterColumnState(column));
					return;
				}
				break;
			}
			ColumnCriteria = new AutoFilterRecord2();
			ColumnCriteria.LoadFilter(column);
			break;
		}
		}
		// Reached for ColorFilter, for multiple-value filters stored in ColumnCriteria and for any
		// type not listed above. Only the column index and the fixed bytes are set, and the rest
		// stays zero.
		Data = new byte[GetSize()];
		// The cast keeps only the low 8 bits, so a FieldIndex of 256 is written as 0.
		Data[0] = (byte)column.FieldIndex;
		Data[2] = 1;
		Data[5] = 2;
		Data[12] = 40;
		Data[13] = 64;
	}

	[BoolFlag(true)]
	private void ApplyCriteria(FilterColumnState state)
	{
		// -1 means the value is not one of the recognised error texts; such values are written as
		// trailing text instead of an inline code.
		string firstValue = null;
		int firstErrorCode = -1;
		string secondValue = null;
		int secondErrorCode = -1;
		// Top-10 filters skip text sizing, so their record stays at its current size.
		if (!state.IsTop10())
		{
			if (state.FirstOperator != FilterOperatorType.None && state.byam != null && state.byam is string)
			{
				firstValue = (string)state.byam;
				// Only the seven listed error texts become inline codes. Any other text starting
				// with '#' is stored as ordinary text.
				if (firstValue.Length > 0 && firstValue[0] == '#')
				{
					switch (firstValue)
					{
					case "#DIV/0!":
						firstErrorCode = 7;
						break;
					case "#VALUE!":
						firstErrorCode = 15;
						break;
					case "#NAME?":
						firstErrorCode = 29;
						break;
					case "#NULL!":
						firstErrorCode = 0;
						break;
					case "#NUM!":
						firstErrorCode = 36;
						break;
					case "#REF!":
						firstErrorCode = 23;
						break;
					case "#N/A":
						firstErrorCode = 42;
						break;
					default:
						SetSize((short)(GetSize() + (short)(2 * firstValue.Length + 1)));
						break;
					}
				}
				else
				{
					// Each stored text adds one marker byte plus two bytes per UTF-16 char. For
					// example, "abc" adds 7 and turns a 24-byte record into 31.
					SetSize((short)(GetSize() + (short)(2 * firstValue.Length + 1)));
				}
			}
			// The second condition is read from byak and byal and sized the same way as the first.
			if (state.byak != FilterOperatorType.None && state.byal != null && state.byal is string)
			{
				secondValue = (string)state.byal;
				if (secondValue.Length > 0 && secondValue[0] == '#')
				{
					switch (secondValue)
					{
					case "#DIV/0!":
						secondErrorCode = 7;
						break;
					case "#VALUE!":
						secondErrorCode = 15;
						break;
					case "#NAME?":
						secondErrorCode = 29;
						break;
					case "#NULL!":
						secondErrorCode = 0;
						break;
					case "#NUM!":
						secondErrorCode = 36;
						break;
					case "#REF!":
						secondErrorCode = 23;
						break;
					case "#N/A":
						secondErrorCode = 42;
						break;
					default:
						SetSize((short)(GetSize() + (short)(2 * secondValue.Length + 1)));
						break;
					}
				}
				else
				{
					SetSize((short)(GetSize() + (short)(2 * secondValue.Length + 1)));
				}
			}
		}
		// Allocated only after all size growth so that both trailing texts fit.
		Data = new byte[GetSize()];
		Data[0] = (byte)state.ColumnIndex;
		// Bytes 2 and 3 take the first two bytes BitConverter yields for Flags; byte 2 may be
		// overwritten below.
		Array.Copy(BitConverter.GetBytes(state.Flags), 0, Data, 2, 2);
		// A top-10 filter with no first value keeps only the column index and the flags.
		if (!state.IsTop10() || state.byam != null)
		{
			// With no first value, byte 2 becomes 4 and only Equal or NotEqual set the first
			// slot's type byte. Every operator sets byte 5.
			if (state.byam == null)
			{
				Data[2] = 4;
				switch (state.FirstOperator)
				{
				case FilterOperatorType.Equal:
					Data[4] = 12;
					Data[5] = 2;
					break;
				case FilterOperatorType.NotEqual:
					Data[4] = 14;
					Data[5] = 5;
					break;
				default:
					Data[5] = 2;
					break;
				}
			}
			else
			{
				if (state.FirstOperator != FilterOperatorType.None)
				{
					// Condition slots start at offsets 4 and 14, and each spans ten bytes, ending
					// before the trailing text at 24.
					WriteCondition(4, state.FirstOperator, state.byam, firstErrorCode);
				}
				if (state.byak != FilterOperatorType.None)
				{
					WriteCondition(14, state.byak, state.byal, secondErrorCode);
				}
				// Trailing texts follow in condition order. For a first value "ab", byte 24 is the
				// marker, bytes 25 to 28 hold the chars, and a second text starts at 29.
				int offset = 24;
				// Error codes and non-string values already sit inside their slot, so they add no
				// trailing text.
				if (firstErrorCode == -1 && firstValue != null)
				{
					Data[24] = 1;
					Array.Copy(Encoding.Unicode.GetBytes(firstValue), 0, Data, 25, firstValue.Length * 2);
					offset += 1 + firstValue.Length * 2;
				}
				if (secondErrorCode == -1 && secondValue != null)
				{
					Data[offset] = 1;
					Array.Copy(Encoding.Unicode.GetBytes(secondValue), 0, Data, offset + 1, secondValue.Length * 2);
					offset += 1 + secondValue.Length * 2;
				}
			}
		}
	}

	private void WriteCondition(int offset, FilterOperatorType operatorType, object value, int errorCode)
	{
		// The operator code goes in the slot's second byte; None or any unlisted operator leaves
		// it 0.
		switch (operatorType)
		{
		case FilterOperatorType.Equal:
			Data[offset + 1] = 2;
			break;
		case FilterOperatorType.NotEqual:
			Data[offset + 1] = 5;
			break;
		case FilterOperatorType.GreaterThan:
			Data[offset + 1] = 4;
			break;
		case FilterOperatorType.GreaterOrEqual:
			Data[offset + 1] = 6;
			break;
		case FilterOperatorType.LessThan:
			Data[offset + 1] = 1;
			break;
		case FilterOperatorType.LessOrEqual:
			Data[offset + 1] = 3;
			break;
		}
		// Error values share type byte 8 with booleans and differ only in setting the slot's
		// fourth byte to 1.
		if (errorCode != -1)
		{
			Data[offset] = 8;
			Data[offset + 2] = (byte)errorCode;
			Data[offset + 3] = 1;
		}
		else
		{
			// A null value with an operator other than Equal or NotEqual is encoded as a
			// zero-length text.
			if (value == null)
			{
				switch (operatorType)
				{
				case FilterOperatorType.Equal:
					Data[offset] = 12;
					break;
				case FilterOperatorType.NotEqual:
					Data[offset] = 14;
					break;
				default:
					Data[offset] = 6;
					Data[offset + 6] = 0;
					break;
				}
				return;
			}
			// Int32 and Double values both become an 8-byte double from offset+2 through offset+9.
			// Any type not listed here leaves the type byte 0.
			switch (Type.GetTypeCode(value.GetType()))
			{
			case TypeCode.Boolean:
				Data[offset] = 8;
				Data[offset + 2] = (byte)(((bool)value) ? 1 : 0);
				break;
			case TypeCode.Int32:
				Data[offset] = 4;
				Array.Copy(BitConverter.GetBytes((double)(int)value), 0, Data, offset + 2, 8);
				break;
			case TypeCode.Double:
				Data[offset] = 4;
				Array.Copy(BitConverter.GetBytes((double)value), 0, Data, offset + 2, 8);
				break;
			case TypeCode.String:
				Data[offset] = 6;
				// Only the length goes here, truncated to a byte; ApplyCriteria appends the chars
				// after the fixed part.
				Data[offset + 6] = (byte)((string)value).Length;
				break;
			}
		}
	}
}
