/*
 * Turns the context's segments into rows for a given width and positions them. Layout must run
 * first: it builds the segments from the host, then builds the rows through the table builder with
 * a ScrollOffsetCursor. Until then lines is empty and segments null. Render, Justify and
 * GetLineUnion then work on those rows, and all of them read their settings from the registry of
 * the single host that Settings returns.
 */
using System.Collections.Generic;

internal sealed class LineLayout3 : IGeometryContext
{
    private readonly IDocumentContext2 context;
    private List<IGraphicsState> segments;
    private ComponentHost3 host;
    private List<ColumnLayout> lines = new List<ColumnLayout>();

    public LineLayout3(IDocumentContext2 context, ComponentHost3 host)
    {
        this.context = context;
        this.host = host;
    }

    public void Layout(double width)
    {
        IListProvider provider = context.__nb9d6a2842474820bfadfad43();
        segments = provider.Build(Settings());
        ITableBuilder builder = context.__nfe07fef602eab996d3fde596();
        IIndentRule rule = new ScrollOffsetCursor(Settings().GetRegistry(), width);
        lines = builder.BuildRows(segments, rule);
    }

    public void Render(IGeometryMeasure measure)
    {
        double top = Settings().GetRegistry().enin().__n07595a9895e9ec4fd015d8a2(Settings());
        measure.SetWidth(top);

        for (int i = 0; i < lines.Count; i++)
        {
            IDrawingState line = lines[i];
            measure.__n9dd8b0edbb35bb047aafd082(line, Settings().GetRegistry().enij());
            // Each line's value grows by enic(), and ApplyFirstLineOffset adjusts the first line's
            // share afterwards.
            line.SetOpacity(line.GetOpacity() + Settings().GetRegistry().enic());
        }

        ApplyFirstLineOffset();
        double bottom = Settings().GetRegistry().enil().__n07595a9895e9ec4fd015d8a2(Settings());
        measure.SetHeight(bottom);
    }

    private void ApplyFirstLineOffset()
    {
        // With no rows there is nothing to offset.
        if (lines.Count == 0)
        {
            return;
        }

        IDrawingState first = lines[0];
        if (Settings().GetRegistry().enhy() < 0)
        {
            first.SetOpacity(first.GetOpacity() - Settings().GetRegistry().enic());
            return;
        }

        first.SetOpacity(first.GetOpacity() + Settings().GetRegistry().enhy());
    }

    public Node5 GetLineUnion()
    {
        // A new container is made on each call, and lines itself is not changed.
        StyledElement3 union = new StyledElement3();
        foreach (ColumnLayout line in lines)
        {
            IDrawingState state = line;
            if (state.IsVisible())
            {
                continue;
            }

            union.AddChild(state.GetLayout());
        }

        return union;
    }

    public void Justify()
    {
        foreach (ColumnLayout line in lines)
        {
            line.SetLayout(Settings().GetRegistry().enho());
        }

        if (lines.Count > 0)
        {
            TextAlignment alignment = Settings().GetRegistry().enho();
            if (alignment == TextAlignment.Distributed || alignment == TextAlignment.Justified || alignment == TextAlignment.JustifiedLow || alignment == TextAlignment.ThaiDistributed)
            {
                // For the four spread alignments, the last line is set to Left, and with a single
                // row that row is the last.
                lines[lines.Count - 1].SetLayout(TextAlignment.Left);
            }
        }
    }

    public ComponentHost3 Settings()
    {
        return host;
    }

    public List<IGraphicsState> GetSegments()
    {
        return segments;
    }

    public List<ColumnLayout> GetLines()
    {
        return lines;
    }
}
