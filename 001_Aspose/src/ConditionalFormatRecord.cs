/// <summary>
/// Builds a conditional-format value record in syg. The 24-byte body holds the value-type code, a
/// number, flag bytes and the formula length. In extended mode it follows a header; otherwise the
/// formula bytes follow it. A formula that is only one numeric constant is folded into the number
/// field and dropped.
/// </summary>
internal sealed class ConditionalFormatRecord : RecordBase
{
	internal ConditionalFormatRecord(Aspose.Cells.ConditionalFormattingValue value, bool extended)
	{
		syh = extended ? 1050 : 471;
		byte[] formula;
		FormulaTokenReader reader;
		int size, offset;
		double number;
		FormulaHeaderReader header = null;
		formula = value.ccxr();
		number = 0;
		if (formula != null)
		{
			reader = new FormulaRecordReader();
			reader.WriteBytes(formula, 0, -1);
			// Token 31 is read as a double and token 30 as a 16-bit integer; either one becomes
			// the number field.
			if (reader.PeekToken() == 31)
			{
				number = reader.ReadDouble();
				if (!reader.HasMoreTokens())
				{
					// A lone constant is written as the number alone.
					formula = null;
				}
			}
			else if (reader.PeekToken() == 30)
			{
				number = reader.ReadUInt16Token();
				if (!reader.HasMoreTokens())
				{
					formula = null;
				}
			}
		}
		size = 24;
		offset = 0;
		if (extended)
		{
			header = new FormulaHeaderReader(value);
			size += header.baqa();
			syg = new byte[size];
			offset = header.bapy(syg, 0);
		}
		else
		{
			if (formula != null)
			{
				size += formula.Length;
			}
			syg = new byte[size];
		}
		ValueConverter.WriteInt32(syg, offset, FormatCodeConverter.ConditionValueTypeToCode(value.Type));
		ValueConverter.WriteDouble(syg, offset + 4, number);
		// Offsets 12 and 16 both get 1 when IsGTE; otherwise they stay 0 from the new array.
		if (value.IsGTE)
		{
			syg[offset + 12] = 1;
			syg[offset + 16] = 1;
		}
		if (formula != null)
		{
			ValueConverter.WriteInt32(syg, offset + 20, formula.Length);
			// In extended mode only the length is written. The formula bytes are copied at offset
			// 24 only in the plain layout, where size already counts them.
			if (!extended)
			{
				System.Buffer.BlockCopy(formula, 0, syg, 24, formula.Length);
			}
		}
	}
}
