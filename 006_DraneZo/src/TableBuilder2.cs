/*
 * Builds page content. The factory methods create text blocks, spacers and grids through the
 * painter, place them at the layout's padded origin and push them onto the work queue. BuildCells
 * then drains the queue, making one SizedItem per ready entry, sized to the current layout and
 * holding that entry's children. The constructor passes itself to the queue, layout, painter and
 * draw state, and sets itself as the source cursor's owner, so those objects can reach back to
 * this builder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class TableBuilder2
{
    private readonly WorkQueue registry;
    private ElementFactory2 painter;
    private readonly PathCursor2 source;
    private readonly TextLayoutBase3 styles;
    private readonly SizedItem2 layout;
    private AnnotationProvider drawState;

    public TableBuilder2(TextFont mgr, ColorValue9 info, PathCursor2 task, TextLayoutBase3 application, SizeF pageSize, Orientation2 font)
    {
        this.registry = new WorkQueue(this);
        this.source = task;
        this.source.SetOwner(this);
        this.styles = application;
        this.layout = new SizedItem2(pageSize, font, this);
        this.painter = new ElementFactory2(mgr, info, this);
        this.drawState = new AnnotationProvider(this);
    }
    public void SetPainter(ElementFactory2 painter)
    {
        this.painter = painter;
    }
    public ElementFactory2 GetPainter()
    {
        // The constructor always creates a painter, so this throws only after SetPainter(null);
        // the parameter name it reports is application.
        if (this.painter == null)
        {
            throw new ArgumentNullException("application", "Start section hasn't set");
        }
        return this.painter;
    }
    public PathCursor2 GetSource()
    {
        return this.source;
    }
    public TextLayoutBase3 GetStyles()
    {
        return this.styles;
    }
    public AnnotationProvider GetDrawState()
    {
        return this.drawState;
    }
    public WorkQueue GetRegistry()
    {
        return this.registry;
    }
    public SizedItem[] BuildCells()
    {
        List<SizedItem> pgeImageList = new List<SizedItem>();

        SizeF currentSize2;
        SizedItem2 currentFormat;
        // Loops until NextReady returns null. Every page takes the layout's size at that moment,
        // not a size from the queued entry.
        while ((currentFormat = this.registry.NextReady()) != null)
        {
            currentSize2 = this.layout.GetSize();
            SizedItem tmpPge = new SizedItem(currentSize2.Width, currentSize2.Height);
            tmpPge.AddChildren(currentFormat.GetChildren());
            pgeImageList.Add(tmpPge);
        }

        return pgeImageList.ToArray();
    }
    public ResizableElement CreateBlock(Orientation2 orientation)
    {
        ResizableElement text = this.GetPainter().CreateTextBlock(orientation, this.layout);
        this.PositionContent(text, this.layout);
        this.registry.Push(text);
        return text;

    }
    public GraphicElement2 CreateTable(int column, Orientation2 orientation)
    {
        GraphicElement2 table = this.GetPainter().CreateSpacer(column, orientation, this.layout);
        this.PositionContent(table, this.layout);
        this.registry.Push(table);
        return table;
    }

    public GraphicElement2 CreateGrid(string[][] cells, Orientation2 tableOrientation, Orientation2 cellOrientation)
    {
        // An empty outer array, or a first row with no cells, throws IndexOutOfRangeException. The
        // column count comes from the first row only, so later rows may hold more or fewer cells
        // than the spacer was created with.
        if (cells.Length == 0)
            throw new IndexOutOfRangeException("snie mogu stworzyc pustej tabeli");


        int ii;
        int jj;
        int numberColumns = cells[0].Length;

        if (numberColumns == 0)
            throw new IndexOutOfRangeException("snie mogu stworzyc tabeli bez kolumn");

        GraphicElement2 table = this.GetPainter().CreateSpacer(numberColumns, tableOrientation, this.layout);

        this.PositionContent(table, this.layout);


        for (ii = 0; ii < cells.Length; ii++)
        {
            // Each outer entry adds one row. Each string becomes a graphic created with 0 and the
            // cell orientation, and its text is then set.
            PositionedItem2 row = table.Render();
            for (jj = 0; jj < cells[ii].Length; jj++)
            {
                row.CreateAndArrange().CreateGraphic(0f, cellOrientation).SetText(cells[ii][jj]);
            }
        }
        // Unlike CreateBlock and CreateTable, the grid is queued only after all its rows are
        // filled.
        this.registry.Push(table);
        return table;
    }


    public SizedItem2 CloneLayout()
    {
        return (SizedItem2)this.layout.Clone();
    }
    protected void PositionContent(DrawableElement element, SizedItem2 item)
    {
        // The location is the layout origin shifted by the left and top padding; for example,
        // origin (10, 20) with padding left 5 and top 8 gives (15, 28).
        PointF position = this.layout.GetLocation();
        PointF newPosition = new PointF(position.X + this.layout.GetPadding().Left, position.Y + this.layout.GetPadding().Top);
        element.SetLocation2(newPosition);
    }
    public void RegisterPainter()
    {
        this.registry.Push(this.GetPainter().CreateEmpty());
    }
    public void SetInput(ColorValue9 color)
    {
        // SetInput and SetOutput read the field directly, so with a null painter they throw
        // NullReferenceException rather than GetPainter's ArgumentNullException.
        this.painter.SetTheme(color);
    }
    public void SetOutput(TextFont font)
    {
        this.painter.SetTextStyle(font);
    }
}
