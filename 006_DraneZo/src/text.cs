/*
 * Holds four layout and drawing helpers: a positioned text element with size and font, a wrapper
 * over a GDI+ texture brush, a row stepper for tables with row-spanning cells, and an enumerator
 * that stops after a fixed count. The text element joins visitors and renderers by double
 * dispatch, calling back the overload for its own type. The brush wrapper converts wrap modes,
 * matrices and matrix orders between the program's types and GDI+ types. The row stepper turns an
 * array of rows into a list of length, penalty and filler items, using shared row and step state
 * that has to be reset at the start of each layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// A scene element whose bounds come from its location and a stored size; its text starts null and
/// its font starts as the shared default.
/// </summary>
[Serializable]
internal sealed class TextElement3 : SceneElement
{
    private static readonly StyledFont DefaultFont;
    private string text;
    private SizeF size;
    /// <summary>
    /// This initializer can read DefaultFont because the static constructor has run before any
    /// instance exists.
    /// </summary>
    private StyledFont font = DefaultFont;
    /// <summary>
    /// The size is stored as given and not checked, so a negative width or height goes straight
    /// into GetBounds.
    /// </summary>
    public TextElement3(PointF location, string name, SizeF size)
        : base(location, name)
    {
        this.size = size;
    }

    public TextElement3()
    {
    }

    public SizeF GetSize()
    {
        return size;
    }

    public void SetSize(SizeF value)
    {
        size = value;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public StyledFont GetFont()
    {
        return font;
    }

    public void SetFont(StyledFont value)
    {
        font = value;
    }

    /// <summary>
    /// The rectangle starts at the element's location and spans the stored size, so a location of
    /// (10, 20) and size 100×30 gives a rectangle reaching to (110, 50).
    /// </summary>
    public override RectangleF GetBounds()
    {
        return new RectangleF(GetLocation(), size);
    }

    public override void Accept(ElementVisitor visitor)
    {
        visitor.Visit(this);
    }

    public override void Accept(PageRenderer5 renderer)
    {
        renderer.Visit(this);
    }

    /// <summary>
    /// The requested type is ignored, so every call returns this element.
    /// </summary>
    public override Element4 GetService(Type serviceType)
    {
        return this;
    }

    /// <summary>
    /// The default font is built once per process, at 12 points with regular style.
    /// </summary>
    static TextElement3()
    {
        DefaultFont = FontFactory.GetDefault().CreateFont(StringTable5.Lookup(-844735122), 12f, FontStyle.Regular);
    }
}
internal sealed class TexturedBrush : BrushBase
{
    private TextureBrush brush;
    /// <summary>
    /// Takes over the given native brush without copying it, so Dispose on this wrapper disposes
    /// that brush too.
    /// </summary>
    internal TexturedBrush(TextureBrush textureBrush)
    {
        brush = textureBrush;
    }

    public TexturedBrush(BitmapWrapper image, WrapModeValue wrapMode)
    {
        brush = new TextureBrush(image.GetBitmap(), WrapModeConverter.ToGdiWrapMode(wrapMode));
    }

    public TexturedBrush(BitmapWrapper image, WrapModeValue wrapMode, FloatRectangle bounds)
    {
        brush = new TextureBrush(image.GetBitmap(), WrapModeConverter.ToGdiWrapMode(wrapMode), bounds.ToRectangleF());
    }

    internal override Brush GetNativeBrush()
    {
        return brush;
    }

    /// <summary>
    /// Wraps a clone of the native brush, so disposing the copy leaves this instance untouched.
    /// </summary>
    public override object Clone()
    {
        return new TexturedBrush((TextureBrush)brush.Clone());
    }

    public override void Dispose()
    {
        brush.Dispose();
    }

    public MatrixWrapper GetTransform()
    {
        return new MatrixWrapper(brush.Transform);
    }

    public void SetTransform(MatrixWrapper matrix)
    {
        brush.Transform = matrix.ToMatrix();
    }

    public WrapModeValue GetWrapMode()
    {
        return WrapModeConverter.FromGdiWrapMode(brush.WrapMode);
    }

    public void SetWrapMode(WrapModeValue wrapMode)
    {
        brush.WrapMode = WrapModeConverter.ToGdiWrapMode(wrapMode);
    }

    /// <summary>
    /// A texture brush can also hold a non-bitmap image such as a metafile, and that case throws
    /// instead of being wrapped.
    /// </summary>
    public BitmapWrapper GetImage()
    {
        if (!(brush.Image is Bitmap))
        {
            throw new Exception(StringTable5.Lookup(-845046484));
        }

        return new BitmapWrapper((Bitmap)brush.Image);
    }

    public void ResetTransform()
    {
        brush.ResetTransform();
    }

    /// <summary>
    /// With no order given, GDI+ prepends the matrix to the current transform.
    /// </summary>
    public void MultiplyTransform(MatrixWrapper matrix)
    {
        brush.MultiplyTransform(matrix.ToMatrix());
    }

    public void MultiplyTransform(MatrixWrapper matrix, MatrixOrder3 order)
    {
        Matrix gdiMatrix = matrix.ToMatrix();
        brush.MultiplyTransform(gdiMatrix, MatrixOrderExtensions.ToMatrixOrder(order));
    }

    public void TranslateTransform(float dx, float dy)
    {
        brush.TranslateTransform(dx, dy);
    }

    public void TranslateTransform(float dx, float dy, MatrixOrder3 order)
    {
        brush.TranslateTransform(dx, dy, MatrixOrderExtensions.ToMatrixOrder(order));
    }

    public void ScaleTransform(float sx, float sy)
    {
        brush.ScaleTransform(sx, sy);
    }

    public void ScaleTransform(float sx, float sy, MatrixOrder3 order)
    {
        brush.ScaleTransform(sx, sy, MatrixOrderExtensions.ToMatrixOrder(order));
    }

    public void RotateTransform(float angle)
    {
        brush.RotateTransform(angle);
    }

    public void RotateTransform(float angle, MatrixOrder3 order)
    {
        brush.RotateTransform(angle, MatrixOrderExtensions.ToMatrixOrder(order));
    }
}
/// <summary>
/// Walks a group of rows step by step, keeping a list of the row-spanning cells that are active.
/// For each step it emits a content item, a break item with penalties and header or footer lengths,
/// and a filler item when the step falls short.
/// </summary>
internal sealed class LineBreaker
{
    /// <summary>
    /// Spanning cells that take part in the current step; cells starting on the next row wait in
    /// pendingNodes until MoveToNextRow moves them here.
    /// </summary>
    internal List<SpanCell> activeNodes = new List<SpanCell>();
    private List<SpanCell> pendingNodes = new List<SpanCell>();
    private LineBuilder builder;

    private RowData[] rows;

    private int columnCount;

    /// <summary>
    /// Sum of the rows' optimum heights, against which each step's overflow is measured.
    /// </summary>
    private int totalLength;

    /// <summary>
    /// Optimum height of all rows before the next one, passed to each newly activated cell as its
    /// start offset.
    /// </summary>
    private int previousRowsLength;

    private int rowIndex;

    /// <summary>
    /// True once every cell ending on the current row has finished at the current step.
    /// </summary>
    private bool rowFinished;

    /// <summary>
    /// Set after a row finishes while more steps remain before the next row is entered; while it is
    /// set, each position also records the next row.
    /// </summary>
    private bool delayingNextRow;

    /// <summary>
    /// Running maximum of the first-step lengths of all activated cells; only Reset sets it back to
    /// zero.
    /// </summary>
    private int firstStep;

    /// <summary>
    /// Set when a finished row's tallest remaining height is below the requested step; it makes the
    /// next break item's penalty DefaultLimit, once.
    /// </summary>
    private bool firstStepTooLarge;

    /// <summary>
    /// Starts at 9 in ComputeKeepStrength; any other value forces a break with the opposite of
    /// DefaultLimit as penalty.
    /// </summary>
    private int keepStrength;

    public LineBreaker(LineBuilder owner)
    {
        builder = owner;
        columnCount = owner.GetLayout().Context().GetColumnCount();
    }

    /// <summary>
    /// Must run before each layout, since all step and row state persists across calls on this
    /// instance.
    /// </summary>
    private void Reset(RowData[] trows)
    {
        rows = trows;
        previousRowsLength = 0;
        rowIndex = 0;
        activeNodes.Clear();
        pendingNodes.Clear();
        delayingNextRow = false;
        firstStep = 0;
        firstStepTooLarge = false;
    }

    private void ComputeTotalLength()
    {
        totalLength = 0;
        for (int i = 0; i < rows.Length; i++)
        {
            totalLength += rows[i].GetHeight().GetOptimum();
        }
    }

    /// <summary>
    /// For each active cell, subtracts the optimum heights of the rows after the current one that
    /// the cell still spans, and keeps the largest result. It then adds the optimum heights of
    /// every row after the current one. For example, a remaining length of 50 over one later row of
    /// 20, followed by rows of 20 and 30, gives 30 + 50 = 80.
    /// </summary>
    private int GetMaxRemainingLength()
    {
        int maxLength = 0;
        IValueCell<SpanCell> cells = new ListIterator<SpanCell>(activeNodes);
        while (cells.HasValue())
        {
            SpanCell current = cells.GetValue();
            int remaining = current.GetRemainingLength();
            CellGroup group = current.GetCellGroup();
            // The cell's absolute row index minus the first row's index converts it into an index
            // into this array, so the loop stops at the cell's last spanned row.
            for (int i = rowIndex + 1; i < group.GetRowIndex() - rows[0].GetIndex() + group.GetSource().GetRowSpan(); i++)
            {
                remaining -= rows[i].GetHeight().GetOptimum();
            }

            maxLength = Math.Max(maxLength, remaining);
        }

        int result = maxLength;
        for (int i = rowIndex + 1; i < rows.Length; i++)
        {
            result += rows[i].GetHeight().GetOptimum();
        }

        return result;
    }

    /// <summary>
    /// Only cells that have a source and span rows become SpanCells; other cells in the row are
    /// skipped.
    /// </summary>
    private void ActivateCells(List<SpanCell> rowspanningcells, int index)
    {
        RowData row = rows[index];
        for (int i = 0; i < columnCount; i++)
        {
            TrackNode cell = row.GetCell(i);
            if (!cell.HasNoSource())
            {
                if (cell.IsSpanning())
                {
                    rowspanningcells.Add(new SpanCell((CellGroup)(object)cell, row, index, previousRowsLength, GetLayout()));
                }
            }
        }
    }

    /// <summary>
    /// Each loop pass emits the items for one step and ends when GetNextStep returns a negative
    /// value. The loop body always runs once, so lastPosition is set before it is flagged Last.
    /// </summary>
    public List<IShapeLayer> Layout(ShapeStyle4 style, RowData[] trows, int column)
    {
        Reset(trows);
        ActivateCells(activeNodes, 0);
        ComputeTotalLength();
        List<IShapeLayer> list = new List<IShapeLayer>();
        int step = GetFirstStep();
        int laidOut = 0;
        RowStepPosition lastPosition = null;
        while (true)
        {
            int maxRemaining = GetMaxRemainingLength();
            // Positive overflow means this step plus the longest remaining content exceeds the
            // total. For example, step 30, remaining 80 and total 100 give overflow 10, boxLength
            // 20 and laidOut 20.
            int overflow = step + maxRemaining - totalLength;
            int boxLength = step - laidOut - Math.Max(0, overflow);
            // With negative overflow the shortfall is also counted as laid out, to match the
            // filler item added below. For example, step 30, remaining 60 and total 100 give
            // overflow −10, boxLength 30 and laidOut 40.
            laidOut += boxLength + Math.Max(0, -overflow);
            List<FootnoteEntry> footnotes = new List<FootnoteEntry>();
            List<CellPart> parts = new List<CellPart>(activeNodes.Count);
            IValueCell<SpanCell> cells = new ListIterator<SpanCell>(activeNodes);
            while (cells.HasValue())
            {
                SpanCell current = cells.GetValue();
                CellPart item = current.GetStepContent();
                parts.Add(item);
                current.AddFootnotes(footnotes);
            }

            RowStepPosition position = new RowStepPosition(GetLayout(), parts, rows[rowIndex]);
            // delayingNextRow is set only when the current row is not the last one, so rowIndex +
            // 1 is in range here.
            if (delayingNextRow)
            {
                position.SetNextRow(rows[rowIndex + 1]);
            }

            if (list.Count == 0)
            {
                position.SetFlag(RowStepPosition.First, true);
            }

            lastPosition = position;
            // The content item is a DeleteChange when no active cell added footnotes; otherwise it
            // is a FootnoteBox that carries those footnotes.
            if (footnotes.Count == 0)
            {
                list.Add(new DeleteChange(boxLength, position, false));
            }
            else
            {
                list.Add(new FootnoteBox(boxLength, footnotes, new List<FootnoteLink>(), position, false));
            }

            int penaltyLength = Math.Max(0, overflow);
            HeaderFooterPosition headerFooter = new HeaderFooterPosition(GetLayout());
            // Header and footer lengths count only toward the break item of column 0.
            if (column == 0)
            {
                if (!GetLayout().Context().IsHeaderOmitted())
                {
                    penaltyLength += builder.GetHeaderLength();
                    headerFooter.Header = builder.GetHeaderElements();
                }

                if (!GetLayout().Context().IsFooterOmitted())
                {
                    penaltyLength += builder.GetFooterLength();
                    headerFooter.Footer = builder.GetFooterElements();
                }
            }

            ColorFlags2 flags = GetLayout().GetKeepFlags();
            int maxPenaltyLength = 0;
            cells = new ListIterator<SpanCell>(activeNodes);
            while (cells.HasValue())
            {
                SpanCell current = cells.GetValue();
                flags = flags.Combine(current.GetKeepFlags());
                maxPenaltyLength = Math.Max(maxPenaltyLength, current.GetPenaltyLength());
            }

            // If the row is unfinished, its keep-together setting counts; if it is finished, the
            // keep-after of this row and keep-before of the next row count, along with their break
            // settings.
            if (!rowFinished)
            {
                flags = flags.Combine(rows[rowIndex].GetKeepTogether());
            }
            else if (rowIndex < rows.Length - 1)
            {
                flags = flags.Combine(rows[rowIndex].GetKeepAfter());
                flags = flags.Combine(rows[rowIndex + 1].GetKeepBefore());
                keepStrength = PriorityResolver.HigherPriority(keepStrength, rows[rowIndex].GetBreakAfter());
                keepStrength = PriorityResolver.HigherPriority(keepStrength, rows[rowIndex + 1].GetBreakBefore());
            }

            int penalty = flags.GetPenalty();
            // The flag is cleared when it is used, so only the break right after the short step
            // gets this penalty.
            if (firstStepTooLarge)
            {
                firstStepTooLarge = false;
                penalty = ElementBase2.DefaultLimit;
            }

            penalty = Math.Max(penalty, maxPenaltyLength);
            int breakContext = flags.GetContext();
            // A raised keep strength overrides all penalties computed above, and its value becomes
            // the break context.
            if (keepStrength != 9)
            {
                penalty = -ElementBase2.DefaultLimit;
                breakContext = keepStrength;
            }

            list.Add(new EditGroup(headerFooter, penaltyLength, penalty, breakContext, style));
            // This filler carries the length by which the step fell short of the total, which
            // laidOut already includes.
            if (overflow < 0)
            {
                list.Add(new EventArgsLite(-overflow, 0, 0, new AnnotationEntry((ITreeNode)null), true));
            }

            step = GetNextStep();
            if (step < 0)
            {
                break;
            }
        }

        lastPosition.SetFlag(RowStepPosition.Last, true);
        return list;
    }

    /// <summary>
    /// Spreads the largest first-step length to all active cells, then advances to that step. The
    /// result may be lower if the first row finishes earlier.
    /// </summary>
    private int GetFirstStep()
    {
        UpdateFirstStep(activeNodes);
        ApplyFirstStep();
        int step = AdvanceStep(firstStep);
        ComputeKeepStrength(step);
        return step;
    }

    /// <summary>
    /// When a finished row is the last one, returns −1 to end the layout. Otherwise it first tries
    /// smaller steps on the current row. It enters the next row only when no cell has a next step,
    /// the step reaches firstStep, or the step exceeds the row's explicit maximum height.
    /// </summary>
    private int GetNextStep()
    {
        if (rowFinished)
        {
            if (rowIndex == rows.Length - 1)
            {
                return -1;
            }

            rowFinished = false;
            RemoveFinishedCells();
            delayingNextRow = true;
        }

        if (delayingNextRow)
        {
            int step = GetMinStep();
            // A negative step means no active cell has a further step.
            if (step < 0 || step >= firstStep || step > rows[rowIndex].GetExplicitHeight().GetMaximum())
            {
                delayingNextRow = false;
                step = firstStep;
                MoveToNextRow();
                ApplyFirstStep();
                step = AdvanceStep(step);
            }

            ComputeKeepStrength(step);
            return step;
        }

        int nextStep = GetMinStep();
        nextStep = AdvanceStep(nextStep);
        ComputeKeepStrength(nextStep);
        return nextStep;
    }

    private void UpdateFirstStep(List<SpanCell> rowspancolls)
    {
        IValueCell<SpanCell> cells = new ListIterator<SpanCell>(rowspancolls);
        while (cells.HasValue())
        {
            SpanCell current = cells.GetValue();
            firstStep = Math.Max(firstStep, current.GetFirstStepLength());
        }
    }

    /// <summary>
    /// Returns the smallest non-negative next step among the active cells, or −1 if none has one,
    /// including when there are no active cells.
    /// </summary>
    private int GetMinStep()
    {
        int minStep = int.MaxValue;
        bool found = false;
        IValueCell<SpanCell> cells = new ListIterator<SpanCell>(activeNodes);
        while (cells.HasValue())
        {
            SpanCell current = cells.GetValue();
            int nextStep = current.GetNextStep();
            if (nextStep >= 0)
            {
                found = true;
                minStep = Math.Min(minStep, nextStep);
            }
        }

        if (found)
        {
            return minStep;
        }

        return -1;
    }

    private void ApplyFirstStep()
    {
        IValueCell<SpanCell> cells = new ListIterator<SpanCell>(activeNodes);
        while (cells.HasValue())
        {
            SpanCell current = cells.GetValue();
            current.SetFirstStep(firstStep);
        }
    }

    /// <summary>
    /// Restarts at 9 and raises the strength with each active cell's keep strength for the given
    /// step, using PriorityResolver.
    /// </summary>
    private void ComputeKeepStrength(int spanning)
    {
        keepStrength = 9;
        IValueCell<SpanCell> cells = new ListIterator<SpanCell>(activeNodes);
        while (cells.HasValue())
        {
            SpanCell current = cells.GetValue();
            keepStrength = PriorityResolver.HigherPriority(keepStrength, current.GetKeepStrength(spanning));
        }
    }

    /// <summary>
    /// A row counts as finished when every cell ending on it is finished at the given step; a row
    /// with no ending cells finishes at once. On finishing, the step becomes the tallest remaining
    /// height of the ending cells, and cells that continue get it as their last step. For example,
    /// a requested step of 50 with remaining heights of 40 and 45 returns 45 and sets
    /// firstStepTooLarge.
    /// </summary>
    private int AdvanceStep(int spanning)
    {
        rowFinished = true;
        IValueCell<SpanCell> cells = new ListIterator<SpanCell>(activeNodes);
        while (cells.HasValue())
        {
            SpanCell current = cells.GetValue();
            if (current.EndsOnRow(rowIndex))
            {
                rowFinished &= current.IsFinished(spanning);
            }
        }

        if (rowFinished)
        {
            int maxHeight = 0;
            IValueCell<SpanCell> endingCells = new ListIterator<SpanCell>(activeNodes);
            while (endingCells.HasValue())
            {
                SpanCell current2 = endingCells.GetValue();
                if (current2.EndsOnRow(rowIndex))
                {
                    maxHeight = Math.Max(maxHeight, current2.GetRemainingHeight());
                }
            }

            IValueCell<SpanCell> allCells = new ListIterator<SpanCell>(activeNodes);
            while (allCells.HasValue())
            {
                SpanCell current3 = allCells.GetValue();
                current3.EndRow(rowIndex);
                if (!current3.EndsOnRow(rowIndex))
                {
                    current3.SetLastStep(maxHeight);
                }
            }

            if (maxHeight < spanning)
            {
                firstStepTooLarge = true;
            }

            spanning = maxHeight;
            PrepareNextRow();
        }

        return spanning;
    }

    /// <summary>
    /// Has no effect on the last row. Otherwise it adds the current row to previousRowsLength
    /// before activating the next row's cells, so their start offset includes that row.
    /// </summary>
    private void PrepareNextRow()
    {
        if (rowIndex >= rows.Length - 1)
        {
            return;
        }

        previousRowsLength += rows[rowIndex].GetHeight().GetOptimum();
        ActivateCells(pendingNodes, rowIndex + 1);
        UpdateFirstStep(pendingNodes);
    }

    /// <summary>
    /// Called after a row finishes and before MoveToNextRow, so the iterator's Clear acts on each
    /// cell that ends on the row being left.
    /// </summary>
    private void RemoveFinishedCells()
    {
        IValueCell<SpanCell> cells = new ListIterator<SpanCell>(activeNodes);
        while (cells.HasValue())
        {
            SpanCell current = cells.GetValue();
            if (current.EndsOnRow(rowIndex))
            {
                cells.Clear();
            }
        }
    }

    /// <summary>
    /// Existing cells are advanced before the pending ones are appended, so newly added cells do
    /// not get a NextRow call.
    /// </summary>
    private void MoveToNextRow()
    {
        rowIndex++;
        IValueCell<SpanCell> cells = new ListIterator<SpanCell>(activeNodes);
        while (cells.HasValue())
        {
            SpanCell current = cells.GetValue();
            current.NextRow();
        }

        activeNodes.AddRange(pendingNodes);
        pendingNodes.Clear();
    }

    private LineLayout2 GetLayout()
    {
        return builder.GetLayout();
    }
}
/// <summary>
/// Yields items from a list starting at a given index, with the count capped at end minus start.
/// </summary>
internal sealed class RangeEnumerator<T> : SelectionEnumerator<T> where T : class
{
    private int remaining;

    /// <summary>
    /// If end is not greater than start, the count is zero or less, and the first MoveNext calls
    /// Finish and returns false.
    /// </summary>
    public RangeEnumerator(List<T> items, int start, int end)
        : base(new ListIterator<T>(items, start))
    {
        remaining = end - start;
    }

    /// <summary>
    /// Stops once the count reaches zero, and calls Finish before returning false.
    /// </summary>
    protected override bool MoveNext()
    {
        if (remaining > 0)
        {
            return base.MoveNext();
        }

        Finish();
        return false;
    }

    /// <summary>
    /// The count drops here, not in MoveNext, so each item uses up one slot only when it is read.
    /// </summary>
    public override AnnotationEntry Current()
    {
        remaining--;
        return base.Current();
    }

    public Edit GetCurrentItem()
    {
        return (Edit)GetCurrentObject();
    }

    /// <summary>
    /// Items must be Edit objects; any other item makes this cast and SelectEnd throw.
    /// </summary>
    protected override ITreeNode SelectStart(object item)
    {
        return ((Edit)item).GetStartNode();
    }

    protected override AnnotationEntry SelectEnd(object item)
    {
        return ((Edit)item).GetEndEntry();
    }
}
