/*
 * Builds the body of a record tagged 433 from a FormatConditionEntry. The body holds a type byte,
 * an operator code and two 16-bit formula lengths, then the entry's formula data or six zero
 * bytes, then one or two formula bodies with their first two bytes dropped.
 */
using System;


internal sealed class FormatIconRecord : TaggedBlock
{
	internal FormatIconRecord()
	{
		SetTag(433);
	}

	internal void Build(FormatConditionEntry entry)
	{
		Aspose.Cells.FormatCondition condition = entry.adns;
		int size = ((entry.formulaData == null) ? 12 : (entry.formulaData.GetSize() + 6));
		Aspose.Cells.FormatConditionType conditionType = condition.cfgr;
		Aspose.Cells.OperatorType operatorType = condition.cfgq;
		byte[] formula = null;
		// Raw data, when present, replaces the condition's formula and forces the Expression type,
		// and Expression always uses operator None.
		if (entry.rawData != null)
		{
			conditionType = Aspose.Cells.FormatConditionType.Expression;
			formula = entry.rawData;
		}
		else
		{
			formula = condition.cfhj();
		}
		if (conditionType == Aspose.Cells.FormatConditionType.Expression)
		{
			operatorType = Aspose.Cells.OperatorType.None;
		}
		// Example: no formula data and a 10-byte formula give 12 + 8 = 20, which is 6 fixed bytes,
		// 6 zero bytes and 8 formula bytes.
		size += formula.Length - 2;
		int firstLength = formula.Length - 2;
		int secondLength = 0;
		// A second formula counts only for a CellValue condition with Between or NotBetween and a
		// non-null cfhl(); the same test guards its copy below.
		if (conditionType == Aspose.Cells.FormatConditionType.CellValue && condition.cfhl() != null && (operatorType == Aspose.Cells.OperatorType.Between || operatorType == Aspose.Cells.OperatorType.NotBetween))
		{
			size += condition.cfhl().Length - 2;
			secondLength = condition.cfhl().Length - 2;
		}
		SetSize((short)size);
		Data = new byte[GetSize()];
		int offset = 0;
		// Types other than CellValue and Expression leave the type byte at 0.
		switch (conditionType)
		{
		case Aspose.Cells.FormatConditionType.CellValue:
			Data[offset] = 1;
			break;
		case Aspose.Cells.FormatConditionType.Expression:
			Data[offset] = 2;
			break;
		}
		Data[offset + 1] = ToOperatorCode(operatorType);
		offset += 2;
		// BitConverter follows the machine's byte order.
		Array.Copy(BitConverter.GetBytes((short)firstLength), 0, Data, offset, 2);
		Array.Copy(BitConverter.GetBytes((short)secondLength), 0, Data, offset + 2, 2);
		offset += 4;
		if (entry.formulaData != null)
		{
			Array.Copy(entry.formulaData.GetData(), 0, Data, offset, entry.formulaData.GetSize());
			offset += entry.formulaData.GetSize();
		}
		else
		{
			offset += 6;
		}
		Array.Copy(formula, 2, Data, offset, formula.Length - 2);
		offset += formula.Length - 2;
		if (conditionType == Aspose.Cells.FormatConditionType.CellValue && condition.cfhl() != null && (operatorType == Aspose.Cells.OperatorType.Between || operatorType == Aspose.Cells.OperatorType.NotBetween))
		{
			byte[] second = condition.cfhl();
			Array.Copy(second, 2, Data, offset, second.Length - 2);
			offset += second.Length - 2;
		}
	}

	/// <summary>
	/// Maps Between through LessOrEqual to 1 through 8; None and any other operator give 0.
	/// </summary>
	internal static byte ToOperatorCode(Aspose.Cells.OperatorType operatorType)
	{
		switch (operatorType)
		{
		case Aspose.Cells.OperatorType.Between:
			return 1;
		case Aspose.Cells.OperatorType.NotBetween:
			return 2;
		case Aspose.Cells.OperatorType.Equal:
			return 3;
		case Aspose.Cells.OperatorType.NotEqual:
			return 4;
		case Aspose.Cells.OperatorType.GreaterThan:
			return 5;
		case Aspose.Cells.OperatorType.LessThan:
			return 6;
		case Aspose.Cells.OperatorType.GreaterOrEqual:
			return 7;
		case Aspose.Cells.OperatorType.LessOrEqual:
			return 8;
		default:
			return 0;
		}
	}
}
