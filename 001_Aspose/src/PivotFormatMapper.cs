/// <summary>
/// Maps numeric pivot codes to pivot-table settings: auto-format codes become
/// PivotTableAutoFormatType values, and function codes 2 through 12 become either a
/// ConsolidationFunction or a name read from StringTable. A separate check tells whether an
/// auto-format type's numeric value falls in a fixed range. The static methods share no state and
/// need no call order, and ToConsolidationFunction and ToFunctionName read the same function-code
/// numbering. The public constructor holds nothing, so instances add no behaviour.
/// </summary>
internal sealed class PivotFormatMapper {
    public PivotFormatMapper() {
    }
    internal static bool IsRecognizedFormat(Aspose.Cells.Pivot.PivotTableAutoFormatType autoFormatType) {
        // Subtracting 2 and casting to uint accepts only values 2 through 11 in one comparison,
        // because anything below 2 wraps to a huge unsigned number. For example, 1 gives
        // 4294967295 and is rejected, 11 gives 9 and passes, and 12 gives 10 and fails.
        if ((uint)((int)autoFormatType - 2) <= 9u) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Codes 2 through 12 each map to one function, and any other code, including 0, 1 or
    /// negatives, returns the caller's defaultFunction unchanged.
    /// </summary>
    internal static Aspose.Cells.ConsolidationFunction ToConsolidationFunction(int functionCode, Aspose.Cells.ConsolidationFunction defaultFunction) {
        switch (functionCode) {
        case 2:
            return Aspose.Cells.ConsolidationFunction.Sum;
        case 3:
            return Aspose.Cells.ConsolidationFunction.Count;
        case 4:
            return Aspose.Cells.ConsolidationFunction.CountNums;
        case 5:
            return Aspose.Cells.ConsolidationFunction.Average;
        case 6:
            return Aspose.Cells.ConsolidationFunction.Max;
        case 7:
            return Aspose.Cells.ConsolidationFunction.Min;
        case 8:
            return Aspose.Cells.ConsolidationFunction.Product;
        case 9:
            return Aspose.Cells.ConsolidationFunction.StdDev;
        case 10:
            return Aspose.Cells.ConsolidationFunction.StdDevp;
        case 11:
            return Aspose.Cells.ConsolidationFunction.Var;
        case 12:
            return Aspose.Cells.ConsolidationFunction.Varp;
        default:
            return defaultFunction;
        }
    }
    /// <summary>
    /// This uses the same code numbering as ToConsolidationFunction but returns null rather than a
    /// default for unknown codes, so callers must handle null. Codes 3 and 4 look up the same
    /// StringTable key even though they map to Count and CountNums above.
    /// </summary>
    internal static string ToFunctionName(int functionCode) {
        switch (functionCode) {
        case 2:
            return StringTable.xjd(-301406484);
        case 3:
            return StringTable.xjd(-301406502);
        case 4:
            return StringTable.xjd(-301406502);
        case 5:
            return StringTable.xjd(-301340356);
        case 6:
            return StringTable.xjd(-301406506);
        case 7:
            return StringTable.xjd(-301406516);
        case 8:
            return StringTable.xjd(-301225612);
        case 9:
            return StringTable.xjd(-301183424);
        case 10:
            return StringTable.xjd(-301183053);
        case 11:
            return StringTable.xjd(-301406714);
        case 12:
            return StringTable.xjd(-301406596);
        default:
            return null;
        }
    }
    /// <summary>
    /// Codes 4096 to 4105 give Report1 to Report10 in order, and 4106 to 4115 give Table1 to
    /// Table10, so 4100 yields Report5 and 4110 yields Table5.
    /// </summary>
    internal static Aspose.Cells.Pivot.PivotTableAutoFormatType ToAutoFormatType(ushort formatCode) {
        switch (formatCode) {
        case 4096:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Report1;
        case 4097:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Report2;
        case 4098:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Report3;
        case 4099:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Report4;
        case 4100:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Report5;
        case 4101:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Report6;
        case 4102:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Report7;
        case 4103:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Report8;
        case 4104:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Report9;
        case 4105:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Report10;
        case 4106:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Table1;
        case 4107:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Table2;
        case 4108:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Table3;
        case 4109:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Table4;
        case 4110:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Table5;
        case 4111:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Table6;
        case 4112:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Table7;
        case 4113:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Table8;
        case 4114:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Table9;
        case 4115:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Table10;
        // Only 4117 produces None; 4116 and every unlisted code fall back to Classic.
        case 4117:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.None;
        case 4116:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Classic;
        default:
            return Aspose.Cells.Pivot.PivotTableAutoFormatType.Classic;
        }
    }
}
