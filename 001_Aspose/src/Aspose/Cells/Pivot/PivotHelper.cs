/*
 * Converts numeric pivot codes read from a file into enum values and names, and classifies
 * auto-format types. The class holds only static switch lookups with no shared state, so its
 * methods can be called in any order. The two function-code methods accept the same code range,
 * 0x0002 to 0x000C.
 */
namespace Aspose.Cells.Pivot
{
    class PivotHelper
    {
        /// <summary>
        /// True only for Report1 through Report10; every Table, Classic or None value returns
        /// false.
        /// </summary>
        internal static bool IsReport(PivotTableAutoFormatType type)
        {
            switch (type)
            {
                case PivotTableAutoFormatType.Report1:
                case PivotTableAutoFormatType.Report2:
                case PivotTableAutoFormatType.Report3:
                case PivotTableAutoFormatType.Report4:
                case PivotTableAutoFormatType.Report5:
                case PivotTableAutoFormatType.Report6:
                case PivotTableAutoFormatType.Report7:
                case PivotTableAutoFormatType.Report8:
                case PivotTableAutoFormatType.Report9:
                case PivotTableAutoFormatType.Report10:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Codes 0x0002 to 0x000C map in order to Sum, Count, CountNums, Average, Max, Min,
        /// Product, StdDev, StdDevp, Var and Varp. Any other code returns the passed-in function
        /// unchanged, so type 0 with Sum as the fallback gives Sum.
        /// </summary>
        internal static ConsolidationFunction GetSxliFunction(int type, ConsolidationFunction function)
        {
            switch (type)
            {
                case 0x0002:
                    return ConsolidationFunction.Sum;
                case 0x0003:
                    return ConsolidationFunction.Count;
                case 0x0004:
                    return ConsolidationFunction.CountNums;
                case 0x0005:
                    return ConsolidationFunction.Average;
                case 0x0006:
                    return ConsolidationFunction.Max;
                case 0x0007:
                    return ConsolidationFunction.Min;
                case 0x0008:
                    return ConsolidationFunction.Product;
                case 0x0009:
                    return ConsolidationFunction.StdDev;
                case 0x000A:
                    return ConsolidationFunction.StdDevp;
                case 0x000B:
                    return ConsolidationFunction.Var;
                case 0x000C:
                    return ConsolidationFunction.Varp;
                default:
                    return function;
            }
        }
        /// <summary>
        /// Uses the same code table as GetSxliFunction, but code 0x0004 returns "Count", the same
        /// as 0x0003, while GetSxliFunction maps 0x0004 to CountNums. Codes outside 0x0002 to
        /// 0x000C return null, so callers must handle a missing name.
        /// </summary>
        internal static string GetSxliFunctionName(int type)
        {
            switch (type)
            {
                case 0x0002:
                    return "Sum";
                case 0x0003:
                    return "Count";
                case 0x0004:
                    return "Count";
                case 0x0005:
                    return "Average";
                case 0x0006:
                    return "Max";
                case 0x0007:
                    return "Min";
                case 0x0008:
                    return "Product";
                case 0x0009:
                    return "StdDev";
                case 0x000A:
                    return "StdDevp";
                case 0x000B:
                    return "Var";
                case 0x000C:
                    return "Varp";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Codes 0x1000 to 0x1009 map in order to Report1 to Report10, and 0x100a to 0x1013 to
        /// Table1 to Table10; for example, 0x100c gives Table3. Code 0x1014 gives Classic and
        /// 0x1015 gives None. Every other value also falls back to Classic, so an unknown code
        /// cannot be told apart from 0x1014.
        /// </summary>
        internal static PivotTableAutoFormatType PivotTableFormatValueToType(ushort type)
        {

            switch (type)
            {
                case 0x1000:
                    return PivotTableAutoFormatType.Report1;
                case 0x1001:
                    return PivotTableAutoFormatType.Report2;
                case 0x1002:
                    return PivotTableAutoFormatType.Report3;
                case 0x1003:
                    return PivotTableAutoFormatType.Report4;
                case 0x1004:
                    return PivotTableAutoFormatType.Report5;
                case 0x1005:
                    return PivotTableAutoFormatType.Report6;
                case 0x1006:
                    return PivotTableAutoFormatType.Report7;
                case 0x1007:
                    return PivotTableAutoFormatType.Report8;
                case 0x1008:
                    return PivotTableAutoFormatType.Report9;
                case 0x1009:
                    return PivotTableAutoFormatType.Report10;
                case 0x100a:
                    return PivotTableAutoFormatType.Table1;
                case 0x100b:
                    return PivotTableAutoFormatType.Table2;
                case 0x100c:
                    return PivotTableAutoFormatType.Table3;
                case 0x100d:
                    return PivotTableAutoFormatType.Table4;
                case 0x100e:
                    return PivotTableAutoFormatType.Table5;
                case 0x100f:
                    return PivotTableAutoFormatType.Table6;
                case 0x1010:
                    return PivotTableAutoFormatType.Table7;
                case 0x1011:
                    return PivotTableAutoFormatType.Table8;
                case 0x1012:
                    return PivotTableAutoFormatType.Table9;
                case 0x1013:
                    return PivotTableAutoFormatType.Table10;
                case 0x1015:
                    return PivotTableAutoFormatType.None;
                case 0x1014:
                    return PivotTableAutoFormatType.Classic;
                default:
                    return PivotTableAutoFormatType.Classic;
            }
        }

    }
}
