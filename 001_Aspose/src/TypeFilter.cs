/// <summary>
/// Matches formula tokens against one function, chosen at construction either by numeric index or,
/// for codes that IsNamedFunction flags, by name with index 255. CloneReader copies both values.
/// </summary>
internal class TypeFilter : PtgTokenReader
{
    private readonly int functionIndex;

    private readonly string functionName;

    internal TypeFilter(FormulaValue value, Aspose.Cells.Workbook workbook, bool flagA, bool flagB, bool flagC)
        : this(value, workbook, flagA, flagB, flagC, IsNamedFunction(value.uvr(), !workbook.cisy()))
    {
    }

    private TypeFilter(FormulaValue value, Aspose.Cells.Workbook workbook, bool flagA, bool flagB, bool flagC, bool byName)
        : base(workbook, flagA, flagB, flagC, byName)
    {
        if (byName)
        {
            functionIndex = 255;
            functionName = FormulaValue.uvv(value.uvq());
        }
        else
        {
            functionIndex = (int)value.uvr();
            functionName = null;
        }
    }

    private TypeFilter(TypeFilter source)
        : base(source)
    {
        functionIndex = source.functionIndex;
        functionName = source.functionName;
    }

    /// <summary>
    /// USER_DEFINED is always named, and codes with bit 15 set never are. Other codes count as
    /// named above 476 when useLowerLimit is set, which happens when workbook.cisy() is false, and
    /// above 485 otherwise. So code 480 is named only under the lower limit.
    /// </summary>
    private static bool IsNamedFunction(WorksheetFunctionCode code, bool useLowerLimit) {
        if (code == WorksheetFunctionCode.USER_DEFINED) {
            return true;
        }
        if ((code & (WorksheetFunctionCode)32768) != 0) {
            return false;
        }
        return (int)code > (useLowerLimit ? 476 : 485);
    }

    internal override PtgTokenReader CloneReader()
    {
        return new TypeFilter(this);
    }

    protected override bool MatchCell(int index)
    {
        return functionIndex == index;
    }

    protected override bool MatchSheet(int index)
    {
        return functionIndex == index;
    }

    protected override bool MatchName(string name)
    {
        // Accepts an equal name through bfha, or, when the stored name is shorter, compares it
        // with the name converted by FormulaValue.uvv.
        return StringHelper.bfha(functionName, name) || functionName.Length < name.Length && StringHelper.bfha(functionName, FormulaValue.uvv(name));
    }
}
