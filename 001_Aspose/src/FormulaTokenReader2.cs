/*
 * Rebuilds a formula expression tree from serialized formula tokens given in postfix order. Emit
 * first calls ReadRecord, which walks one tagged record through RecordReader4 and fills the
 * instance fields: token type, function code, literals, array and list sizes, coordinates, sheet
 * and range info. It then switches on TokenType. It either pushes a literal or reference onto the
 * shared operand stack, or pops the operands that an operator, function, array or list needs and
 * pushes the combined node. Cell and range references take row offsets from the current
 * SheetTableBuilder and sheet indices from Resolver.ImportContext, and bad counts raise
 * ParseException2.
 */
using System.Collections.Generic;
using Fn = WorksheetFunctionCode;

internal sealed class FormulaTokenReader2
{
    /// <summary>
    /// Sentinel shared with the IndexRange and RelativeOffset defaults: an end equal to Unset means
    /// the end was never read, so EmitRangeBounds reuses the start index instead.
    /// </summary>
    private const int Unset = 1048576;

    /// <summary>
    /// Maps serialized function codes to worksheet function enums for FunctionFromCode. The codes
    /// are sparse; gaps such as 64 or 73 are absent and fall back to a name-based function. Both
    /// 149 and 296 map to T.
    /// </summary>
    private static readonly Dictionary<int, Fn> FunctionCodes = new Dictionary<int, Fn>
    {
        { 1, Fn.ABS }, { 2, Fn.ACCRINT }, { 3, Fn.ACCRINTM }, { 4, Fn.ACOS }, { 5, Fn.ACOSH },
        { 6, Fn.ADDRESS }, { 7, Fn.AND }, { 8, Fn.AREAS }, { 9, Fn.ASIN }, { 10, Fn.ASINH },
        { 11, Fn.ATAN }, { 12, Fn.ATAN2 }, { 13, Fn.ATANH }, { 14, Fn.AVEDEV }, { 15, Fn.AVERAGE },
        { 16, Fn.AVERAGEA }, { 17, Fn.CEILING }, { 18, Fn.CHAR }, { 19, Fn.CHOOSE }, { 20, Fn.CLEAN },
        { 21, Fn.CODE }, { 22, Fn.COLUMN }, { 23, Fn.COLUMNS }, { 24, Fn.COMBIN }, { 25, Fn.CONCATENATE },
        { 26, Fn.CONFIDENCE }, { 27, Fn.CORREL }, { 28, Fn.COS }, { 29, Fn.COSH }, { 30, Fn.COUNT },
        { 31, Fn.COUNTA }, { 32, Fn.COUNTBLANK }, { 33, Fn.COUNTIF }, { 34, Fn.COUPDAYBS }, { 35, Fn.COUPDAYS },
        { 36, Fn.COUPDAYSNC }, { 37, Fn.COUPNUM }, { 38, Fn.COVAR }, { 39, Fn.DATE }, { 40, Fn.DATEDIF },
        { 41, Fn.DAY }, { 42, Fn.DB }, { 43, Fn.DDB }, { 44, Fn.DEGREES }, { 45, Fn.DISC },
        { 46, Fn.DOLLAR }, { 47, Fn.EDATE }, { 48, Fn.EVEN }, { 49, Fn.EXACT }, { 50, Fn.EXP },
        { 51, Fn.FACT }, { 52, Fn.FALSE }, { 53, Fn.FIND }, { 54, Fn.FIXED }, { 55, Fn.FLOOR },
        { 56, Fn.FORECAST }, { 57, Fn.FV }, { 58, Fn.GCD }, { 59, Fn.HLOOKUP }, { 60, Fn.HOUR },
        { 61, Fn.HYPERLINK }, { 62, Fn.IF }, { 63, Fn.INDEX }, { 65, Fn.INT }, { 66, Fn.INTERCEPT },
        { 67, Fn.IPMT }, { 68, Fn.IRR }, { 69, Fn.ISBLANK }, { 70, Fn.ISERROR }, { 71, Fn.ISEVEN },
        { 72, Fn.ISODD }, { 74, Fn.LARGE }, { 75, Fn.LCM }, { 76, Fn.LEFT }, { 77, Fn.LEN },
        { 78, Fn.LN }, { 79, Fn.LOG }, { 80, Fn.LOG10 }, { 81, Fn.LOOKUP }, { 82, Fn.LOWER },
        { 83, Fn.MATCH }, { 84, Fn.MAX }, { 85, Fn.MAXA }, { 86, Fn.MEDIAN }, { 87, Fn.MID },
        { 88, Fn.MIN }, { 89, Fn.MINA }, { 90, Fn.MINUTE }, { 91, Fn.MIRR }, { 92, Fn.MOD },
        { 93, Fn.MODE }, { 94, Fn.MONTH }, { 95, Fn.MROUND }, { 96, Fn.NOT }, { 97, Fn.NOW },
        { 98, Fn.NPER }, { 99, Fn.NPV }, { 100, Fn.ODD }, { 101, Fn.OFFSET }, { 102, Fn.OR },
        { 103, Fn.PERCENTILE }, { 104, Fn.PI }, { 105, Fn.PMT }, { 106, Fn.POISSON }, { 107, Fn.POWER },
        { 108, Fn.PPMT }, { 109, Fn.PRICE }, { 110, Fn.PRICEDISC }, { 111, Fn.PRICEMAT }, { 112, Fn.PROB },
        { 113, Fn.PRODUCT }, { 114, Fn.PROPER }, { 115, Fn.PV }, { 116, Fn.QUOTIENT }, { 117, Fn.RADIANS },
        { 118, Fn.RAND }, { 119, Fn.RANDBETWEEN }, { 120, Fn.RANK }, { 121, Fn.RATE }, { 122, Fn.REPLACE },
        { 123, Fn.REPT }, { 124, Fn.RIGHT }, { 125, Fn.ROMAN }, { 126, Fn.ROUND }, { 127, Fn.ROUNDDOWN },
        { 128, Fn.ROUNDUP }, { 129, Fn.ROW }, { 130, Fn.ROWS }, { 131, Fn.SEARCH }, { 132, Fn.SECOND },
        { 133, Fn.SIGN }, { 134, Fn.SIN }, { 135, Fn.SINH }, { 136, Fn.SLN }, { 137, Fn.SLOPE },
        { 138, Fn.SMALL }, { 139, Fn.SQRT }, { 140, Fn.STDEV }, { 141, Fn.STDEVA }, { 142, Fn.STDEVP },
        { 143, Fn.STDEVPA }, { 144, Fn.SUBSTITUTE }, { 145, Fn.SUMIF }, { 146, Fn.SUMPRODUCT }, { 147, Fn.SUMSQ },
        { 148, Fn.SYD }, { 149, Fn.T }, { 150, Fn.TAN }, { 151, Fn.TANH }, { 152, Fn.TIME },
        { 153, Fn.TIMEVALUE }, { 154, Fn.TODAY }, { 155, Fn.TRIM }, { 156, Fn.TRUE }, { 157, Fn.TRUNC },
        { 158, Fn.UPPER }, { 159, Fn.VALUE }, { 160, Fn.VAR }, { 161, Fn.VARA }, { 162, Fn.VARP },
        { 163, Fn.VARPA }, { 164, Fn.VDB }, { 165, Fn.VLOOKUP }, { 166, Fn.WEEKDAY }, { 167, Fn.YEAR },
        { 168, Fn.SUM }, { 185, Fn.EFFECT }, { 186, Fn.NOMINAL }, { 187, Fn.NORMDIST }, { 188, Fn.NORMSDIST },
        { 189, Fn.NORMINV }, { 190, Fn.NORMSINV }, { 191, Fn.YIELD }, { 192, Fn.YIELDDISC }, { 193, Fn.YIELDMAT },
        { 194, Fn.DURATION }, { 196, Fn.ERF }, { 197, Fn.ERFC }, { 198, Fn.STANDARDIZE }, { 199, Fn.INTRATE },
        { 200, Fn.RECEIVED }, { 201, Fn.CUMIPMT }, { 202, Fn.CUMPRINC }, { 203, Fn.EOMONTH }, { 204, Fn.WORKDAY },
        { 206, Fn.WEEKNUM }, { 213, Fn.EXPONDIST }, { 214, Fn.YEARFRAC }, { 215, Fn.ZTEST }, { 216, Fn.SUMX2MY2 },
        { 217, Fn.SUMX2PY2 }, { 218, Fn.SUMXMY2 }, { 219, Fn.SQRTPI }, { 220, Fn.TRANSPOSE }, { 221, Fn.DEVSQ },
        { 222, Fn.FREQUENCY }, { 223, Fn.DELTA }, { 224, Fn.FACTDOUBLE }, { 225, Fn.GESTEP }, { 226, Fn.PERCENTRANK },
        { 227, Fn.GAMMALN }, { 228, Fn.DATEVALUE }, { 229, Fn.GAMMADIST }, { 230, Fn.GAMMAINV }, { 231, Fn.SUMIFS },
        { 232, Fn.AVERAGEIFS }, { 233, Fn.COUNTIFS }, { 234, Fn.AVERAGEIF }, { 235, Fn.IFERROR }, { 237, Fn.BESSELJ },
        { 238, Fn.BESSELY }, { 239, Fn.LOGNORMDIST }, { 240, Fn.LOGINV }, { 241, Fn.TDIST }, { 242, Fn.BINOMDIST },
        { 243, Fn.NEGBINOMDIST }, { 244, Fn.FDIST }, { 245, Fn.PERMUT }, { 246, Fn.CHIDIST }, { 247, Fn.CHITEST },
        { 248, Fn.TTEST }, { 249, Fn.QUARTILE }, { 250, Fn.MULTINOMIAL }, { 251, Fn.CRITBINOM }, { 254, Fn.TINV },
        { 255, Fn.CONVERT }, { 256, Fn.CHIINV }, { 257, Fn.FINV }, { 258, Fn.BETADIST }, { 259, Fn.BETAINV },
        { 260, Fn.NETWORKDAYS }, { 261, Fn.DAYS360 }, { 262, Fn.HARMEAN }, { 263, Fn.GEOMEAN }, { 264, Fn.DEC2HEX },
        { 265, Fn.DEC2BIN }, { 266, Fn.DEC2OCT }, { 267, Fn.BIN2HEX }, { 268, Fn.BIN2DEC }, { 269, Fn.BIN2OCT },
        { 270, Fn.OCT2BIN }, { 296, Fn.T }, { 304, Fn.ISNUMBER }, { 316, Fn.SUBTOTAL }
    };

    /// <summary>
    /// Supplies ImportContext (sheet list and sheet index lookup) and ReadOptions. These are used
    /// when a reference names a sheet, when a row offset is resolved, or when a range end row is
    /// fixed up.
    /// </summary>
    internal FormulaRangeResolver Resolver;
    internal int TokenType;
    internal int FunctionCode;
    internal int ArgumentCount;
    internal double NumberValue;
    internal bool LogicalValue;
    internal string StringValue;
    /// <summary>
    /// Pushed for token types 20 and 21 instead of NumberValue.
    /// </summary>
    internal double SecondaryNumber;
    /// <summary>
    /// Array and list sizes read from the record; the array size defaults to 1x1 through the
    /// constructor.
    /// </summary>
    private int listCount;
    private int arrayColumns;
    private int arrayRows;
    internal string FunctionName;
    internal int FunctionArgumentCount;
    internal string RefText;
    internal int ExtraIndex;
    internal int RowIndex;
    internal bool IsRowRelative;
    internal int ColumnIndex;
    internal bool IsColumnRelative;
    /// <summary>
    /// Sheet named by the token; null means the reference belongs to the sheet currently being
    /// built.
    /// </summary>
    internal HeaderInfo Sheet;
    /// <summary>
    /// Range information read under record field 40; EmitRangeBounds builds references from
    /// whichever range and offset pairs are present, and each stays null until read.
    /// </summary>
    private IndexRange columnRange;
    private IndexRange rowRange;
    private RelativeOffset columnOffset;
    private RelativeOffset rowOffset;
    internal bool IsFlagged;

    /// <summary>
    /// These defaults apply to any field a record leaves out: a 1x1 array, relative row and column,
    /// and row and column indices preset to fixed values.
    /// </summary>
    internal FormulaTokenReader2(FormulaRangeResolver resolver)
    {
        Resolver = resolver;
        arrayColumns = arrayRows = 1;
        IsRowRelative = IsColumnRelative = true;
        RowIndex = 1048576;
        ColumnIndex = 16384;
    }

    /// <summary>
    /// Converts one serialized token into a node on the shared postfix stack. ReadRecord runs first
    /// so that every field the switch reads reflects this record, or an earlier value where the
    /// record omits it.
    /// </summary>
    internal void Emit(RecordReader4 reader, Stack<Token2> stack, FormulaParser3 parser, SheetTableBuilder table)
    {
        ReadRecord(reader, table);
        switch (TokenType)
        {
            // Types 1 to 12 are binary operators: each pops two operands and pushes one node.
            case 1:
                EmitBinary(BinaryExpression.CreateEpsilon(), stack, parser);
                return;
            case 2:
                EmitBinary(BinaryExpression.CreateAnchor(), stack, parser);
                return;
            case 3:
                EmitBinary(BinaryExpression.CreateChoice(), stack, parser);
                return;
            case 4:
                EmitBinary(BinaryExpression.CreateBracket(), stack, parser);
                return;
            case 5:
                EmitBinary(BinaryExpression.CreateConcat(), stack, parser);
                return;
            case 6:
                EmitBinary(BinaryExpression.CreateAssert(), stack, parser);
                return;
            case 7:
                EmitBinary(BinaryExpression.CreateStar(), stack, parser);
                return;
            case 8:
                EmitBinary(BinaryExpression.CreateCapture(), stack, parser);
                return;
            case 9:
                EmitBinary(BinaryExpression.CreatePlus(), stack, parser);
                return;
            case 10:
                EmitBinary(BinaryExpression.CreateOptional(), stack, parser);
                return;
            case 11:
                EmitBinary(BinaryExpression.CreateLiteral(), stack, parser);
                return;
            case 12:
                EmitBinary(BinaryExpression.CreateRepeat(), stack, parser);
                return;
            // Types 13 to 15 wrap a single popped operand.
            case 13:
                EmitUnary(PatternNodeBase.CreateLookahead(), stack, parser);
                return;
            case 14:
                EmitUnary(PatternNodeBase.CreateNegated(), stack, parser);
                return;
            case 15:
                EmitUnary(PatternNodeBase.CreateGroup(), stack, parser);
                return;
            case 16:
                // Code 285 is built as a list of its arguments with the first one dropped, so Emit
                // never passes 285 to FunctionFromCode.
                if (FunctionCode == 285)
                {
                    EmitList(stack, parser, ArgumentCount, true);
                    return;
                }
                EmitFunction(FunctionFromCode(FunctionCode), ArgumentCount, stack, parser);
                return;
            case 17:
                stack.Push((Token2)NumericExpression.CreateDouble(NumberValue));
                return;
            case 18:
                stack.Push((Token2)(LogicalValue ? BoolValue.TrueInstance : BoolValue.FalseInstance));
                return;
            case 19:
                stack.Push((Token2)PackedString.Create(StringValue));
                return;
            // Both types push SecondaryNumber, not NumberValue.
            case 20:
            case 21:
                stack.Push((Token2)NumericExpression.CreateDouble(SecondaryNumber));
                return;
            case 22:
                stack.Push((Token2)EmptyVariant.Instance);
                return;
            case 24:
                EmitArray(stack);
                return;
            case 25:
                EmitList(stack, parser, listCount, false);
                return;
            // Single-cell references; they are qualified with a sheet index only when Sheet names
            // another sheet.
            case 27:
            case 28:
            case 36:
                EmitCellReference(stack, table);
                return;
            // Joins the two most recent operands into a range or a sequence.
            case 29:
            case 45:
                EmitRange(stack, parser);
                return;
            case 30:
                stack.Push((Token2)ErrorValue.Default);
                return;
            case 31:
                EmitFunction(FormulaValue.FromName(FunctionName), FunctionArgumentCount, stack, parser);
                return;
            // Pushes the range bounds, then joins the last two pushed items into one range. When
            // no pair was pushed, EmitRange is skipped so it does not touch earlier operands.
            case 67:
                int countBeforeBounds = stack.Count;
                EmitRangeBounds(stack, table);
                if (stack.Count - countBeforeBounds < 2)
                {
                    break;
                }
                EmitRange(stack, parser);
                return;
            // These types push nothing and leave the stack unchanged.
            case 26:
            case 32:
            case 33:
            case 34:
            case 35:
                break;
            // Unknown types still push one empty operand, so later operators find the operand
            // count they expect.
            default:
                stack.Push((Token2)EmptyVariant.Instance);
                break;
        }
    }

    /// <summary>
    /// Builds a row-major array from the top arrayRows*arrayColumns operands, with the first one
    /// pushed ending at [0][0]. For 2x2 with a, b, c, d pushed in that order, the pops fill
    /// [1][1]=d, [1][0]=c, [0][1]=b, [0][0]=a.
    /// </summary>
    private void EmitArray(Stack<Token2> stack)
    {
        // The long multiply keeps a large product from overflowing past the stack-size check. A
        // zero dimension yields an empty array and pops nothing.
        if (arrayRows < 0 || arrayColumns < 0 || (long)arrayRows * arrayColumns > stack.Count)
        {
            throw new ParseException2("Invalid array dimensions in formula token.");
        }
        Token2[][] rows = new Token2[arrayRows][];
        JaggedExpression array = new JaggedExpression(rows);
        for (int row = arrayRows - 1; row >= 0; row--)
        {
            rows[row] = new Token2[arrayColumns];
            for (int column = arrayColumns - 1; column >= 0; column--)
            {
                rows[row][column] = stack.Pop();
            }
        }
        stack.Push((Token2)array);
    }

    /// <summary>
    /// Uses the RowIndex, ColumnIndex and relativity flags set by ReadCoordinate, where the row may
    /// already include the table offset.
    /// </summary>
    private void EmitCellReference(Stack<Token2> stack, SheetTableBuilder table)
    {
        RefFactory sheetRef = null;
        // Sheet names are compared after the double GetName lookup. A same-sheet reference stays
        // unqualified, so EmitRange can still merge it with another unqualified cell.
        if (Sheet != null && CellRef.GetName(CellRef.GetName(Sheet)) != table.Name)
        {
            sheetRef = RefFactory.FromSheetIndex((short)Resolver.ImportContext.GetSheetIndex(Sheet));
        }
        Token2 reference = new AreaReference(sheetRef, RowIndex, IsRowRelative, ColumnIndex, IsColumnRelative);
        stack.Push(reference);
    }

    /// <summary>
    /// Normalizes a merged range. A start row of int.MaxValue becomes 0. An end row of int.MaxValue
    /// becomes one before the first row of the referenced sheet (useSheet) or of ReadOptions; for
    /// example, FirstRow 5 gives end row 4.
    /// </summary>
    private void FixRangeEnd(AreaReference reference, bool useSheet)
    {
        if (reference.Row == int.MaxValue)
        {
            reference.Row = 0;
        }
        if (reference.EndReference != null && reference.EndReference.Row == int.MaxValue)
        {
            if (useSheet)
            {
                reference.EndReference.Row = Resolver.ImportContext.Sheets[(int)reference.SheetRef.GetIndex()].FirstRow - 1;
                return;
            }
            reference.EndReference.Row = Resolver.ReadOptions.FirstRow - 1;
        }
    }

    /// <summary>
    /// Pops right, then left, because right was pushed last. Two plain cell references with no
    /// EndReference merge when both are unqualified or both carry the same sheet index. Anything
    /// else becomes a sequence node holding both operands.
    /// </summary>
    private void EmitRange(Stack<Token2> stack, FormulaParser3 parser)
    {
        Token2 right = stack.Pop();
        Token2 left = stack.Pop();
        AreaReference rightRef = right as AreaReference;
        AreaReference leftRef = left as AreaReference;
        Token2 merged = null;
        if (rightRef != null && rightRef.EndReference == null && leftRef != null && leftRef.EndReference == null)
        {
            if (rightRef.SheetRef == null && leftRef.SheetRef == null)
            {
                // left is changed in place and reused as the range, and right becomes its end.
                leftRef.EndReference = rightRef;
                FixRangeEnd(leftRef, false);
                merged = leftRef;
            }
            else if (leftRef.SheetRef != null && rightRef.SheetRef != null && rightRef.SheetRef.GetIndex() == leftRef.SheetRef.GetIndex())
            {
                leftRef.EndReference = rightRef;
                FixRangeEnd(leftRef, true);
                merged = leftRef;
            }
        }
        if (merged != null)
        {
            stack.Push(merged);
            return;
        }
        // Mixed sheets, existing ranges or non-reference operands keep both operands side by side
        // in a sequence.
        BinaryExpression sequence = BinaryExpression.CreateSequence();
        sequence.TrySetLeft(left, parser);
        sequence.TrySetRight(right, parser);
        stack.Push((Token2)sequence);
    }

    /// <summary>
    /// Sets RowIndex to rowOffset.First plus the row offset of the sheet the token targets; for
    /// example, First 5 on a sheet with RowOffset 10 gives row 15. If Sheet names another sheet
    /// that is not in ImportContext.Sheets, RowIndex is left as it was.
    /// </summary>
    private void ResolveRowOffset(SheetTableBuilder table)
    {
        if (Sheet != null)
        {
            string sheetName = CellRef.GetName(CellRef.GetName(Sheet));
            if (sheetName != table.Name)
            {
                foreach (SheetTableBuilder sheet in Resolver.ImportContext.Sheets)
                {
                    if (sheet.Name == sheetName)
                    {
                        RowIndex = (int)rowOffset.First + sheet.RowOffset;
                        return;
                    }
                }
            }
            else
            {
                RowIndex = (int)rowOffset.First + table.RowOffset;
            }
        }
        else
        {
            RowIndex = (int)rowOffset.First + table.RowOffset;
        }
    }

    /// <summary>
    /// Pushes a start and an end reference for each range form present in the range info. Offsets
    /// on both axes give absolute cells, ranges on both axes give relative cells, and the mixed
    /// forms combine them. Case 67 in Emit then joins the top two pushed references.
    /// </summary>
    private void EmitRangeBounds(Stack<Token2> stack, SheetTableBuilder table)
    {
        RefFactory sheetRef = null;
        if (Sheet != null)
        {
            sheetRef = RefFactory.FromSheetIndex((short)Resolver.ImportContext.GetSheetIndex(Sheet));
        }
        // An absolute row read from the record is shifted by the table offset. The offset branches
        // below then pass through ResolveRowOffset, which replaces RowIndex when the target sheet
        // is found.
        if (!IsRowRelative && table != null)
        {
            RowIndex += table.RowOffset;
        }
        if (rowOffset != null && columnOffset != null)
        {
            ResolveRowOffset(table);
            ColumnIndex = (int)columnOffset.First;
            Token2 first = new AreaReference(sheetRef, RowIndex, false, ColumnIndex, false);
            stack.Push(first);
            // An unset Last makes the end equal to the start, giving a one-row or one-column span.
            // Otherwise Last is shifted by this table's offset; for example, Last 7 with RowOffset
            // 10 gives row 17.
            RowIndex = (int)(rowOffset.Last == Unset ? RowIndex : rowOffset.Last + table.RowOffset);
            ColumnIndex = columnOffset.Last == Unset ? ColumnIndex : (int)columnOffset.Last;
            first = new AreaReference(sheetRef, RowIndex, false, ColumnIndex, false);
            stack.Push(first);
        }
        if (rowRange != null && columnRange != null)
        {
            RowIndex = rowRange.Start;
            ColumnIndex = columnRange.Start;
            Token2 second = new AreaReference(sheetRef, RowIndex, true, ColumnIndex, true);
            stack.Push(second);
            // Range ends default to the start; for example, Start 3 with End unset yields a
            // one-row span at 3.
            RowIndex = rowRange.End == Unset ? rowRange.Start : rowRange.End;
            ColumnIndex = columnRange.End == Unset ? columnRange.Start : columnRange.End;
            second = new AreaReference(sheetRef, RowIndex, true, ColumnIndex, true);
            stack.Push(second);
        }
        // Mixed form: absolute rows come from the offset and relative columns from the range.
        if (rowOffset != null && columnRange != null)
        {
            ResolveRowOffset(table);
            ColumnIndex = columnRange.Start;
            Token2 third = new AreaReference(sheetRef, RowIndex, false, ColumnIndex, true);
            stack.Push(third);
            RowIndex = (int)(rowOffset.Last == Unset ? RowIndex : rowOffset.Last + table.RowOffset);
            ColumnIndex = columnRange.End == Unset ? ColumnIndex : columnRange.End;
            third = new AreaReference(sheetRef, RowIndex, false, ColumnIndex, true);
            stack.Push(third);
        }
        if (rowRange != null && columnOffset != null)
        {
            RowIndex = rowRange.Start;
            ColumnIndex = (int)columnOffset.First;
            Token2 fourth = new AreaReference(sheetRef, RowIndex, true, ColumnIndex, true);
            stack.Push(fourth);
            // In this combination the end row stays relative like the start row, and its column
            // is built absolute.
            RowIndex = rowRange.End == Unset ? RowIndex : rowRange.End;
            ColumnIndex = columnOffset.Last == Unset ? ColumnIndex : (int)columnOffset.Last;
            fourth = new AreaReference(sheetRef, RowIndex, true, ColumnIndex, false);
            stack.Push(fourth);
        }
    }

    /// <summary>
    /// Folds count operands into a right-nested chain of range pairs and wraps the chain in a list
    /// node. With count 3 and a, b, c on top, the chain is pair(a, pair(b, c)). With dropExtra set
    /// and count 3 over x, a, b, the chain is pair(a, b), and x is popped and discarded.
    /// </summary>
    private void EmitList(Stack<Token2> stack, FormulaParser3 parser, int count, bool dropExtra)
    {
        // A zero or negative count pushes an empty operand rather than an empty list.
        if (count <= 0)
        {
            stack.Push((Token2)EmptyVariant.Instance);
            return;
        }
        if (count > stack.Count)
        {
            throw new ParseException2("Invalid list count in formula token.");
        }
        PatternNodeBase list = PatternNodeBase.CreateDefault();
        Token2 current = stack.Pop();
        int skip = dropExtra ? 1 : 0;
        if (count > 1 + skip)
        {
            for (int n = count - 1; n > skip; n--)
            {
                Token2 previous = stack.Pop();
                BinaryExpression pair = BinaryExpression.CreateRange();
                pair.TrySetLeft(previous, parser);
                pair.TrySetRight(current, parser);
                current = pair;
            }
        }
        if (dropExtra)
        {
            stack.Pop();
        }
        // The folded chain is handed to the list node through ReportError.
        list.ReportError(current, parser);
        stack.Push((Token2)list);
    }

    /// <summary>
    /// The right operand is popped first since it was pushed last; both setters receive the parser.
    /// </summary>
    private void EmitBinary(BinaryExpression expression, Stack<Token2> stack, FormulaParser3 parser)
    {
        Token2 right = stack.Pop();
        Token2 left = stack.Pop();
        expression.TrySetLeft(left, parser);
        expression.TrySetRight(right, parser);
        stack.Push((Token2)expression);
    }

    private void EmitUnary(PatternNodeBase node, Stack<Token2> stack, FormulaParser3 parser)
    {
        Token2 inner = stack.Pop();
        node.ReplaceInner(inner);
        stack.Push((Token2)node);
    }

    /// <summary>
    /// Builds a call node from the top count operands, kept in push order. For VLOOKUP, a top
    /// operand whose PeekByte is 22 is dropped and count is reduced by one, so it is not passed as
    /// an argument. Any other top operand is put back.
    /// </summary>
    private void EmitFunction(FormulaValue function, int count, Stack<Token2> stack, FormulaParser3 parser)
    {
        if (stack.Count != 0)
        {
            Token2 top = stack.Pop();
            if (top.PeekByte() == 22 && function.GetFunctionCode() == WorksheetFunctionCode.VLOOKUP)
            {
                count--;
            }
            else
            {
                stack.Push(top);
            }
        }
        // This check runs after the VLOOKUP adjustment, so the count it checks is the one actually
        // popped.
        if (count < 0 || count > stack.Count)
        {
            throw new ParseException2("Invalid argument count in formula token.");
        }
        Token2[] arguments = new Token2[count];
        for (int n = count - 1; n >= 0; n--)
        {
            arguments[n] = stack.Pop();
        }
        Token2 call = FormulaNode.Create(function, arguments, (EvalContext2)parser);
        stack.Push(call);
    }

    /// <summary>
    /// Resolves a function code. 212 and 285 become named functions, and codes in the table become
    /// built-in functions. Codes missing from the table, or mapped to USER_DEFINED, become a named
    /// function whose name ends with the code as text.
    /// </summary>
    internal static FormulaValue FunctionFromCode(int code)
    {
        if (code == 212)
        {
            return FormulaValue.FromName(StringTable.Get(-301319181));
        }
        if (code == 285)
        {
            return FormulaValue.FromName(StringTable.Get(-301319196));
        }
        Fn function;
        if (!FunctionCodes.TryGetValue(code, out function) || function == Fn.USER_DEFINED)
        {
            return FormulaValue.FromName(StringTable.Get(-301319223) + NumberFormatter.ToText(code));
        }
        return FormulaValue.FromCode((int)function);
    }

    /// <summary>
    /// Reads one tagged record; kind 0 ends it. Fields are not reset here, so a field the record
    /// omits keeps whatever value this instance already held. Unknown kinds are skipped by their
    /// payload, so extra fields do not stop reading.
    /// </summary>
    private void ReadRecord(RecordReader4 reader, SheetTableBuilder table)
    {
        reader.BeginObject();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 1:
                    TokenType = reader.ReadEnumValue();
                    continue;
                case 2:
                    FunctionCode = reader.ReadInt();
                    continue;
                case 3:
                    ArgumentCount = reader.ReadInt();
                    continue;
                case 4:
                    NumberValue = reader.ReadDouble();
                    continue;
                case 5:
                    LogicalValue = reader.ReadBool();
                    continue;
                case 6:
                    StringValue = reader.ReadString();
                    continue;
                case 7:
                    SecondaryNumber = reader.ReadDouble();
                    continue;
                case 11:
                    arrayColumns = reader.ReadInt();
                    continue;
                case 12:
                    arrayRows = reader.ReadInt();
                    continue;
                case 13:
                    listCount = reader.ReadInt();
                    continue;
                case 17:
                    FunctionName = reader.ReadString();
                    continue;
                case 18:
                    FunctionArgumentCount = reader.ReadInt();
                    continue;
                case 25:
                    RefText = reader.ReadString();
                    continue;
                case 26:
                    // Kinds 26 and 27 carry the column and row coordinate objects.
                    ReadCoordinate(reader, false, table);
                    continue;
                case 27:
                    ReadCoordinate(reader, true, table);
                    continue;
                case 28:
                    ReadSheet(reader);
                    continue;
                case 37:
                    ExtraIndex = reader.ReadInt();
                    continue;
                case 40:
                    ReadRangeInfo(reader);
                    continue;
            }
            reader.Skip(token.Payload);
        }
    }

    /// <summary>
    /// Fills the four range-info fields. Any field that is absent stays null and turns off its
    /// forms in EmitRangeBounds.
    /// </summary>
    private void ReadRangeInfo(RecordReader4 reader)
    {
        reader.BeginObject();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 1:
                    columnRange = ReadIndexRange(reader);
                    continue;
                case 2:
                    rowRange = ReadIndexRange(reader);
                    continue;
                case 3:
                    columnOffset = ReadRelativeOffset(reader);
                    continue;
                case 4:
                    rowOffset = ReadRelativeOffset(reader);
                    continue;
                case 5:
                    IsFlagged = reader.ReadBool();
                    continue;
            }
            reader.Skip(token.Payload);
        }
    }

    /// <summary>
    /// Start and End keep the Unset default when missing.
    /// </summary>
    private IndexRange ReadIndexRange(RecordReader4 reader)
    {
        reader.BeginObject();
        IndexRange range = new IndexRange();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return range;
                case 1:
                    range.Start = reader.ReadInt();
                    continue;
                case 2:
                    range.End = reader.ReadInt();
                    continue;
            }
            reader.Skip(token.Payload);
        }
    }

    /// <summary>
    /// Values are read unsigned and cast to int where they are used.
    /// </summary>
    private RelativeOffset ReadRelativeOffset(RecordReader4 reader)
    {
        reader.BeginObject();
        RelativeOffset offset = new RelativeOffset();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return offset;
                case 1:
                    offset.First = reader.ReadUInt();
                    continue;
                case 2:
                    offset.Last = reader.ReadUInt();
                    continue;
            }
            reader.Skip(token.Payload);
        }
    }

    /// <summary>
    /// Only kind 1 sets Sheet; a sheet object without it leaves the previous Sheet value in place.
    /// </summary>
    private void ReadSheet(RecordReader4 reader)
    {
        reader.BeginObject();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 1:
                    Sheet = HeaderInfo.Deserialize(reader);
                    continue;
            }
            reader.Skip(token.Payload);
        }
    }

    private void ReadCoordinate(RecordReader4 reader, bool isRow, SheetTableBuilder table)
    {
        reader.BeginObject();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 1:
                    if (isRow)
                    {
                        RowIndex = reader.ReadIndex();
                        // The table offset is added only when the table has one and it is
                        // non-zero, so RowIndex already includes it by the time EmitCellReference
                        // uses it.
                        if (table != null && table.HasRowOffset && table.RowOffset != 0)
                        {
                            RowIndex += table.RowOffset;
                        }
                        continue;
                    }
                    ColumnIndex = reader.ReadIndex();
                    continue;
                case 2:
                    if (isRow)
                    {
                        // The stored flag marks the row as absolute. The table offset was already
                        // applied when the index was read.
                        IsRowRelative = !reader.ReadBool();
                        continue;
                    }
                    // The column flag is inverted the same way: a stored true means absolute.
                    IsColumnRelative = !reader.ReadBool();
                    continue;
            }
            reader.Skip(token.Payload);
        }
    }

    /// <summary>
    /// Both values start at Unset, so EmitRangeBounds can tell when Last was never read.
    /// </summary>
    private sealed class RelativeOffset
    {
        internal uint First = 1048576u;
        internal uint Last = 1048576u;
    }

    private sealed class IndexRange
    {
        internal int Start = 1048576;
        internal int End = 1048576;
    }
}
