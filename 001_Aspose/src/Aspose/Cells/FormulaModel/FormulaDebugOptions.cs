/*
 * Holds the debug settings read by formula calculation: an on/off switch, a trace mode packed into
 * one flag byte, the sheet, row and column to trace, a validator with a baseline workbook, and a
 * writer for log lines. Each public Trace method replaces the whole flag byte, so modes never
 * combine, and resets StartTraceStackSize to -1. The internal predicates report a cell or table
 * trace as pending while its calculation bit is set and the start bit is clear; InTrace sets or
 * clears the start bit and EndTrace clears the calculation bit. Static helpers print arrays of
 * doubles or compare them with cell values, writing to the console.
 */
using Aspose.Cells.CellsSs;
using System;
using System.IO;
using System.Text;
using Aspose.Cells.FormulaModel.Tokens;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// 公式计算时一些调试选项
    /// </summary>
    public class FormulaDebugOptions
    {
        /// <summary>
        /// Bits of mTraceFlag; the public Trace methods assign fixed combinations of them.
        /// </summary>
        private const byte FlagRecord = 0x01;
        private const byte FlagSpecificCell = 0x02;
        private const byte FlagTableFormula = 0x04;
        private const byte FlagCircular = 0x08;
        private const byte FlagCalculation = 0x10;
        private const byte FlagStart = 0x20;

        /// <summary>
        /// Starts from PalDebugUtil.DebugEnabled() rather than false.
        /// </summary>
        internal bool Debug = PalDebugUtil.DebugEnabled();

        /// <summary>
        /// 是否启用调试功能
        /// </summary>
        public bool EnableDebug
        {
            get { return Debug; }
            set { Debug = value; }
        }

        /// <summary>
        /// 设置检查接口
        /// </summary>
        public void SetTraceChecker(ICalculationValidator checker)
        {
            TraceChecker = checker;
        }
        /// <summary>
        /// 设置用于和 TraceChecker 比较的数据
        /// </summary>
        public void SetTraceBase(Workbook wb)
        {
            TraceBase = wb;
        }
        /// <summary>
        /// 设置输出
        /// </summary>
        public void SetOut(TextWriter o)
        {
            this.Out = o;
        }
        internal void Log(String msg)
        {
            // Writes to the console writer unless SetOut replaced it; after SetOut(null) this
            // throws NullReferenceException.
            Out.WriteLine(msg);
        }
        internal bool IsTraceCircular 
        {
            get { return (mTraceFlag & FlagCircular) != 0; }
        }
        internal bool ToTraceSpec
        {
            // Masks three bits and requires exactly SpecificCell and Calculation: after
            // TraceCalculation(sheet, row, column) the flag is 0x12 and this is true; once InTrace
            // is set it becomes 0x32 and this turns false.
            get { return (mTraceFlag & (FlagStart | FlagSpecificCell | FlagCalculation)) == (FlagSpecificCell | FlagCalculation); }
        }
        internal bool ToTraceTable
        {
            get { return (mTraceFlag & (FlagStart | FlagTableFormula | FlagCalculation)) == (FlagTableFormula | FlagCalculation); }
        }
        internal void EndTrace()
        {
            // Only the calculation bit is cleared, so ToTraceSpec and ToTraceTable become false
            // while the other bits stay.
            mTraceFlag = (byte)(mTraceFlag & ~FlagCalculation);
        }
        internal bool InTrace
        {
            get { return (mTraceFlag & FlagStart) != 0; }
            set
            {
                if (value) mTraceFlag |= FlagStart;
                else mTraceFlag = (byte)(mTraceFlag & ~FlagStart);
            }         
        }

        /// <summary>
        /// 调试整个计算过程
        /// </summary>
        public void TraceCalculation()
        {
            // The start bit is set directly, giving 0x31, so ToTraceSpec and ToTraceTable stay
            // false in this mode.
            mTraceFlag = (FlagStart | FlagCalculation | FlagRecord);
            StartTraceStackSize = -1;   //不能自动确定调试开始点
        }
        /// <summary>
        /// 调试检查出循环引用的过程
        /// </summary>
        public void TraceCircular()
        {
            // Only the circular bit is set, so IsTraceCircular is the only predicate that reports
            // true.
            mTraceFlag = FlagCircular;
            StartTraceStackSize = -1;   //不能自动确定调试开始点
        }
        /// <summary>
        /// 调试某个单元格
        /// </summary>
        public void TraceCalculation(int sheet, int row, int column)
        {
            mTraceFlag = (FlagSpecificCell | FlagCalculation);
            TraceSheet = sheet;
            TraceRow = row;
            TraceColumn = column;
            StartTraceStackSize = -1;   //不能自动确定调试开始点
        }
        /// <summary>
        /// 调试某个单元格
        /// </summary>
        public void TraceCalculation(int sheet, string cell)
        {
            mTraceFlag = (FlagSpecificCell | FlagCalculation);
            TraceSheet = sheet;
            // The cell name is parsed straight into TraceRow and TraceColumn.
            CellsHelper.CellNameToIndex(cell, out TraceRow, out TraceColumn);
            StartTraceStackSize = -1;   //不能自动确定调试开始点
        }

        /// <summary>
        /// 调试数表公式
        /// </summary>
        public void TraceTableFormula(int sheet, int row, int column)
        {
            mTraceFlag = (FlagTableFormula | FlagCalculation);
            TraceSheet = sheet;
            TraceRow = row;
            TraceColumn = column;
            StartTraceStackSize = -1;   //不能自动确定调试开始点
        }

        private byte mTraceFlag = 0;

        internal int StartTraceStackSize = -1;
        internal int TraceSheet = -1;
        internal int TraceRow = -1;
        internal int TraceColumn = -1;

        internal StringBuilder TraceInfoHeader = new StringBuilder();

        [CXXRawPointerMember]
        internal ICalculationValidator TraceChecker = CalculationValidatorDefault.Instance;
        [CXXRawPointerMember]
        internal Workbook TraceBase = null;
        private TextWriter Out = PalSystem.GetConsoleWriter();

        /// <summary>
        /// Writes to Console, not to Out: one line per row, each value in 15-digit exponent form
        /// followed by a comma.
        /// </summary>
        internal static void PrintArray(double[][] vals)
        {
            for (int i = 0; i < vals.Length; i++)
            {
                double[] row = vals[i];
                foreach (double d in row)
                {
                    Console.Write(PalFormatter.DoubleTo15DigitsE(d) + ",");
                }
                Console.WriteLine();
            }
        }

        /// <summary>
        /// Compares vals[i][j] with the cell at startRow + i, startCol + j, skipping null rows and
        /// allowing rows of different lengths. Each mismatch prints one line: the cell is missing,
        /// not numeric, or not exactly equal, since doubles are compared with != and no tolerance.
        /// </summary>
        internal static void VerifyData(Cells cells, int startRow, int startCol, double[][] vals)
        {
            for (int i = 0; i < vals.Length; i++)
            {
                double[] row = vals[i];
                if (row == null) continue;
                for (int j = 0; j < row.Length; j++)
                {
                    Cell cel = cells.CheckCell(startRow + i, startCol + j);
                    StringBuilder error = null;
                    if (cel == null)
                    {
                        error = new StringBuilder(64);
                        CellsHelper.CellIndexToName(error, startRow + i, startCol + j);
                        error.Append(" is empty, value in array is " + row[j].ToString());
                    }
                    else
                    {
                        if (!cel.CellData.IsNumericValue())
                        {
                            error = new StringBuilder(64);
                            error.Append(cel);
                            error.Append(" is not numeric, value in array is " + row[j].ToString());
                        }
                        else
                        {
                            if (row[j] != cel.DoubleValue)
                            {
                                error = new StringBuilder(64);
                                error.Append(cel);
                                error.Append(" is not equal to value in array is " + row[j].ToString());
                            }
                        }
                    }
                    if (error != null)
                    {
                        Console.WriteLine(error.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Compares the array transposed: vals[j][i] goes to the cell at startRow + i, startCol +
        /// j, so with vals {{1,2,3},{4,5,6}} starting at row 0, column 0 the cell in row 0, column
        /// 1 is checked against 4. The width comes from vals[0].Length, so vals must be non-empty
        /// and every row at least that long.
        /// </summary>
        internal static void VerifyTransposeData(Cells cells, int startRow, int startCol, double[][] vals)
        {
            for (int i = 0, len = vals[0].Length; i < len; i++)
            {
                for (int j = 0; j < vals.Length; j++)
                {
                    Cell cel = cells.CheckCell(startRow + i, startCol + j);
                    StringBuilder error = null;
                    if (cel == null)
                    {
                        error = new StringBuilder(64);
                        CellsHelper.CellIndexToName(error, startRow + i, startCol + j);
                        error.Append(" is empty, value in array is " + vals[j][i].ToString());
                    }
                    else
                    {
                        if (!cel.CellData.IsNumericValue())
                        {
                            error = new StringBuilder(64);
                            error.Append(cel);
                            error.Append(" is not numeric, value in array is " + vals[j][i].ToString());
                        }
                        else
                        {
                            if (vals[j][i] != cel.DoubleValue)
                            {
                                error = new StringBuilder(64);
                                error.Append(cel);
                                error.Append(" is not equal to value in array is " + vals[j][i].ToString());
                            }
                        }
                    }
                    if (error != null)
                    {
                        Console.WriteLine(error.ToString());
                    }
                }
            }
        }
    }
}
