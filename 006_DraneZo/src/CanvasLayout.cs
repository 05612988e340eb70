/*
 * Builds a column of numbered rows and the text and line elements around it, using the cursor from
 * the TrackController and fonts stored in LayoutSettings. Rows are appended with AddLine, and a
 * bold line first raises the shared row counter. GetCanvas must create the black polyline before
 * Layout, which stacks the rows upward from the last row and then moves that polyline above the
 * first row. SavePosition must come before CreateHighlight, and SaveState before each
 * RestoreState.
 */
using System;
using System.Collections.Generic;

internal sealed class CanvasLayout
{
    private readonly float padding;
    private bool hasFirstRow;
    private readonly System.Collections.Generic.List<ISelection> rows;
    private ParseResult canvas;
    private readonly TrackController context;
    private readonly LayoutSettings data;
    private readonly FontDescriptor font;
    private int rowCounter;
    private string savedText;
    private System.Drawing.FontStyle savedFontStyle;
    private float savedFontSize;
    private FloatPoint2 savedLocation;
    private readonly FloatPoint2 rowLocation;
    private readonly FloatPoint2 tableLocation;
    /// <summary>
    /// NaN in both coordinates means no position is saved yet; only SavePosition replaces it.
    /// </summary>
    private FloatPoint2 textLocation = new FloatPoint2(float.NaN, float.NaN);

    internal CanvasLayout(TrackController context, LayoutSettings data, int initialCounter)
    {
        this.rows = new System.Collections.Generic.List<ISelection>();

        ValidationHelpers.ThrowIfNull(context, nameof(context));
        ValidationHelpers.ThrowIfNull(data, nameof(data));

        // The null checks for context and data run before this range check, so a null argument is
        // reported first.
        if (initialCounter < 0)
        {
            throw new System.ArgumentException("Text length hint must be greater or equal to 0. Provided hint: " + initialCounter.ToString());
        }

        this.context = context;
        this.data = data;
        this.rowLocation = new FloatPoint2(0f, -2f);
        // The line's end sits at 0.4 of the column width, so a width of 100 puts it at x = 40.
        this.tableLocation = new FloatPoint2(0.4f * data.GetColumnWidth(), -2f);
        this.font = new FontDescriptor(data.CreateHeadingElement());
        // The heading font is two points smaller than the settings' heading element, for example
        // 12 becomes 10.
        this.font.SetFontSize(GetHeadingFontSize((int)this.font.GetFontSize()));
        this.font.CreateNativeFont();

        this.rowCounter = initialCounter;
    }

    /// <summary>
    /// A bold line raises the counter before its row is built, so with a counter of 0,
    /// AddLine(false) numbers the row 0 and a following AddLine(true) numbers it 1. Returns the new
    /// row's height.
    /// </summary>
    public int AddLine(bool bold)
    {
        if (bold)
        {
            this.rowCounter++;
        }

        ISelection line = new ISelection(this.rowCounter);
        this.rows.Add(line);
        return line.GetHeight();
    }

    public ParseResult GetCanvas()
    {
        // The flag read by IsInitialized is set on every call, not only the first.
        this.hasFirstRow = true;
        if (this.canvas == null)
        {
            this.canvas = SharedState.GetInstance().GetProvider().CreatePolylineFromValues(RgbaColor.Black, new float[]{ this.rowLocation.X, this.rowLocation.Y, this.tableLocation.X, this.tableLocation.Y });
        }

        return this.canvas;
    }

    public ParseResult CreateLabel(int number)
    {
        ElementFactory factory = SharedState.GetInstance().GetProvider();
        string text = number.ToString();
        RgbaColor color = this.data.GetDocument();
        float x = this.context.GetCursor().X;
        // The text sits a third of the stored size above the cursor, so size 12 puts it 4 units
        // lower in Y.
        FixedItem result = factory.CreateText(text, color, x, this.context.GetCursor().Y - data.GetStoredSize() / 3f, data.GetStoredText(), font.GetFontStyle(), GetLabelFontSize((int)data.GetStoredSize()));
        return result;
    }

    public ParseResult CreateHighlight(int number)
    {
        // Throws unless SavePosition has stored a location.
        if (!this.HasTextLocation())
        {
            throw new System.InvalidOperationException("Pin table was not initialized. Please ensure that the pin has value defined.");
        }

        float rowHeight = data.GetStoredSize() / 3f;
        return SharedState.GetInstance().GetProvider().CreateText(number.ToString(), RgbaColor.Black, textLocation.X, context.GetCursor().Y - rowHeight, font.GetFontName(), font.GetFontStyle(), GetHighlightFontSize((int)font.GetFontSize()));
    }

    private bool HasTextLocation()
    {
        if (!float.IsNaN(this.textLocation.X))
        {
            return true;
        }

        // One coordinate that is not NaN is enough to count as saved.
        return !float.IsNaN(this.textLocation.Y);
    }

    public System.Collections.Generic.List<ISelection> GetLines()
    {
        // Returns the live list, so changes made by callers affect later Layout and GetLastLine
        // calls.
        return this.rows;
    }

    private static int GetLabelFontSize(int size)
    {
        // Drops three points but never goes below 1: size 10 gives 7, and size 3 or less gives 1.
        int remain = size - 3;
        return remain > 0 ? remain : 1;
    }

    private static int GetHeadingFontSize(int size)
    {
        return size - 2;
    }

    private static int GetHighlightFontSize(int size)
    {
        return size - 1;
    }

    /// <summary>
    /// Needs at least one row and a canvas from GetCanvas. With three rows, row 2 rests on padding,
    /// row 1 on the top of row 2, and row 0 on the top of row 1; the canvas then rests on the top
    /// of row 0.
    /// </summary>
    public void Layout()
    {
        ISelection lastRow = this.GetLastLine();
        if (lastRow == null)
        {
            throw new System.InvalidOperationException("Pin table row couldn't be updated, empty table specified.");
        }

        if (this.canvas == null)
        {
            throw new System.InvalidOperationException("Location for the first row was not initialized.");
        }

        lastRow.SetBottom(this.padding);
        float top = LayoutUtils.GetBoundary(lastRow.GetElements(), LayoutUtils.BoundaryKind.Up);
        for (int index = this.rows.Count - 2; index >= 0; index--)
        {
            ISelection row = this.rows[index];
            row.SetBottom(top);
            top = LayoutUtils.GetBoundary(row.GetElements(), LayoutUtils.BoundaryKind.Up);
        }

        // With a single row the loop does not run, and this reads the same top again.
        top = LayoutUtils.GetBoundary(this.rows[0].GetElements(), LayoutUtils.BoundaryKind.Up);
        LayoutUtils.SetBottom(this.canvas, top);
    }

    public ISelection GetLastLine()
    {
        if (this.rows.Count == 0)
        {
            return null;
        }

        return this.rows[this.rows.Count - 1];
    }

    public int GetLastLineHeight()
    {
        ISelection last = this.GetLastLine();
        return last != null ? last.GetHeight() : 0;
    }

    public int DefaultHeight()
    {
        return 40;
    }

    private FloatPoint2 GetOrigin()
    {
        return new FloatPoint2(this.data.GetBorderWidth(), 0f);
    }

    public bool IsInitialized()
    {
        return this.hasFirstRow;
    }

    public void HideFrame()
    {
        this.context.SetPrimaryFlag(false);
        this.context.SetSecondaryFlag(false);
        this.context.SetTertiaryFlag(false);
    }

    public void ApplyPosition()
    {
        FloatPoint2 location = GetOrigin();
        // Moves the cursor to the left border and then pushes this layout's heading font into the
        // settings.
        context.GetCursor().X = location.X;
        context.GetCursor().Y = location.Y;
        data.AddTextElement(font.GetFontName(), true);
        data.AddStyledElement(font.GetFontStyle(), true);
        data.AddSizedElement(font.GetFontSize(), true);
    }

    public void SavePosition()
    {
        textLocation = new FloatPoint2(context.GetCursor().X, context.GetCursor().Y);
    }

    public void SaveState()
    {
        savedText = data.GetStoredText();
        savedFontStyle = data.GetStoredStyle();
        savedFontSize = data.GetStoredSize();
        savedLocation = new FloatPoint2(context.GetCursor().X, context.GetCursor().Y);
    }

    public void RestoreState()
    {
        // Each saved state can be restored once, because the location is cleared at the end of
        // this method.
        if (savedLocation == null)
        {
            throw new System.InvalidOperationException("Location for previous pin value was not initialized");
        }

        data.AddTextElement(savedText, true);
        data.AddStyledElement(savedFontStyle, true);
        data.AddSizedElement(savedFontSize, true);
        context.GetCursor().X = savedLocation.X;
        context.GetCursor().Y = savedLocation.Y;

        savedLocation = null;
    }
}
