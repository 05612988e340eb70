/*
 * Tracks what kind of object a formula belongs to (Action), that object (Target), a worksheet and
 * a row/column position, and renders them as text for messages that are thrown as formula
 * CellsExceptions or logged. Each SetXxx(target) overload first calls its parameterless twin,
 * which calls Reset, stores an ActionKind and in most cases zeroes Row and Column, and then the
 * overload stores the target. SetKind routes a kind, with or without a target, to those setters.
 * The message builders read Action and Target afterwards, so a matching setter must run before any
 * message is built. Subclasses provide category, workbook and worksheet lookups.
 */
using System;
using System.Text;
using System.Diagnostics;
using Aspose.Cells;

/// <summary>
/// Abstract base whose public fields are plain shared state that setters, CopyFrom and the text
/// builders read and write directly. It implements IDisposable only to drop its object references.
/// </summary>
internal abstract class EvalContext2 : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ActionKind Action;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlagAttribute]
    internal object Target;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlagAttribute]
    internal Worksheet Sheet;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int Row;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal short Column;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsRelative;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool ThrowOnError = true;

    public abstract RefKind GetCategory();
    public abstract bool IsEmpty();
    public abstract Workbook GetWorkbook();
    public abstract WorksheetCollection GetWorksheets();
    public abstract bool IsVolatile();

    protected EvalContext2()
    {
    }

    /// <summary>
    /// Only clears the two object references. Action, Row, Column and the flags keep their values,
    /// so the instance can still be reconfigured with a setter.
    /// </summary>
    public virtual void Dispose()
    {
        Target = null;
        Sheet = null;
    }

    public virtual void SetSheet(Worksheet sheet)
    {
        Sheet = sheet;
    }

    /// <summary>
    /// Leaves Sheet, Row, Column and ThrowOnError unchanged. Each parameterless setter below builds
    /// on it.
    /// </summary>
    public virtual void Reset()
    {
        Action = ActionKind.afyf;
        Target = null;
        IsRelative = false;
    }

    /// <summary>
    /// Unlike most setters, this does not zero Row and Column; the FormulaCell overload fills them
    /// instead.
    /// </summary>
    public virtual void SetCellArea()
    {
        Reset();
        Action = ActionKind.afyg;
    }

    /// <summary>
    /// Position 0,0 combined with IsRelative = true gives a fixed origin for relative references.
    /// </summary>
    public virtual void SetDefinedName()
    {
        Reset();
        Action = ActionKind.afyh;
        IsRelative = true;
        Row = 0;
        Column = 0;
    }

    /// <summary>
    /// Keeps the existing Row and Column, so the caller is expected to set the position itself.
    /// </summary>
    public virtual void SetFormatCondition()
    {
        Reset();
        Action = ActionKind.afyo;
        IsRelative = true;
    }

    public virtual void SetValidation()
    {
        Reset();
        Action = ActionKind.afyp;
        IsRelative = true;
    }

    public virtual void SetChart()
    {
        Reset();
        Action = ActionKind.afyi;
        Row = 0;
        Column = 0;
    }

    public virtual void SetSparkline()
    {
        Reset();
        Action = ActionKind.afyj;
        Row = 0;
        Column = 0;
    }

    public virtual void SetSparklineGroup()
    {
        Reset();
        Action = ActionKind.afyk;
        Row = 0;
        Column = 0;
    }

    public virtual void SetPivotCache()
    {
        Reset();
        Action = ActionKind.afyq;
        Row = 0;
        Column = 0;
    }

    public virtual void SetPivotTable()
    {
        Reset();
        Action = ActionKind.afys;
        Row = 0;
        Column = 0;
    }

    public virtual void SetTableField()
    {
        Reset();
        Action = ActionKind.afyr;
        Row = 0;
        Column = 0;
    }

    public virtual void SetShape()
    {
        Reset();
        Action = ActionKind.afym;
        Row = 0;
        Column = 0;
    }

    /// <summary>
    /// Also leaves Row and Column untouched.
    /// </summary>
    public virtual void SetListColumn()
    {
        Reset();
        Action = ActionKind.afyt;
    }

    public virtual void SetConnectionParameter()
    {
        Reset();
        Action = ActionKind.afyu;
        Row = 0;
        Column = 0;
    }

    /// <summary>
    /// Copies the cell's avdb and avdc into Row and Column; these are what AppendReferenceText
    /// prints for kind afyg.
    /// </summary>
    public virtual void SetCellArea(FormulaCell cell)
    {
        SetCellArea();
        Target = cell;
        Row = cell.avdb;
        Column = cell.avdc;
    }

    public virtual void SetDefinedName(NameRecord2 name)
    {
        SetDefinedName();
        Target = name;
    }

    /// <summary>
    /// The reset is skipped when the kind is already afyo, so a Row/Column set for an earlier
    /// condition survives when the target changes.
    /// </summary>
    public virtual void SetFormatCondition(FormatCondition condition)
    {
        if (Action != ActionKind.afyo)
        {
            SetFormatCondition();
        }
        Target = condition;
    }

    /// <summary>
    /// Uses the same skip-if-already-set rule as SetFormatCondition, here for kind afyp.
    /// </summary>
    public virtual void SetValidation(Validation validation)
    {
        if (Action != ActionKind.afyp)
        {
            SetValidation();
        }
        Target = validation;
    }

    public virtual void SetChart(ChartSeriesSource source)
    {
        SetChart();
        Target = source;
    }

    public virtual void SetPivotCache(CacheField field)
    {
        SetPivotCache();
        Target = field;
    }

    public virtual void SetPivotTable(PivotSource source)
    {
        SetPivotTable();
        Target = source;
    }

    public virtual void SetTableField(PageRef pageRef)
    {
        SetTableField();
        Target = pageRef;
    }

    public virtual void SetShape(Aspose.Cells.Drawing.Shape shape)
    {
        SetShape();
        Target = shape;
    }

    public virtual void SetListColumn(Aspose.Cells.Tables.ListColumn listColumn)
    {
        SetListColumn();
        Target = listColumn;
    }

    public virtual void SetSparkline(Aspose.Cells.Charts.Sparkline sparkline)
    {
        SetSparkline();
        Target = sparkline;
    }

    public virtual void SetSparklineGroup(Aspose.Cells.Charts.SparklineGroup group)
    {
        SetSparklineGroup();
        Target = group;
    }

    public virtual void SetConnectionParameter(Aspose.Cells.ExternalConnections.ConnectionParameter parameter)
    {
        SetConnectionParameter();
        Target = parameter;
    }

    /// <summary>
    /// Switches the kind without setting a target and reports false for any kind that has no case
    /// here. Target is left null by Reset, which matters for kinds whose text building casts
    /// Target.
    /// </summary>
    public virtual bool SetKind(ActionKind kind)
    {
        switch (kind)
        {
            case ActionKind.afyg:
                SetCellArea();
                return true;
            case ActionKind.afyh:
                SetDefinedName();
                return true;
            case ActionKind.afyi:
                SetChart();
                return true;
            case ActionKind.afym:
                SetShape();
                return true;
            case ActionKind.afyo:
                SetFormatCondition();
                return true;
            case ActionKind.afyp:
                SetValidation();
                return true;
            case ActionKind.afyq:
                SetPivotCache();
                return true;
            case ActionKind.afys:
                SetPivotTable();
                return true;
            case ActionKind.afyr:
                SetTableField();
                return true;
            case ActionKind.afyt:
                SetListColumn();
                return true;
            case ActionKind.afyj:
                SetSparkline();
                return true;
            case ActionKind.afyk:
                SetSparklineGroup();
                return true;
            case ActionKind.afyu:
                SetConnectionParameter();
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// The casts throw InvalidCastException if target does not match the kind.
    /// </summary>
    public virtual bool SetKind(ActionKind kind, object target)
    {
        switch (kind)
        {
            case ActionKind.afyg:
                SetCellArea((FormulaCell)target);
                return true;
            case ActionKind.afyh:
                SetDefinedName((NameRecord2)target);
                return true;
            case ActionKind.afyo:
                SetFormatCondition((FormatCondition)target);
                return true;
            case ActionKind.afyp:
                SetValidation((Validation)target);
                return true;
            case ActionKind.afyi:
                SetChart((ChartSeriesSource)target);
                return true;
            case ActionKind.afyj:
                SetSparkline((Aspose.Cells.Charts.Sparkline)target);
                return true;
            case ActionKind.afyk:
                SetSparklineGroup((Aspose.Cells.Charts.SparklineGroup)target);
                return true;
            case ActionKind.afyq:
                SetPivotCache((CacheField)target);
                return true;
            case ActionKind.afys:
                SetPivotTable((PivotSource)target);
                return true;
            case ActionKind.afyr:
                SetTableField((PageRef)target);
                return true;
            case ActionKind.afym:
                SetShape((Aspose.Cells.Drawing.Shape)target);
                return true;
            case ActionKind.afyt:
                SetListColumn((Aspose.Cells.Tables.ListColumn)target);
                return true;
            // Kinds without a case here still return true. They get a Reset, and the raw kind and
            // target are stored without touching Row or Column.
            default:
                Reset();
                Action = kind;
                Target = target;
                return true;
        }
    }

    /// <summary>
    /// Copies all seven fields. Target and Sheet are reference assignments, so both contexts then
    /// point at the same owner objects.
    /// </summary>
    public void CopyFrom(EvalContext2 other)
    {
        Sheet = other.Sheet;
        Action = other.Action;
        Target = other.Target;
        Row = other.Row;
        Column = other.Column;
        IsRelative = other.IsRelative;
        ThrowOnError = other.ThrowOnError;
    }

    internal void AppendFormulaText(string text)
    {
        StringBuilder builder = new StringBuilder(text);
        ValidateAndAppend(builder);
    }

    /// <summary>
    /// Despite its name, this method never validates anything. With ThrowOnError it always throws,
    /// and otherwise it logs only when ExceptionFormatter.ShouldLog() is true. If it neither throws
    /// nor logs, the builder is left unchanged.
    /// </summary>
    internal void ValidateAndAppend(StringBuilder builder)
    {
        if (ThrowOnError)
        {
            AppendFunctionCall(builder);
            throw new CellsException(ExceptionType.Formula, builder.ToString());
        }
        if (ExceptionFormatter.ShouldLog())
        {
            AppendFunctionCall(builder);
            ExceptionFormatter.LogMessage(builder.ToString());
        }
    }

    /// <summary>
    /// Wraps the reference text between a fixed opening string from StringTable and a closing ')'.
    /// </summary>
    internal void AppendFunctionCall(StringBuilder builder)
    {
        builder.Append(StringTable.xjd(-301461204));
        AppendReferenceText(builder);
        builder.Append(')');
    }

    internal string FormatFunctionCall(string text)
    {
        StringBuilder builder = new StringBuilder(text);
        AppendFunctionCall(builder);
        return builder.ToString();
    }

    /// <summary>
    /// Builds the same "(reference)" suffix as AppendWrapped but then throws or logs it. Logging is
    /// narrower than in ValidateAndAppend: the category must be afpy and the parser's byek field
    /// must differ from byex.
    /// </summary>
    internal void AppendOperand(StringBuilder builder)
    {
        if (ThrowOnError)
        {
            builder.Append('(');
            AppendReferenceText(builder);
            builder.Append(')');
            throw new CellsException(ExceptionType.Formula, builder.ToString());
        }
        // Because && short-circuits, the cast to FormulaParser3 is only evaluated when
        // GetCategory() returns afpy.
        if (ExceptionFormatter.ShouldLog() && GetCategory() == RefKind.afpy && ((FormulaParser3)this).byek != CellFlags2.byex)
        {
            builder.Append('(');
            AppendReferenceText(builder);
            builder.Append(')');
            ExceptionFormatter.LogMessage(builder.ToString());
        }
    }

    internal void AppendOperandMessage(string text)
    {
        StringBuilder builder = new StringBuilder(text);
        AppendOperand(builder);
    }

    /// <summary>
    /// Puts a fixed StringTable prefix before the caller's text, so the message reads prefix, text,
    /// then the wrapped reference.
    /// </summary>
    internal void AppendOperandText(string text)
    {
        StringBuilder builder = new StringBuilder(StringTable.xjd(-301461128));
        builder.Append(text);
        AppendOperand(builder);
    }

    /// <summary>
    /// Formats the reference only; unlike AppendOperand, it neither throws nor logs.
    /// </summary>
    internal virtual void AppendWrapped(StringBuilder builder)
    {
        builder.Append('(');
        AppendReferenceText(builder);
        builder.Append(')');
    }

    internal virtual string FormatWrapped(string text)
    {
        StringBuilder builder = new StringBuilder(text);
        AppendWrapped(builder);
        return builder.ToString();
    }

    /// <summary>
    /// Each case starts with its own fixed StringTable label and then appends details taken from
    /// Target or from Row/Column. Kinds afyj, afyk, afyt and afyu have no case and fall to default,
    /// so a sparkline context prints the sheet and position 0,0.
    /// </summary>
    internal void AppendReferenceText(StringBuilder builder)
    {
        ActionKind kind = Action;
        switch (kind)
        {
            // Uses the stored Row and Column, not the target cell, so any later change to those
            // fields shows up in the text.
            case ActionKind.afyg:
                builder.Append(StringTable.xjd(-301461162));
                if (Sheet != null)
                {
                    builder.Append(Sheet.Name);
                    builder.Append('!');
                }
                CellsHelper.cbpb(builder, Row, Column);
                return;
            // Requires Target to be a NameRecord2. After the parameterless SetDefinedName, Target
            // is null, and this cast and field access would fail.
            case ActionKind.afyh:
                {
                    builder.Append(StringTable.xjd(-301459783));
                    NameRecord2 nameRecord = (NameRecord2)Target;
                    // A positive entryIndex is one-based. For example, entryIndex 3 prints "[2]"
                    // when IsBit16() is true, or otherwise the name of GetWorksheets()[2],
                    // followed by "!" and the name text.
                    if (nameRecord.entryIndex > 0)
                    {
                        if (nameRecord.IsBit16())
                        {
                            builder.Append('[');
                            builder.Append(NumberFormatter.FormatInt(nameRecord.entryIndex - 1));
                            builder.Append(']');
                        }
                        else
                        {
                            builder.Append(GetWorksheets()[nameRecord.entryIndex - 1].Name);
                        }
                        builder.Append('!');
                        builder.Append(nameRecord.text);
                    }
                    else if (Sheet != null)
                    {
                        builder.Append(nameRecord.text);
                        builder.Append(StringTable.xjd(-301459796));
                        builder.Append(Sheet.Name);
                    }
                    else
                    {
                        builder.Append(nameRecord.text);
                    }
                    return;
                }
            // Falls back to just the Sheet name when there is no series source or the source has
            // no owner chart. Otherwise it points at the chart object's upper-left cell on the
            // chart's own worksheet.
            case ActionKind.afyi:
                {
                    builder.Append(StringTable.xjd(-301459822));
                    if (Target == null)
                    {
                        if (Sheet != null)
                        {
                            builder.Append(StringTable.xjd(-301459835));
                            builder.Append(Sheet.Name);
                        }
                        break;
                    }
                    Aspose.Cells.Charts.Chart chart = ((ChartSeriesSource)Target).OwnerChart;
                    if (chart == null)
                    {
                        if (Sheet != null)
                        {
                            builder.Append(StringTable.xjd(-301459835));
                            builder.Append(Sheet.Name);
                        }
                        break;
                    }
                    builder.Append(StringTable.xjd(-301459835));
                    builder.Append(chart.Worksheet.Name);
                    builder.Append('!');
                    CellsHelper.cbpb(builder, chart.ChartObject.UpperLeftRow, chart.ChartObject.UpperLeftColumn);
                    break;
                }
            // Only the first CellArea in cfhz is printed, even when the condition covers several.
            // The sheet name comes from cfgp.cfic, not from Sheet.
            case ActionKind.afyo:
                {
                    builder.Append(StringTable.xjd(-301459726));
                    if (Target == null)
                    {
                        if (Sheet != null)
                        {
                            builder.Append(StringTable.xjd(-301459835));
                            builder.Append(Sheet.Name);
                        }
                        break;
                    }
                    FormatCondition formatCondition = (FormatCondition)Target;
                    builder.Append(StringTable.xjd(-301459835));
                    builder.Append(formatCondition.cfgp.cfic.Name);
                    if (formatCondition.cfgp.cfhz.bzle() > 0)
                    {
                        builder.Append('!');
                        CellArea cellArea = formatCondition.cfgp.cfhz[0];
                        CellsHelper.cbpb(builder, cellArea.StartRow, cellArea.StartColumn);
                        // The ":" and end corner are appended only when cblm() returns false for
                        // the area.
                        if (!cellArea.cblm())
                        {
                            builder.Append(':');
                            CellsHelper.cbpb(builder, cellArea.EndRow, cellArea.EndColumn);
                        }
                    }
                    break;
                }
            // Mirrors the format-condition case: the sheet comes from cilv.cimr(), and only the
            // first area in cils is shown.
            case ActionKind.afyp:
                {
                    builder.Append(StringTable.xjd(-301459757));
                    if (Target == null)
                    {
                        if (Sheet != null)
                        {
                            builder.Append(StringTable.xjd(-301459835));
                            builder.Append(Sheet.Name);
                        }
                        break;
                    }
                    Validation validation = (Validation)Target;
                    builder.Append(StringTable.xjd(-301459835));
                    builder.Append(validation.cilv.cimr().Name);
                    if (validation.cils.bzle() > 0)
                    {
                        CellArea cellArea2 = validation.cils[0];
                        builder.Append('!');
                        CellsHelper.cbpb(builder, cellArea2.StartRow, cellArea2.StartColumn);
                        if (!cellArea2.cblm())
                        {
                            builder.Append(':');
                            CellsHelper.cbpb(builder, cellArea2.EndRow, cellArea2.EndColumn);
                        }
                    }
                    break;
                }
            // Requires Target to be a non-null CacheField. The SourceType name is always written,
            // and the bracketed cgib and cgid parts appear only when they are non-null.
            case ActionKind.afyq:
                {
                    Aspose.Cells.Pivot.PivotCache pivotCache = ((CacheField)Target).GetPivotCache();
                    builder.Append(StringTable.xjd(-301459911));
                    builder.Append(pivotCache.SourceType.ToString());
                    if (pivotCache.cgib != null)
                    {
                        builder.Append(StringTable.xjd(-301459943));
                        builder.Append(pivotCache.cgib);
                        builder.Append(']');
                    }
                    if (pivotCache.cgid != null)
                    {
                        builder.Append(StringTable.xjd(-301459948));
                        AppendSource(pivotCache.cgid, builder);
                        builder.Append(']');
                    }
                    // Closes the bracket opened by the prefix; the optional Sheet name comes after
                    // it.
                    builder.Append(']');
                    if (Sheet != null)
                    {
                        builder.Append(StringTable.xjd(-301459835));
                        builder.Append(Sheet.Name);
                        break;
                    }
                    break;
                }
            // Requires Target to be a PageRef; its cafc value goes inside the brackets.
            case ActionKind.afyr:
                {
                    PageRef pageRef = (PageRef)Target;
                    builder.Append(StringTable.xjd(-301459848));
                    builder.Append(pageRef.cafc);
                    builder.Append(']');
                    if (Sheet != null)
                    {
                        builder.Append(StringTable.xjd(-301459835));
                        builder.Append(Sheet.Name);
                        break;
                    }
                    break;
                }
            // Requires Target to be a PivotSource; the bracketed part is produced by the
            // AppendSource overload below.
            case ActionKind.afys:
                builder.Append(StringTable.xjd(-301459876));
                AppendSource((PivotSource)Target, builder);
                builder.Append(']');
                if (Sheet != null)
                {
                    builder.Append(StringTable.xjd(-301459835));
                    builder.Append(Sheet.Name);
                    break;
                }
                break;
            // The worksheet name is reached through shape.ceiy().celf(), so Sheet is ignored, and
            // the shape's upper-left cell follows "!".
            case ActionKind.afym:
                {
                    builder.Append(StringTable.xjd(-301459529));
                    Aspose.Cells.Drawing.Shape shape = (Aspose.Cells.Drawing.Shape)Target;
                    builder.Append(shape.ceiy().celf().Name);
                    builder.Append('!');
                    CellsHelper.cbpb(builder, shape.UpperLeftRow, shape.UpperLeftColumn);
                    break;
                }
            // Also used for every kind with no case above. It prints the optional Sheet name and
            // then the stored Row/Column.
            default:
                builder.Append(StringTable.xjd(-301459554));
                if (Sheet != null)
                {
                    builder.Append(Sheet.Name);
                    builder.Append('!');
                }
                CellsHelper.cbpb(builder, Row, Column);
                break;
        }
    }

    /// <summary>
    /// Dispatches on GetSourceType() and casts the same object through object to the concrete
    /// source class. This cast fails if the reported type and the runtime class disagree.
    /// </summary>
    private void AppendSource(PivotSource source, StringBuilder builder)
    {
        Aspose.Cells.Pivot.PivotTableSourceType sourceType = source.GetSourceType();
        switch (sourceType)
        {
            case Aspose.Cells.Pivot.PivotTableSourceType.Sheet:
                builder.Append(StringTable.xjd(-301459570));
                AppendSource((PivotCacheSheetSource)(object)source, builder);
                break;
            // Writes the item count and then each item's index and Window. With two items, for
            // example, this gives the count 2, then entries 0 and 1 each followed by a separator,
            // and finally "}".
            case Aspose.Cells.Pivot.PivotTableSourceType.Consolidation:
                {
                    builder.Append(StringTable.xjd(-301459459));
                    ConsolidationItem[] items = ((PivotFieldSet)(object)source).abse;
                    builder.Append(StringTable.xjd(-301459484));
                    builder.Append(NumberFormatter.FormatInt(items.Length));
                    builder.Append(StringTable.xjd(-301459510));
                    for (int i = 0; i < items.Length; i++)
                    {
                        builder.Append(NumberFormatter.FormatInt(i));
                        builder.Append(StringTable.xjd(-301394131));
                        AppendSource(items[i].Window, builder);
                        builder.Append(StringTable.xjd(-301374025));
                    }
                    builder.Append('}');
                    break;
                }
            // The External, Scenario and unknown source types append only a fixed label, with no
            // range details.
            case Aspose.Cells.Pivot.PivotTableSourceType.External:
                builder.Append(StringTable.xjd(-301459519));
                break;
            case Aspose.Cells.Pivot.PivotTableSourceType.Scenario:
                builder.Append(StringTable.xjd(-301459659));
                break;
            default:
                builder.Append(StringTable.xjd(-301459687));
                break;
        }
    }

    /// <summary>
    /// Prefers CurrentRange and falls back to PreviousRange. If both are null, nothing is appended
    /// and only the caller's brackets remain.
    /// </summary>
    private void AppendSource(PivotCacheSheetSource source, StringBuilder builder)
    {
        // The range writes itself into the builder through chad, so its text format is decided by
        // the range class.
        if (source.CurrentRange != null)
        {
            builder.Append(StringTable.xjd(-301459698));
            source.CurrentRange.chad(builder);
        }
        else if (source.PreviousRange != null)
        {
            builder.Append(StringTable.xjd(-301459591));
            source.PreviousRange.chad(builder);
        }
    }
}
