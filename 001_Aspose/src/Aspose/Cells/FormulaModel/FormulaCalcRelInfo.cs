/*
 * Holds the per-evaluation context for calculating formulas: the current sheet, its cells and
 * external-sheet reference, flags for array, dynamic-array and shared-formula evaluation, and a
 * FormulaRelCache that copies of this object share. The Process entry points wrap each unit of
 * work (a formula cell, a token range, a node, an array head, a result to store) in a small
 * processor object and run it through ProcessThrowableCalculation, which routes the calculation
 * exceptions to that processor's hooks. When recursion gets too deep, processors that accept stack
 * overflow drain the cache's pending cell stack through CalculateStack and then finish or retry
 * their work. ProcessArrayHeader, ProcessSetValue and ProcessEngine push the cell's key onto the
 * cache stack before running. Their processors pop it on success and in their ignored-error, skip
 * and denotation hooks. Helpers also convert dates with the workbook's 1904 setting, resolve cells
 * from keys and write debug traces.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Metadata;
using System;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaCalcRelInfo : FormulaBaseRelInfo
    {
        /// <summary>
        /// The Cells of the current Sheet, set together with Sheet, SheetIndex and ExternalSheet by
        /// ResetSheet; the workbook and cache-only constructors leave it unset.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Cells Cells;

        /// <summary>
        /// External-sheet entry for the current sheet, or the book-level entry when the context is
        /// built from a workbook or cache alone.
        /// </summary>
        internal ExternalSheet ExternalSheet;

        /// <summary>
        /// Shared calculation state (stacks, options, workbook, reusable build and parse infos);
        /// the copy constructor passes the same instance on, so every copy sees the same stacks.
        /// </summary>
        internal FormulaRelCache Cache;

        /// <summary>
        /// Drops the sheet references and disposes the Cache held by this instance.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Cells = null;
            ExternalSheet = null;
            if (Cache != null)
            {
                Cache.Dispose();
                Cache = null;
            }
        }

        /// <summary>
        /// Set to true by each Process entry point that starts a cell calculation and by
        /// CalculateStack before each popped cell.
        /// </summary>
        internal bool IsRoot = true;

        internal bool IsArrayFormula = false;

        internal bool IsDynamicArray = false;

        internal bool IsSharedFormula = false;

        internal bool CacheForShare = false;

        internal bool IsArrayRootWrapper = false;

        internal bool Require15Digits = false;

        internal bool OnCellChange = false;

        internal bool InCriteriaCaching = false;

        /// <summary>
        /// Area of the array or range formula being evaluated; Empty means none, a chart owner sets
        /// Origin and GetInstanceForArrayMode fills in the base cell.
        /// </summary>
        internal CellArea RangeFormulaArea = CellArea.Empty;

        /// <summary>
        /// Directions in which a shared wrapper cache may be reused; ResetShareableDimensionType
        /// recomputes it from RangeFormulaArea.
        /// </summary>
        internal ShareableDimensionType SharedWrapperCacheType = ShareableDimensionType.None;

        /// <summary>
        /// Index of the current sheet, -1 until a ResetSheet call; ResetSheet(int) compares against
        /// it to skip redundant switches.
        /// </summary>
        internal int SheetIndex = -1;

        /// <summary>
        /// Builds a context with no current sheet: the cache is created here and the external sheet
        /// is the book-level one, so Sheet and Cells stay unset until ResetSheet.
        /// </summary>
        public FormulaCalcRelInfo(Workbook workbook, FormulaProcessType procType, CalculationOptions opts)
        {
            Cache = new FormulaRelCache(workbook, procType, opts);
            ExternalSheet = Cache.GetBookExternalSheet();
        }

        /// <summary>
        /// The cache is created first because ResetSheet reads it to look up the sheet's
        /// external-sheet entry.
        /// </summary>
        public FormulaCalcRelInfo(Worksheet sheet, FormulaProcessType procType, CalculationOptions opts)
        {
            Cache = new FormulaRelCache(sheet.InnerWorkbook, procType, opts);
            ResetSheet(sheet);
        }


        /// <summary>
        /// Copies the base state plus the calculation flags and shares the source's Cache and
        /// ExternalSheet; IsRoot, OnCellChange and SharedWrapperCacheType are not copied and keep
        /// their initial values.
        /// </summary>
        public FormulaCalcRelInfo(FormulaCalcRelInfo source)
        {
            Copy(source);
            Cells = source.Cells;
            IsArrayFormula = source.IsArrayFormula;
            IsDynamicArray = source.IsDynamicArray;
            IsSharedFormula = source.IsSharedFormula;
            CacheForShare = source.CacheForShare;
            IsArrayRootWrapper = source.IsArrayRootWrapper;
            Require15Digits = source.Require15Digits;
            RangeFormulaArea = source.RangeFormulaArea;
            SheetIndex = source.SheetIndex;
            ExternalSheet = source.ExternalSheet;
            Cache = source.Cache;
            InCriteriaCaching = source.InCriteriaCaching;
        }

        /// <summary>
        /// Reuses an existing cache, so this context shares stacks and options with every other
        /// holder of that cache.
        /// </summary>
        internal FormulaCalcRelInfo(FormulaRelCache cache)
        {
            Cache = cache;
            ExternalSheet = cache.GetBookExternalSheet();
        }

        internal FormulaCalcRelInfo(Worksheet sheet, FormulaRelCache cache)
        {
            Cache = cache;
            ResetSheet(sheet);
        }

        public override FormulaRelInfoType InfoType => FormulaRelInfoType.Calculate;

        /// <summary>
        /// Formula text is needed only when the cache runs in BuildString mode.
        /// </summary>
        public override bool NeedExpression => Cache.ProcessType == FormulaProcessType.BuildString;

        public override bool IsXlsFormat => Cache.Is2003;

        public override Workbook GetWorkbook()
        {
            return Cache.Workbook;
        }

        public override WorksheetCollection GetWorksheets()
        {
            return Cache.Worksheets;
        }

        /// <summary>
        /// Clears only array and shared-formula state; the sheet binding, Cache, Require15Digits,
        /// IsRoot and InCriteriaCaching keep their values.
        /// </summary>
        public override void ResetToDefault()
        {
            base.ResetToDefault();
            IsArrayFormula = false;
            IsDynamicArray = false;
            IsSharedFormula = false;
            CacheForShare = false;
            RangeFormulaArea = CellArea.Empty;
            IsArrayRootWrapper = false;
            SharedWrapperCacheType = ShareableDimensionType.None;
        }

        /// <summary>
        /// Array mode follows whether the owning cell lies in an array formula.
        /// </summary>
        public override void SetOwner(FormulaCell fc)
        {
            base.SetOwner(fc);
            IsArrayFormula = fc.IsInArrayFormula;
        }

        /// <summary>
        /// Chart data is always evaluated as the root of an array wrapper, anchored at
        /// CellArea.Origin.
        /// </summary>
        public override void SetOwner(Aspose.Cells.Charts.ChartData cd)
        {
            base.SetOwner(cd);
            IsArrayRootWrapper = true;
            IsArrayFormula = true;
            RangeFormulaArea = CellArea.Origin;
        }

        /// <summary>
        /// Returns this instance when it is already in array mode; otherwise returns a copy with
        /// IsArrayFormula set, leaving the caller's flags untouched. For example, with no range
        /// area and the base cell at row 4, column 2, the copy gets a one-cell area at (4, 2); when
        /// an area exists and CacheForShare is set, the copy's sharing type is instead recomputed
        /// from that area.
        /// </summary>
        public FormulaCalcRelInfo GetInstanceForArrayMode()
        {
            if (IsArrayFormula)
            {
                return this;
            }
            FormulaCalcRelInfo tmpRelInfo = new FormulaCalcRelInfo(this);
            tmpRelInfo.IsArrayFormula = true;
            if (RangeFormulaArea.IsEmpty)
            {
                tmpRelInfo.RangeFormulaArea = CellArea.CreateCellArea(BaseRow, (int)BaseColumn);
            }
            else if (CacheForShare)
            {
                tmpRelInfo.ResetShareableDimensionType();
            }
            return tmpRelInfo;
        }

        /// <summary>
        /// Switching is skipped for the same sheet object, so the external sheet and Cells are
        /// looked up again only when the sheet actually changes.
        /// </summary>
        public override void ResetSheet(Worksheet sheet)
        {
            if (sheet == Sheet)
            {
                return;
            }
            Sheet = sheet;
            SheetIndex = sheet.Index;
            ExternalSheet = Cache.GetExternalSheet(SheetIndex);
            this.Cells = sheet.Cells;
        }

        /// <summary>
        /// Same as the Worksheet overload but keyed by index; because SheetIndex starts at -1, the
        /// first call with a valid index always binds.
        /// </summary>
        public void ResetSheet(int sheetIndex)
        {
            if (sheetIndex == SheetIndex)
            {
                return;
            }
            SheetIndex = sheetIndex;
            Sheet = Cache.Worksheets[sheetIndex];
            ExternalSheet = Cache.GetExternalSheet(SheetIndex);
            this.Cells = Sheet.Cells;
        }

        /// <summary>
        /// Derives the reuse direction from the shape of RangeFormulaArea: a single row gives
        /// SharedHorizontally, a single column SharedVertically, anything else All. The row test
        /// runs first, so an area that passes both tests is treated as horizontal.
        /// </summary>
        public void ResetShareableDimensionType() // other type is not changed
        {
            // cacheWrapper is always disabled when building chain.
            if (Cache.BuildChain)
            {
                SharedWrapperCacheType = ShareableDimensionType.None;
                return;
            }
            if (RangeFormulaArea.IsSingleRow) 
            {
                SharedWrapperCacheType = ShareableDimensionType.SharedHorizontally;
            }
            else if (RangeFormulaArea.IsSingleColumn)
            {
                SharedWrapperCacheType = ShareableDimensionType.SharedVertically;
            }
            else
            {
                SharedWrapperCacheType = ShareableDimensionType.All;
            }
        }

        /// <summary>
        /// Treats the values as bit flags: if every bit of the current type is also in origType,
        /// nothing changes; otherwise a current All narrows back to origType and any other type
        /// drops to None.
        /// </summary>
        public void RecoverShareableDimensionType(ShareableDimensionType origType)
        {
            if ((origType & SharedWrapperCacheType) == SharedWrapperCacheType)
            {
                return;
            }
            if (SharedWrapperCacheType == ShareableDimensionType.All)
            {
                SharedWrapperCacheType = origType;
            }
            else
            {
                SharedWrapperCacheType = ShareableDimensionType.None;
            }
        }

        /// <summary>
        /// True when the sheet's CalculatedConsistentWithLotus setting is on, except for
        /// conditional-format owners whose condition type is not Expression, which always get
        /// false.
        /// </summary>
        public bool IsCalculatedConsistentWithLotus()
        {
            return Sheet.CalculatedConsistentWithLotus && !(OwnerType == FormulaOwnerType.FormatCondition && ((FormatCondition)Owner)._type != FormatConditionType.Expression);
        }

        /// <summary>
        /// True only while the context points at the sheet, row and column chosen for tracing in
        /// the debug options.
        /// </summary>
        public bool TraceCurrent => Cache.CalcOptions.DebugOptions.TraceSheet == SheetIndex && Cache.CalcOptions.DebugOptions.TraceRow == BaseRow && Cache.CalcOptions.DebugOptions.TraceColumn == BaseColumn;

        /// <summary>
        /// Returns the single build info stored in the cache, creating it on first use; each get
        /// overwrites it with this context's state and clears IsRC, so a value fetched earlier
        /// reflects whichever context read the property last.
        /// </summary>
        internal FormulaBuildRelInfo FormulaBuildRelInfo
        {
            get
            {
                if (Cache.BuildRelInfo == null)
                {
                    Cache.BuildRelInfo = new FormulaBuildRelInfo(Cache.Workbook, CellsProcessType.Calculating);
                }
                Cache.BuildRelInfo.Copy(this);
                Cache.BuildRelInfo.IsRC = false;
                return Cache.BuildRelInfo;
            }
        }

        /// <summary>
        /// Same lazy, shared pattern as FormulaBuildRelInfo, and it also sets ExceptionForInvalid
        /// back to false on every get, not only at creation.
        /// </summary>
        internal FormulaParseRelInfo FormulaParseRelInfo
        {
            get
            {
                if (Cache.ParseRelInfo == null)
                {
                    Cache.ParseRelInfo = new FormulaParseRelInfo(Cache.Workbook, CellsProcessType.Calculating, exceptionForInvalid: false);
                }
                Cache.ParseRelInfo.Copy(this);
                Cache.ParseRelInfo.IsRC = false;
                Cache.ParseRelInfo.ExceptionForInvalid = false;
                return Cache.ParseRelInfo;
            }
        }

        /// <summary>
        /// Returns a new visitor on each call, chosen by the cache's Is2003 format flag.
        /// </summary>
        internal FormulaTokenVisitor GetFormulaTokenVisitor()
        {
            if (Cache.Is2003)
            {
                return new FormulaTokenVisitor2003();
            }
            return new FormulaTokenVisitor2007();
        }

        /// <summary>
        /// Conversions use the workbook's 1904 date-system flag from the cache, so the same
        /// DateTime gives different serials under the two systems.
        /// </summary>
        internal FormulaCalcNodeDouble ToDoubleNode(DateTime dt)
        {
            return new FormulaCalcNodeDouble(TransformHelper.GetDoubleFromDateTime(dt, Cache.IsDate1904));
        }

        internal double ToDouble(DateTime t)
        {
            return TransformHelper.GetDoubleFromDateTime(t, Cache.IsDate1904);
        }

        /// <summary>
        /// Accepts serials from 0 inclusive up to Cache.MaxDate exclusive; negative values are
        /// rejected.
        /// </summary>
        internal bool ValidDateTime(double d)
        {
            return d >= 0.0 && d < Cache.MaxDate;
        }

        /// <summary>
        /// A serial that NumberHelper treats as zero maps to the cache's ZeroDate rather than going
        /// through the normal conversion.
        /// </summary>
        internal DateTime ToDateTime(double d)
        {
            if (NumberHelper.IsZero(d))
            {
                return Cache.ZeroDate;
            }
            return CellsHelper.GetDateTimeFromDouble(d, Cache.IsDate1904);
        }

        internal string CellName => CellsHelper.CellIndexToName(BaseRow, (int)BaseColumn);

        /// <summary>
        /// Matches only a reference whose first and last sheet both equal SheetIndex and whose
        /// supbook is internal.
        /// </summary>
        internal bool IsCurrent(ExternalSheet es)
        {
            return es.FirstSheet == SheetIndex && es.LastSheet == SheetIndex && Cache.IsInternalSupbook(es.SupbookIndex);
        }

        /// <summary>
        /// Resolves an external-sheet index to a worksheet, returning null when the index is past
        /// the end, when it points at an external workbook, or when it spans more than one sheet.
        /// </summary>
        internal Worksheet GetSheet(int refIndex)
        {
            ExternalSheetCollection externSheets = Cache.Worksheets.ExternSheets;
            if (refIndex >= externSheets.Count)
            {
                return null;
            }
            ExternalSheet externalSheet = externSheets[refIndex];
            if (!Cache.Worksheets.SupbookList[externalSheet.SupbookIndex].IsInternal)
            {
                return null;
            }
            if (externalSheet.FirstSheet != externalSheet.LastSheet)
            {
                return null;
            }
            return Cache.Worksheets[externalSheet.FirstSheet];
        }

        /// <summary>
        /// Drains the cache's pending cell stack in a loop after a
        /// CalculationStackOverflowException has cut recursion short. Each popped key is split into
        /// a sheet index and a formula pool index. Cells whose flag is 2 are skipped; the others
        /// get flag 0 and are calculated with a private copy of this context that switches sheet as
        /// needed. The loop runs at least once and continues while CellStackSize is at least
        /// StackCalcRemainder, decrementing StackNextStop for every pop.
        /// </summary>
        private void CalculateStack()
        {
            FormulaCalcRelInfo relInfo = new FormulaCalcRelInfo(this);
            // ExpandStack is called again whenever a nested overflow occurs, and the latest return
            // value is used to restore NameStackSize at the end.
            int oldNameStackSize = Cache.ExpandStack();
            while (true)
            {
                long key = Cache.PopStackForCalc();
                Worksheet sheet = Cache.Worksheets[FormulaCell.GetSheetFromKey(key)];
                FormulaCell formulaCell = sheet.Cells.FormulaPool[FormulaCell.GetIndexFromKey(key)];
                if (formulaCell.CalculationFlag != 2)
                {
                    formulaCell.CalculationFlag = 0;
                    if (sheet != relInfo.Sheet)
                    {
                        relInfo.ResetSheet(sheet);
                    }
                    try
                    {
                        relInfo.IsRoot = true;
                        // Calculating a popped cell can overflow again; the catch below only
                        // re-expands the name stack, and the loop moves on to the next key.
                        formulaCell.Calculate(relInfo);
                    }
                    catch (CalculationStackOverflowException)
                    {
                        // The name stack should be synchronized with the cell stack.
                        oldNameStackSize = Cache.ExpandStack();
                    }
                }
                Cache.StackNextStop--;
                if (Cache.CellStackSize >= Cache.StackCalcRemainder)
                {
                    continue;
                }
                break;
            }

            // Afterwards the stop marker is reset and the name stack size is set to one more than
            // the value ExpandStack last returned.
            Cache.ResetNextStop();
            Cache.NameStackSize = oldNameStackSize + 1;
        }

        /// <summary>
        /// In chain-building mode the cell is first removed from the leaf pool; the root and
        /// 15-digit flags are reset before the cell is calculated.
        /// </summary>
        internal void ProcessCalculation(FormulaCell fc)
        {
            if (Cache.BuildChain)
            {
                Cells.FormulaPool.LeafPool.OnFormulaRemove(fc);
            }
            IsRoot = true;
            Require15Digits = false;
            ThrowableCalculationCell processor = new ThrowableCalculationCell(fc);
            // This processor does not retry after an overflow: it drains the pending stack through
            // CalculateStack and returns.
            ProcessThrowableCalculation(processor);
        }

        /// <summary>
        /// Evaluates the token bytes from startPos to endPos; after a stack overflow the pending
        /// stack is drained and the conversion is run again.
        /// </summary>
        internal IFormulaCalcNode ProcessCalculation(byte[] formula, int startPos, int endPos)
        {
            ThrowableCalculationBin processor = new ThrowableCalculationBin(formula, startPos, endPos);
            ProcessThrowableCalculation(processor);
            IFormulaCalcNode result = processor.Result;
            return result;
        }

        internal IFormulaCalcNode ProcessCalculation(IFormulaCalcNode rawNode)
        {
            ThrowableCalculationNode processor = new ThrowableCalculationNode(rawNode);
            ProcessThrowableCalculation(processor);
            IFormulaCalcNode result = processor.Result;
            return result;
        }

        /// <summary>
        /// Simple values are returned as they are, without building a processor.
        /// </summary>
        internal IFormulaCalcNode ProcessGetSingleValue(IFormulaCalcNode node)
        {
            if (node.SimpleValue)
            {
                return node;
            }
            ThrowableCalculationSingleValue processor = new ThrowableCalculationSingleValue(node, this);
            ProcessThrowableCalculation(processor);
            IFormulaCalcNode result = processor.Result;
            return result;
        }

        /// <summary>
        /// A simple value short-circuits to the same fixed constant that
        /// ThrowableCalculationDimension returns when an error is ignored.
        /// </summary>
        internal long ProcessGetDimension(IFormulaCalcNode node, int opts)
        {
            if (node.SimpleValue)
            {
                return 4294967297L;
            }
            ThrowableCalculationDimension processor = new ThrowableCalculationDimension(node, opts);
            ProcessThrowableCalculation(processor);
            return processor.Result;
        }

        /// <summary>
        /// Pushes the head cell's key before evaluation; ThrowableCalculationArray pops it on
        /// success and in its ignored-error, skip and denotation hooks.
        /// </summary>
        internal IRangeDataWrapperFormulaNode ProcessArrayHeader(FormulaCell head, IFormulaCalcNode root)
        {
            Cache.PushStack(FormulaCell.ToKey(SheetIndex, head.Index));
            IsRoot = true;
            Require15Digits = false;
            ThrowableCalculationArray processor = new ThrowableCalculationArray(head, root);
            ProcessThrowableCalculation(processor);
            IRangeDataWrapperFormulaNode result = processor.Result;
            return result;
        }

        /// <summary>
        /// Stores a precomputed result for fc, reduced to a single value first, with the cell's key
        /// pushed for the duration.
        /// </summary>
        internal void ProcessSetValue(FormulaCell fc, IFormulaCalcNode result)
        {
            Cache.PushStack(FormulaCell.ToKey(SheetIndex, fc.Index));
            IsRoot = true;
            Require15Digits = false;
            ProcessThrowableCalculation(new ThrowableCalculationSetValue(fc, result));
        }

        /// <summary>
        /// Evaluates fc's tokens through the given visitor and stores the outcome, again with the
        /// cell's key pushed first.
        /// </summary>
        internal void ProcessEngine(FormulaCell fc, FormulaTokenVisitor visitor)
        {
            Cache.PushStack(FormulaCell.ToKey(SheetIndex, fc.Index));
            IsRoot = true;
            Require15Digits = false;
            ProcessThrowableCalculation(new ThrowableCalculationEngine(fc, visitor));
        }

        /// <summary>
        /// Runs a processor and routes each calculation exception to its hooks. A stack overflow is
        /// handled only when the processor's ProcessStackoverflow is true, and OnStackoverflow then
        /// runs after the catch block has exited; otherwise the exception is rethrown. OnCircular
        /// may recover from a circular reference. Denotation exceptions notify the processor and
        /// are still rethrown, while skip exceptions end quietly after OnSkipCalculation.
        /// </summary>
        private void ProcessThrowableCalculation(AbstractCalculationProcessor calc)
        {
            Exception ex = null;
            bool isStackoverflow = false;
            try
            {
                calc.Process(this);
                return;
            }
            catch (CalculationStackOverflowException csoe)
            {
                if (calc.ProcessStackoverflow)
                {
                    isStackoverflow = true;
                }
                else
                {
                    ex = csoe;
                }
            }
            catch (CalculationCircularException cce)
            {
                if (calc.OnCircular(this, cce))
                {
                    return;
                }
                ex = cce;
            }
            catch (CalculationDenotationException cde)
            {
                calc.OnDenotion(this);
                ex = cde;
            }
            catch (CalculationSkipException)
            {
                calc.OnSkipCalculation(this);
                return;
            }
            catch (CellsException ex2)
            {
                // With InnerIgnoreError set, cells exceptions are logged and turned into
                // OnIgnoredError, but an Interrupted code always propagates.
                if (Cache.CalcOptions.InnerIgnoreError && ex2.Code != ExceptionType.Interrupted)
                {
                    Debug(ex2);
                    calc.OnIgnoredError(this);
                    return;
                }
                ex = ex2;
            }
            catch (Exception ex3)
            {
                // Any other exception is either ignored the same way or wrapped in a Formula-type
                // CellsException carrying this context's debug text.
                if (Cache.CalcOptions.InnerIgnoreError)
                {
                    Debug(ex3);
                    calc.OnIgnoredError(this);
                    return;
                }
                PalDebugUtil.Debug(ex3);
                ex = new CellsException(ExceptionType.Formula, BuildDebugInfo(PalDebugUtil.GetMessage(ex3)));
            }
            if (isStackoverflow)
            {
                calc.OnStackoverflow(this);
                return;
            }
            throw ex;
        }

        /// <summary>
        /// Builds a trace-line prefix from the configured header, the sheet index in brackets, the
        /// sheet name and the cell address; for sheet 2 named Data and cell B3 it appends
        /// "[2]Data!B3: ".
        /// </summary>
        internal StringBuilder BuildCalcTraceHeader(FormulaCell fc)
        {
            string text = Cache.CalcOptions.DebugOptions.TraceInfoHeader.ToString();
            StringBuilder msgBuilder = new StringBuilder(text.Length + 128);
            msgBuilder.Append(text);
            msgBuilder.Append('[').Append(PalFormatter.IntToStr(SheetIndex)).Append(']')
                .Append(Sheet.Name)
                .Append('!');
            CellsHelper.CellIndexToName(msgBuilder, fc.CellRow, (int)fc.CellColumn);
            msgBuilder.Append(": ");
            return msgBuilder;
        }

        /// <summary>
        /// Wraps the base info in parentheses. For a cell owner with more than one entry on the
        /// cell stack, it appends the formula on top of the stack: "&lt;-Sheet!Cell" when that
        /// formula lives on another sheet, or "&lt;-Cell" when it is a different formula on this
        /// sheet. Nothing is appended when the top of the stack is the owner itself.
        /// </summary>
        internal override void BuildDebugInfo(StringBuilder sb)
        {
            sb.Append('(');
            BuildBaseInfoMessage(sb);
            if (OwnerType == FormulaOwnerType.Cell && Cache.CellStackSize > 1)
            {
                long num = Cache.CellStack[Cache.CellStackSize - 1];
                int sheetFromKey = FormulaCell.GetSheetFromKey(num);
                if (sheetFromKey != SheetIndex)
                {
                    Worksheet worksheet = Cache.Worksheets[sheetFromKey];
                    sb.Append("<-");
                    sb.Append(worksheet.Name);
                    sb.Append('!');
                    FormulaCell formulaCell = worksheet.Cells.FormulaPool[FormulaCell.GetIndexFromKey(num)];
                    CellsHelper.CellIndexToName(sb, formulaCell.CellRow, (int)formulaCell.CellColumn);
                }
                else
                {
                    int indexFromKey = FormulaCell.GetIndexFromKey(num);
                    if (indexFromKey != ((FormulaCell)Owner).Index)
                    {
                        sb.Append("<-");
                        FormulaCell formulaCell2 = Cells.FormulaPool[FormulaCell.GetIndexFromKey(num)];
                        CellsHelper.CellIndexToName(sb, formulaCell2.CellRow, (int)formulaCell2.CellColumn);
                    }
                }
            }
            sb.Append(')');
        }

        /// <summary>
        /// Composes "[index]Sheet!Cell", a fixed note that a null value was read as an empty
        /// string, and this context's debug info, then logs the result through the debug options.
        /// </summary>
        internal void DebugNullValue(Worksheet sheet, FormulaCell fc)
        {
            if (!Cache.CalcOptions.DebugOptions.Debug)
            {
                StringBuilder builder = new StringBuilder(128);
                builder.Append('[');
                builder.Append(PalFormatter.IntToStr(sheet.Index));
                builder.Append(']');
                builder.Append(sheet.Name);
                builder.Append('!');
                CellsHelper.CellIndexToName(builder, fc.CellRow, (int)fc.CellColumn);
                builder.Append(": Null value was used without recursive calculation, take it as empty string");
                BuildDebugInfo(builder);
                Cache.CalcOptions.DebugOptions.Log(builder.ToString());
            }
        }

        /// <summary>
        /// Formula-type exceptions are logged with their message alone; other codes are logged with
        /// the full exception text followed by this context's debug info. Nothing is logged unless
        /// the Debug switch is on.
        /// </summary>
        internal void Debug(CellsException e)
        {
            if (Cache.CalcOptions.DebugOptions.Debug)
            {
                if (e.Code == ExceptionType.Formula)
                {
                    Cache.CalcOptions.DebugOptions.Log(e.Message);
                }
                else
                {
                    StringBuilder builder = new StringBuilder();
                    PalDebugUtil.GetMessage(e, builder);
                    BuildDebugInfo(builder);
                    Cache.CalcOptions.DebugOptions.Log(builder.ToString());
                }
            }
        }

        /// <summary>
        /// Logs a short prefix with the exception message when Debug is on, without the context
        /// details.
        /// </summary>
        internal void Debug(Exception e)
        {
            if (Cache.CalcOptions.DebugOptions.Debug)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Error in calculating: ").Append(PalDebugUtil.GetMessage(e));
                Cache.CalcOptions.DebugOptions.Log(builder.ToString());
            }
        }

        /// <summary>
        /// Logs without checking the Debug switch.
        /// </summary>
        internal void Debug(string msg)
        {
            Cache.CalcOptions.DebugOptions.Log(msg);
        }

        /// <summary>
        /// A formula key encodes a sheet index and a formula pool index; the cell is found through
        /// the pooled formula's row and column.
        /// </summary>
        internal Cell GetCellByFormulaKey(long key)
        {
            Worksheet worksheet = Cache.Worksheets[FormulaCell.GetSheetFromKey(key)];
            FormulaCell formulaCell = worksheet.Cells.FormulaPool[FormulaCell.GetIndexFromKey(key)];
            return worksheet.Cells[formulaCell.CellRow, (int)formulaCell.CellColumn];
        }

        /// <summary>
        /// A cell key encodes sheet, row and column directly, so no formula pool lookup is needed.
        /// </summary>
        internal Cell GetCellByCellKey(long key)
        {
            return Cache.Worksheets[Cell.GetSheetFromKey(key)].Cells[Cell.GetRowFromKey(key), Cell.GetColumnFromKey(key)];
        }

        /// <summary>
        /// Returns the formula key of the named cell, or -1 when that cell does not hold a formula.
        /// </summary>
        internal long GetCellFormulaKey(string sheetName, string cellName)
        {
            Worksheet worksheet = Cache.Worksheets[sheetName];
            Cell cell = worksheet.Cells[cellName];
            if (cell.CellData.RawType == RawCellValueType.Formula)
            {
                return FormulaCell.ToKey(worksheet.Index, ((FormulaCell)cell.CellData.Value).Index);
            }
            return -1L;
        }

        /// <summary>
        /// Base class for the processors run by ProcessThrowableCalculation. Process does the work,
        /// and the hooks default to doing nothing. An overflow or circular reference is therefore
        /// rethrown unless a subclass overrides ProcessStackoverflow or OnCircular.
        /// </summary>
        private abstract class AbstractCalculationProcessor
        {
            public abstract void Process(FormulaCalcRelInfo relInfo);

            public virtual void OnIgnoredError(FormulaCalcRelInfo relInfo)
            {
            }

            public virtual void OnSkipCalculation(FormulaCalcRelInfo relInfo)
            {
            }

            public virtual void OnDenotion(FormulaCalcRelInfo relInfo)
            {
            }

            public virtual void OnStackoverflow(FormulaCalcRelInfo relInfo)
            {
            }

            public virtual bool OnCircular(FormulaCalcRelInfo relInfo, CalculationCircularException cce)
            {
                return false;
            }

            public virtual bool ProcessStackoverflow => false;

            protected AbstractCalculationProcessor()
            {
            }
        }

        /// <summary>
        /// Evaluates an array formula's head into a range wrapper for the key pushed by
        /// ProcessArrayHeader.
        /// </summary>
        private class ThrowableCalculationArray : AbstractCalculationProcessor
        {
            private readonly FormulaCell mFormulaCell;

            private readonly IFormulaCalcNode mRootNode;

            private IRangeDataWrapperFormulaNode mWrapper;

            internal ThrowableCalculationArray(FormulaCell fc, IFormulaCalcNode rootNode)
            {
                mFormulaCell = fc;
                mRootNode = rootNode;
            }

            internal IRangeDataWrapperFormulaNode Result => mWrapper;

            /// <summary>
            /// Evaluates the root in value mode, adapts the wrapper for array mode, then pops the
            /// head key.
            /// </summary>
            public override void Process(FormulaCalcRelInfo relInfo)
            {
                mWrapper = RangeDataWrapperUtil.PostProcessWrapperForArrayMode(mRootNode.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)), relInfo);
                relInfo.Cache.PopStack();
            }

            /// <summary>
            /// Marks every cell of the array's formula range with flag 2, the value CalculateStack
            /// skips. When the head holds no value yet, the visitor is also given the RK type and
            /// value 2 that the single-cell processors assign. The result is cleared to null.
            /// </summary>
            public override void OnIgnoredError(FormulaCalcRelInfo relInfo)
            {
                CellArea formulaRange = ((FormulaCellExp)(object)mFormulaCell).FormulaRange;
                if (mFormulaCell.RawType == RawCellValueType.Null)
                {
                    relInfo.Cells.VisitCellByRow(formulaRange, formulaRange.StartRow, formulaRange.StartColumn, new CellVisitorUpdateCalcFlag(2, RawCellValueType.RK, 2), checkMergedCell: false, false);
                }
                else
                {
                    relInfo.Cells.VisitCellByRow(formulaRange, formulaRange.StartRow, formulaRange.StartColumn, new CellVisitorUpdateCalcFlag(2), checkMergedCell: false, false);
                }
                mWrapper = null;
                relInfo.Cache.PopStack();
            }

            /// <summary>
            /// Marks the whole formula range with flag 2 and returns a null wrapper.
            /// </summary>
            public override void OnSkipCalculation(FormulaCalcRelInfo relInfo)
            {
                CellArea formulaRange = ((FormulaCellExp)(object)mFormulaCell).FormulaRange;
                relInfo.Cells.VisitCellByRow(formulaRange, formulaRange.StartRow, formulaRange.StartColumn, new CellVisitorUpdateCalcFlag(2), checkMergedCell: false, false);
                mWrapper = null;
                relInfo.Cache.PopStack();
            }

            /// <summary>
            /// Only pops the stack; the cells' flags are left unchanged.
            /// </summary>
            public override void OnDenotion(FormulaCalcRelInfo relInfo)
            {
                relInfo.Cache.PopStack();
            }
        }

        /// <summary>
        /// Evaluates a cell's tokens through a visitor and stores the result for the key pushed by
        /// ProcessEngine.
        /// </summary>
        private class ThrowableCalculationEngine : AbstractCalculationProcessor
        {
            private readonly FormulaCell mFormulaCell;

            private readonly FormulaTokenVisitor mVisitor;

            internal ThrowableCalculationEngine(FormulaCell fc, FormulaTokenVisitor visitor)
            {
                mFormulaCell = fc;
                mVisitor = visitor;
            }

            /// <summary>
            /// Converts the visitor's tokens into a node, uses the NA error instance when the
            /// conversion yields null, and reduces the node to a single value. The stack is popped
            /// before the result is stored. Outside circular evaluation and without variable cells,
            /// a cell whose flag became 2 or 4 in the meantime keeps its current value.
            /// </summary>
            public override void Process(FormulaCalcRelInfo relInfo)
            {
                IFormulaCalcNode formulaCalcNode = FormulaTokenBinToValue.Convert(relInfo, mVisitor);
                formulaCalcNode = ((formulaCalcNode != null) ? formulaCalcNode.GetSingleValue(relInfo) : ((IFormulaCalcNode)FormulaNodeError.NAInstance));
                relInfo.Cache.PopStack();
                if (!relInfo.Cache.InCircular && !relInfo.Cache.HasVariableCells)
                {
                    int calculationFlag = mFormulaCell.CalculationFlag;
                    if (calculationFlag == 2 || calculationFlag == 4)
                    {
                        return;
                    }
                }
                mFormulaCell.SetCalculated(formulaCalcNode, relInfo);
            }

            /// <summary>
            /// Marks the cell with flag 2, gives a null cell the RK type with value 2, then pops
            /// the key.
            /// </summary>
            public override void OnIgnoredError(FormulaCalcRelInfo relInfo)
            {
                mFormulaCell.CalculationFlag = 2;
                if (mFormulaCell.RawType == RawCellValueType.Null)
                {
                    mFormulaCell.RawType = RawCellValueType.RK;
                    mFormulaCell.Value = 2;
                }
                relInfo.Cache.PopStack();
            }

            public override void OnSkipCalculation(FormulaCalcRelInfo relInfo)
            {
                mFormulaCell.CalculationFlag = 2;
                relInfo.Cache.PopStack();
            }

            /// <summary>
            /// Resets the flag to 0, which CalculateStack does not skip, then pops.
            /// </summary>
            public override void OnDenotion(FormulaCalcRelInfo relInfo)
            {
                mFormulaCell.CalculationFlag = 0;
                relInfo.Cache.PopStack();
            }
        }

        /// <summary>
        /// Stores a ready result node for a cell pushed by ProcessSetValue.
        /// </summary>
        private class ThrowableCalculationSetValue : AbstractCalculationProcessor
        {
            private readonly FormulaCell mFormulaCell;

            private readonly IFormulaCalcNode mResult;

            internal ThrowableCalculationSetValue(FormulaCell fc, IFormulaCalcNode result)
            {
                mFormulaCell = fc;
                mResult = result;
            }

            /// <summary>
            /// Same storing rules as the engine processor, but it starts from a ready node instead
            /// of tokens.
            /// </summary>
            public override void Process(FormulaCalcRelInfo relInfo)
            {
                IFormulaCalcNode result = mResult.GetSingleValue(relInfo);
                relInfo.Cache.PopStack();
                if (!relInfo.Cache.InCircular && !relInfo.Cache.HasVariableCells)
                {
                    int calculationFlag = mFormulaCell.CalculationFlag;
                    if (calculationFlag == 2 || calculationFlag == 4)
                    {
                        return;
                    }
                }
                mFormulaCell.SetCalculated(result, relInfo);
            }

            public override void OnIgnoredError(FormulaCalcRelInfo relInfo)
            {
                mFormulaCell.CalculationFlag = 2;
                if (mFormulaCell.RawType == RawCellValueType.Null)
                {
                    mFormulaCell.RawType = RawCellValueType.RK;
                    mFormulaCell.Value = 2;
                }
                relInfo.Cache.PopStack();
            }

            public override void OnSkipCalculation(FormulaCalcRelInfo relInfo)
            {
                mFormulaCell.CalculationFlag = 2;
                relInfo.Cache.PopStack();
            }

            public override void OnDenotion(FormulaCalcRelInfo relInfo)
            {
                mFormulaCell.CalculationFlag = 0;
                relInfo.Cache.PopStack();
            }
        }

        /// <summary>
        /// Calculates a whole cell; unlike the other cell processors it neither pushes nor pops the
        /// stack itself, and its hooks only adjust the cell's flag and value.
        /// </summary>
        private class ThrowableCalculationCell : AbstractCalculationProcessor
        {
            private readonly FormulaCell mFormulaCell;

            internal ThrowableCalculationCell(FormulaCell fc)
            {
                mFormulaCell = fc;
            }

            public override void Process(FormulaCalcRelInfo relInfo)
            {
                mFormulaCell.Calculate(relInfo);
            }

            public override void OnIgnoredError(FormulaCalcRelInfo relInfo)
            {
                mFormulaCell.CalculationFlag = 2;
                if (mFormulaCell.RawType == RawCellValueType.Null)
                {
                    mFormulaCell.RawType = RawCellValueType.RK;
                    mFormulaCell.Value = 2;
                }
            }

            public override void OnSkipCalculation(FormulaCalcRelInfo relInfo)
            {
                mFormulaCell.CalculationFlag = 2;
            }

            public override void OnDenotion(FormulaCalcRelInfo relInfo)
            {
                mFormulaCell.CalculationFlag = 0;
            }

            /// <summary>
            /// Drains the pending stack but does not re-run Process afterwards.
            /// </summary>
            public override void OnStackoverflow(FormulaCalcRelInfo relInfo)
            {
                relInfo.CalculateStack();
            }

            public override bool ProcessStackoverflow => true;
        }

        /// <summary>
        /// Calculates a bare node and keeps its result for ProcessCalculation(IFormulaCalcNode).
        /// </summary>
        private class ThrowableCalculationNode : AbstractCalculationProcessor
        {
            private readonly IFormulaCalcNode mNode;

            private IFormulaCalcNode mResult;

            internal ThrowableCalculationNode(IFormulaCalcNode node)
            {
                mNode = node;
            }

            internal IFormulaCalcNode Result => mResult;

            public override void Process(FormulaCalcRelInfo relInfo)
            {
                mResult = mNode.Calculate(relInfo);
            }

            /// <summary>
            /// After draining the stack, the same processor is run again through
            /// ProcessThrowableCalculation, so a repeated overflow repeats the drain and retry.
            /// </summary>
            public override void OnStackoverflow(FormulaCalcRelInfo relInfo)
            {
                relInfo.CalculateStack();
                relInfo.ProcessThrowableCalculation(this);
            }

            public override bool ProcessStackoverflow => true;
        }

        /// <summary>
        /// Converts a slice of formula token bytes into a result node.
        /// </summary>
        private class ThrowableCalculationBin : AbstractCalculationProcessor
        {
            private readonly byte[] mBin;

            private readonly int mStart;

            private readonly int mEnd;

            private IFormulaCalcNode mResult;

            internal ThrowableCalculationBin(byte[] data, int startPos, int endPos)
            {
                mBin = data;
                mStart = startPos;
                mEnd = endPos;
            }

            internal IFormulaCalcNode Result => mResult;

            public override void Process(FormulaCalcRelInfo relInfo)
            {
                mResult = FormulaTokenBinToValue.Convert(relInfo, mBin, mStart, mEnd);
            }

            public override void OnStackoverflow(FormulaCalcRelInfo relInfo)
            {
                relInfo.CalculateStack();
                relInfo.ProcessThrowableCalculation(this);
            }

            public override bool ProcessStackoverflow => true;
        }

        /// <summary>
        /// Reduces a node to a single value; the cell stack size and StackNextStop are recorded at
        /// construction so the hooks can rewind to the state before evaluation.
        /// </summary>
        private class ThrowableCalculationSingleValue : AbstractCalculationProcessor
        {
            private readonly IFormulaCalcNode mNode;

            private readonly int mStackSize;

            private readonly int mNextStop;

            private IFormulaCalcNode mResult;

            internal ThrowableCalculationSingleValue(IFormulaCalcNode node, FormulaCalcRelInfo relInfo)
            {
                mNode = node;
                mStackSize = relInfo.Cache.CellStackSize;
                mNextStop = relInfo.Cache.StackNextStop;
            }

            internal IFormulaCalcNode Result => mResult;

            public override void Process(FormulaCalcRelInfo relInfo)
            {
                mResult = mNode.GetSingleValue(relInfo);
            }

            /// <summary>
            /// Rewinds the stack to the recorded size; inside criteria caching it returns false, so
            /// the circular exception is rethrown. Otherwise it evaluates the node once more with
            /// Recursive switched off, then sets Recursive to true and reports the cycle as
            /// handled.
            /// </summary>
            public override bool OnCircular(FormulaCalcRelInfo relInfo, CalculationCircularException cce)
            {
                relInfo.Cache.BackToStack(mStackSize, mNextStop);
                if (relInfo.InCriteriaCaching)
                {
                    return false;
                }
                if (PalDebugUtil.DebugEnabled())
                {
                    PalDebugUtil.Debug(cce.mDebugInfo);
                }
                relInfo.Cache.CalcOptions.Recursive = false;
                mResult = mNode.GetSingleValue(relInfo);
                relInfo.Cache.CalcOptions.Recursive = true;
                return true;
            }

            /// <summary>
            /// Temporarily sets StackCalcRemainder to the recorded size plus one, so CalculateStack
            /// stops once the stack is back down: with a recorded size of 5, the remainder becomes
            /// 6 and draining stops as soon as CellStackSize drops below 6. The old remainder is
            /// then restored, and the node is evaluated again directly, outside the exception
            /// routing.
            /// </summary>
            public override void OnStackoverflow(FormulaCalcRelInfo relInfo)
            {
                int stackCalcRemainder = relInfo.Cache.StackCalcRemainder;
                relInfo.Cache.StackCalcRemainder = mStackSize + 1;
                relInfo.CalculateStack();
                relInfo.Cache.StackCalcRemainder = stackCalcRemainder;
                mResult = mNode.GetSingleValue(relInfo);
            }

            public override bool ProcessStackoverflow => true;
        }

        /// <summary>
        /// Computes a node's dimension value for ProcessGetDimension.
        /// </summary>
        private class ThrowableCalculationDimension : AbstractCalculationProcessor
        {
            private readonly IFormulaCalcNode mNode;

            private readonly int mOpts;

            private long mResult;

            internal ThrowableCalculationDimension(IFormulaCalcNode node, int opts)
            {
                mNode = node;
                mOpts = opts;
            }

            internal long Result => mResult;

            /// <summary>
            /// Asks the node for its dimension with the given options; an ignored error yields the
            /// same fixed constant that ProcessGetDimension returns for a simple value.
            /// </summary>
            public override void Process(FormulaCalcRelInfo relInfo)
            {
                mResult = mNode.GetDimension(relInfo, mOpts);
            }

            public override void OnIgnoredError(FormulaCalcRelInfo relInfo)
            {
                mResult = 4294967297L;
            }

            /// <summary>
            /// Drains the pending stack and retries through ProcessThrowableCalculation, as the
            /// node and token processors do.
            /// </summary>
            public override void OnStackoverflow(FormulaCalcRelInfo relInfo)
            {
                relInfo.CalculateStack();
                relInfo.ProcessThrowableCalculation(this);
            }

            public override bool ProcessStackoverflow => true;
        }
    }
}
