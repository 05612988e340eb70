/// <summary>
/// Builds fixed-layout byte payloads for one record tag, either for a conditional formatting rule
/// or for a short record that carries a sheet index.
/// </summary>
internal sealed class BiffFormatRecord : TaggedBlock
{
    internal BiffFormatRecord()
    {
        SetTag(2171);
    }

    /// <summary>
    /// The buffer is 43 bytes, plus ComputeSize() when formulas are present. After two leading
    /// bytes, the fields start at offset 16: entry index (16-17), adnt (18-19), an operator byte
    /// (20, OperatorType.None unless the rule is CellValue), the type code (21) and cfgy (22-23).
    /// Next come a flag byte (24) that always holds 1, with 2 added for StopIfTrue, and a
    /// formula-present byte (25). The formula block and the type-specific data follow.
    /// </summary>
    internal void SerializeFormatCondition(FormatConditionEntry entry)
    {
        Aspose.Cells.FormatCondition condition = entry.adns;
        int length = 18;
        length += 8;
        if (entry.valueList != null)
        {
            length += entry.ComputeSize();
        }
        length += 17;
        SetSize((short)length);
        Data = new byte[length];
        Data[0] = 123;
        Data[1] = 8;
        int offset = 12;
        offset += 4;
        System.Array.Copy(System.BitConverter.GetBytes((short)entry.index), 0, Data, offset, 2);
        offset += 2;
        System.Array.Copy(System.BitConverter.GetBytes((short)entry.adnt), 0, Data, offset, 2);
        offset += 2;
        Data[offset] = FormatIconRecord.bbym((condition.Type == Aspose.Cells.FormatConditionType.CellValue) ? condition.Operator : Aspose.Cells.OperatorType.None);
        offset++;
        Data[offset] = (byte)ConditionalFormatWriter3.GetConditionTypeCode(condition);
        offset++;
        System.Array.Copy(System.BitConverter.GetBytes((ushort)condition.cfgy), 0, Data, offset, 2);
        offset += 2;
        Data[offset] = 1;
        if (condition.StopIfTrue)
        {
            Data[offset] |= 2;
        }
        offset++;
        if (entry.valueList != null)
        {
            Data[offset] = 1;
            offset++;
            offset = ConditionalFormatWriter3.WriteFormulaBlock(entry.formulaData, entry.valueList, Data, offset);
        }
        else
        {
            offset++;
        }
        offset = ConditionalFormatWriter3.WriteConditionTypeData(condition, Data, offset);
    }

    internal void SerializeIndex(int sheetIndex)
    {
        SetSize(18);
        Data = new byte[GetSize()];
        Data[0] = 123;
        Data[1] = 8;
        Data[12] = 1;
        System.Array.Copy(System.BitConverter.GetBytes((ushort)sheetIndex), 0, Data, 16, 2);
    }
}
