/*
 * Fills the record buffer syg from a custom or auto filter condition. Byte 0 tags the value kind
 * and byte 1 holds the operator code. Numbers, booleans and error codes sit at offset 2, while
 * strings are written further on. The constructor fixes syh at 174, and each Write method replaces
 * the whole buffer.
 */
using System;
using Aspose.Cells;

internal sealed class FilterRecordBuilder : RecordBase
{
	internal FilterRecordBuilder()
	{
		this.syh = 174;
		return;
	}

	internal void WriteCustomFilter(CustomFilter cfilter)
	{
		// The base length is 10 bytes, and a string adds 2 bytes per char plus 4. For example,
		// "ab" gives 10 + 4 + 4 = 18.
		int n = 10;
		byte op = FormatCodeConverter.FilterOperatorToCode(cfilter.cdaw());
		object val = cfilter.cdax();
		if (val != null)
		{
			switch (Type.GetTypeCode(val.GetType()))
			{
			case TypeCode.String:
				{
					string str = (string)val;
					n = n + str.Length * 2 + 4;
					this.syg = new byte[n];
					this.syg[0] = 6;
					int offset = 10;
					offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, str);
					break;
				}
			case TypeCode.Boolean:
				{
					this.syg = new byte[n];
					this.syg[0] = 8;
					if ((bool)val)
					{
						this.syg[2] = 1;
					}
					break;
				}
			case TypeCode.Int32:
			case TypeCode.Double:
			{
				this.syg = new byte[n];
				this.syg[0] = 4;
				// Int32 values are widened to double, so both number kinds share the 8-byte form
				// in bytes 2 to 9.
				Array.Copy(BitConverter.GetBytes(Convert.ToDouble(val)), 0, this.syg, 2, 8);
				break;
			}
			default:
				{
					this.syg = new byte[n];
					break;
				}
			}
			this.syg[1] = op;
			return;
		}
		// With no value the buffer is 10 zero bytes and no operator byte is set.
		this.syg = new byte[n];
	}

	internal void WriteAutoFilter(AutoFilter autoFilter, FilterOperatorType filterOperator, bool stringFlag, object val)
	{
		int n = 12;
		// A null value returns early. Only Equal and NotEqual get tag and operator bytes; any
		// other operator leaves all 12 bytes zero.
		if (val == null)
		{
			this.syg = new byte[n];
			if (filterOperator == FilterOperatorType.Equal)
			{
				this.syg[0] = 12;
				this.syg[1] = 2;
			}
			else if (filterOperator == FilterOperatorType.NotEqual)
			{
				this.syg[0] = 14;
				this.syg[1] = 5;
			}
			return;
		}
		switch (Type.GetTypeCode(val.GetType()))
		{
		case TypeCode.Int32:
		{
			this.syg = new byte[n];
			this.syg[0] = 4;
			int val2 = (int)val;
			Array.Copy(BitConverter.GetBytes((double)val2), 0, this.syg, 2, 8);
			break;
		}
		case TypeCode.Double:
		{
			this.syg = new byte[n];
			this.syg[0] = 4;
			Array.Copy(BitConverter.GetBytes((double)val), 0, this.syg, 2, 8);
			break;
		}
		case TypeCode.Boolean:
		{
			this.syg = new byte[n];
			this.syg[0] = 8;
			if ((bool)val)
			{
				this.syg[2] = 1;
			}
			break;
		}
		case TypeCode.String:
		{
			string valStr = (string)val;
			// A string starting with '#' that matches a listed error text is stored as one code
			// byte at offset 2, with the tag byte left 0. Any other string is written as text.
			if (valStr.Length > 0 && valStr[0] == '#')
			{
				switch (valStr)
				{
				case "#DIV/0!":
					this.syg = new byte[n];
					this.syg[2] = 7;
					break;
				case "#N/A":
					this.syg = new byte[n];
					this.syg[2] = 42;
					break;
				case "#NAME?":
					this.syg = new byte[n];
					this.syg[2] = 29;
					break;
				case "#NULL!":
					this.syg = new byte[n];
					this.syg[2] = 0;
					break;
				case "#NUM!":
					this.syg = new byte[n];
					this.syg[2] = 36;
					break;
				case "#REF!":
					this.syg = new byte[n];
					this.syg[2] = 23;
					break;
				case "#VALUE!":
					this.syg = new byte[n];
					this.syg[2] = 15;
					break;
				default:
					// Here the string starts at offset 4. For example, "ab" gives 12 + 4 + 4 = 20
					// bytes.
					n += 4 + valStr.Length * 2;
					this.syg = new byte[n];
					this.syg[0] = 6;
					if (stringFlag)
					{
						this.syg[2] = 1;
					}
					int offset2 = 4;
					offset2 = BinaryRecordCodec.WriteEmptyableString(this.syg, offset2, valStr);
					break;
				}
			}
			else
			{
				n += 4 + valStr.Length * 2;
				this.syg = new byte[n];
				this.syg[0] = 6;
				if (stringFlag)
				{
					this.syg[2] = 1;
				}
				int offset = 4;
				offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, valStr);
			}
			break;
		}
		default:
		{
			this.syg = new byte[n];
			break;
		}
		}
		// Operators not listed here leave byte 1 at zero.
		switch (filterOperator)
		{
		case FilterOperatorType.LessThan:
			this.syg[1] = 1;
			break;
		case FilterOperatorType.Equal:
			this.syg[1] = 2;
			break;
		case FilterOperatorType.LessOrEqual:
			this.syg[1] = 3;
			break;
		case FilterOperatorType.GreaterThan:
			this.syg[1] = 4;
			break;
		case FilterOperatorType.NotEqual:
			this.syg[1] = 5;
			break;
		case FilterOperatorType.GreaterOrEqual:
			this.syg[1] = 6;
			break;
		}
	}
}
