/*
 * A plot element that keeps its layer series, a range pair, a focus index, arrays of scales,
 * widths and positions, a pair of colour-stop tables, a page count and a rotation, mostly as plain
 * get and set state. Its children are the base series followed by its layers. Shifting weights
 * runs the base shift and then moves every position by dx.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal class PlotModel : ChartComponent, ILayerDocument, IElementCursor, ISeries, IDisposable
{
    private List<ISeries> layers;
    private Tuple<int, ILabel> range;
    private int focusIndex;
    private float[] scales;
    private float[] widths;
    private float[] positions;
    private Tuple<Tuple<Tuple<int, float, int>, Tuple<ColorStop, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<ColorStop, float, Color>>[][]> tables;
    private int pageCount;
    private int rotation;

    public PlotModel(ChartContext context) : base(context)
    {
        // Layers start as an empty list and the range as null; the arrays and tables stay null
        // until they are set.
        SetLayers(new List<ISeries>());
        SetRange(null);
    }

    public override bool IsEnabled()
    {
        return true;
    }

    public List<ISeries> GetLayers()
    {
        return layers;
    }

    public void SetLayers(List<ISeries> value)
    {
        layers = value;
    }

    public Tuple<int, ILabel> GetRange()
    {
        return range;
    }

    public void SetRange(Tuple<int, ILabel> value)
    {
        range = value;
    }

    public int GetFocusIndex()
    {
        return focusIndex;
    }

    public void SetFocusIndex(int value)
    {
        focusIndex = value;
    }

    public float[] GetScales()
    {
        return scales;
    }

    public void SetScales(float[] value)
    {
        scales = value;
    }

    public float[] GetWidths()
    {
        return widths;
    }

    public void SetWidths(float[] value)
    {
        widths = value;
    }

    public float[] GetPositions()
    {
        return positions;
    }

    public void SetPositions(float[] value)
    {
        positions = value;
    }

    public Tuple<Tuple<Tuple<int, float, int>, Tuple<ColorStop, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<ColorStop, float, Color>>[][]> GetTables()
    {
        return tables;
    }

    public void SetTables(Tuple<Tuple<Tuple<int, float, int>, Tuple<ColorStop, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<ColorStop, float, Color>>[][]> value)
    {
        tables = value;
    }

    public override bool IsInteractive()
    {
        return true;
    }

    public int GetPageCount()
    {
        return pageCount;
    }

    public void SetPageCount(int value)
    {
        pageCount = value;
    }

    public int GetRotation()
    {
        return rotation;
    }

    public void SetRotation(int value)
    {
        rotation = value;
    }

    public override ElementKind GetKind()
    {
        return ElementKind.Plot;
    }

    public override Tuple<string, string> GetNamePair()
    {
        // Two successive names from the same generator, first then second, so each call uses up
        // two names.
        string firstName = GetNameGenerator().NextName();
        return new Tuple<string, string>(firstName, GetNameGenerator().NextName());
    }

    public override IEnumerable<ISeries> GetChildren()
    {
        SeriesCollection series = GetSeries();
        // Enumerable.Concat is deferred, so layers added before enumeration are included, after
        // the series.
        return Enumerable.Concat<ISeries>(series, GetLayers());
    }

    /// <summary>
    /// The shorter overloads pass false for each missing flag and end in the four-argument version.
    /// </summary>
    protected override void ShiftWeights(float dx, float dy)
    {
        ShiftWeights(dx, dy, false, false);
    }

    protected override void ShiftWeights(float dx, float dy, bool option)
    {
        ShiftWeights(dx, dy, option, false);
    }

    protected override void ShiftWeights(float dx, float dy, bool option, bool extraOption)
    {
        base.ShiftWeights(dx, dy, option, extraOption);
        // With dx of 0 the positions are untouched, and dy never moves them here; a nonzero dx
        // needs positions to be set.
        if (dx != 0f)
        {
            for (int i = 0; i < GetPositions().Length; i++)
            {
                // For positions {1, 4} and dx 2, the array becomes {3, 6} in place.
                GetPositions()[i] += dx;
            }
        }
    }
}
