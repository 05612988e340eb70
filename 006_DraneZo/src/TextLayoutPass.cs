/*
 * Regroups a command's lines row by row, one row per segment: each group's stop at that row either
 * starts a new output group or, while merging, is folded into the last stop that had no open node.
 * After each row, padding bars are added to the newest output group. Then all segments but the
 * first are dropped, the command takes the new group list, and ReflowLines cuts every group to its
 * first stop and solves it. Finally the indent of the last stop's first entry is reset to zero.
 */
using System;

#region TextLayoutPass

internal sealed class TextLayoutPass : DynamicMemberBase
{
    public TextLayoutPass()
    {
        OnConstructed(this);
    }

    protected static void OnConstructed(TextLayoutPass pass)
    {
    }

    public static void LayoutLines(Command command, Strategy strategy)
    {
        ChartNode openNode = null;
        bool merging = false;
        DynamicArray<object> groups = new DynamicArray<object>();
        int rowCount = command.Segments.Count;
        for (int row = 0; row < rowCount; row++)
        {
            DynamicArray<object> sourceGroups = command.Groups;
            for (int index = 0; index < sourceGroups.Count; index++)
            {
                RouteGroup group = (RouteGroup)sourceGroups[index];
                // Every source group is marked anchored, even those skipped for having no stop at
                // this row.
                group.IsAnchored = true;
                if (row >= group.GetStops().Count)
                {
                    continue;
                }
                ChartNode node = (ChartNode)group.GetStops()[row];
                // A stop with no open node starts a merge run and becomes openNode; one with an
                // open node ends the run. Either way it yields an output group: the original group
                // on row 0, a single-stop clone on later rows.
                if (!merging || node.HasOpenNode())
                {
                    if (!node.HasOpenNode())
                    {
                        openNode = node;
                        NormalizeSpans(openNode);
                        merging = true;
                    }
                    else
                    {
                        merging = false;
                    }
                    if (row != 0)
                    {
                        RouteGroup clone = CloneLine(command, node);
                        clone.IsAnchored = true;
                        groups.Add(clone);
                    }
                    else
                    {
                        groups.Add(group);
                    }
                }
                else
                {
                    // The merged stop leaves openNode with the larger Top and smaller Bottom of
                    // the two, then hands over its bars.
                    openNode.Top = Math.Max(openNode.Top, node.Top);
                    openNode.Bottom = Math.Min(openNode.Bottom, node.Bottom);
                    MergeSegments(command, openNode, node, row);
                }
            }
            // Padding bars for this row go to the most recently added output group.
            AddOverflowBreaks(command, row, (RouteGroup)groups[groups.Count - 1]);
        }
        TrimTrailing(command);
        command.Groups = groups;
        ReflowLines(command, strategy);
        if (command.GetLastGroup().GetLastStop().GetFirstEntry() != null)
        {
            command.GetLastGroup().GetLastStop().GetFirstEntry().Indent = 0d;
        }
    }

    /// <summary>
    /// Keeps only the first stop of each group and solves it if it has no open node. Stops after it
    /// are removed while scanning, and the scan stays in place after each removal.
    /// </summary>
    public static void ReflowLines(Command command, Strategy strategy)
    {
        DynamicArray<object> groups = command.Groups;
        for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
        {
            RouteGroup group = (RouteGroup)groups[groupIndex];
            DynamicArray<object> stops = group.GetStops();
            int position = 0;
            while (position < stops.Count)
            {
                ChartNode stop = (ChartNode)stops[position];
                int current = position++;
                // Trace for stops [A, B, C]: A at index 0 is solved if it has no open node; B is
                // removed and position returns to 1, so C, now at index 1, is removed next,
                // leaving [A].
                if (current != 0)
                {
                    group.GetStops().Remove(stop);
                    position--;
                }
                else if (!stop.HasOpenNode())
                {
                    RunLayoutSolver.Solve(stop, groupIndex, strategy);
                }
            }
        }
    }

    public static void TrimTrailing(Command command)
    {
        int count = command.Segments.Count;
        // The count is read once, so count - 1 removals from the end leave only the first segment;
        // 4 segments give 3 removals, 0 or 1 give none.
        for (int i = 1; i < count; i++)
        {
            command.Segments.Remove(command.Segments[command.Segments.Count - 1]);
        }
    }

    public static void NormalizeSpans(ChartNode node)
    {
        // Each bar widens its own node's span to the smaller Left and larger XMin; empty nodes are
        // removed even when there are no bars.
        if (node.Bars != null)
        {
            DynamicArray<object> bars = node.Bars;
            for (int i = 0; i < bars.Count; i++)
            {
                LabelGroup bar = (LabelGroup)bars[i];
                bar.Node.Left = Math.Min(bar.Node.Left, bar.Left);
                bar.Node.XMin = Math.Max(bar.Node.XMin, bar.XMin);
            }
        }
        node.RemoveEmptyNodes();
    }

    public static void MergeSegments(Command command, ChartNode target, ChartNode source, int row)
    {
        // If either stop has no bar list, nothing is moved.
        if (source.Bars == null || target.Bars == null)
        {
            return;
        }
        DynamicArray<object> bars = source.Bars;
        for (int i = 0; i < bars.Count; i++)
        {
            LabelGroup bar = (LabelGroup)bars[i];
            target.AddBar(bar);
            bar.Node = target;
            // Bars from later rows move down by whole row heights, e.g. row 2 with Height() 100
            // turns Top 10 into 210, and restart at command.Left; XMin is computed before Left is
            // overwritten.
            if (row != 0)
            {
                bar.Top = command.Height() * row + bar.Top;
                bar.Bottom = command.Height() * row + bar.Bottom;
                bar.XMin = command.Left + bar.Width();
                bar.Left = command.Left;
            }
        }
    }

    public static RouteGroup CloneLine(Command command, ChartNode node)
    {
        // Wraps one stop in a new group under the command's parent, copying its bounds.
        RouteGroup group = new RouteGroup(command.Parent);
        group.Left = node.Left;
        group.XMin = node.XMin;
        group.Top = node.Top;
        group.Bottom = node.Bottom;
        group.GetStops().Add(node);
        return group;
    }

    public static void AddOverflowBreaks(Command command, int row, RouteGroup group)
    {
        if (command.Segments[row] == null || command.GetFirstGroup().GetFirstStop().GetLastBar() == null)
        {
            return;
        }
        ArcSegment segment = (ArcSegment)command.Segments[row];
        // Bar count is the free space divided by the last bar's height, rounded down: Padding 50,
        // Bottom 10, height 12 give floor(40 / 12) = 3; negative space gives none.
        double available = segment.Padding - command.Bottom;
        double lineHeight = command.GetFirstGroup().GetFirstStop().GetLastBar().Height();
        int count = (int)Math.Floor(available / lineHeight);
        for (int i = 0; i < count; i++)
        {
            ChartNode firstStop = command.GetFirstGroup().GetFirstStop();
            LabelGroup bar = new LabelGroup(firstStop, new DynamicArray<object>());
            // Every bar gets the same band, one line height under the first stop's bottom,
            // spanning the segment's start and end angles, and holds one empty-text word.
            bar.Top = firstStop.Bottom - 1d;
            bar.Left = segment.StartAngle;
            bar.XMin = segment.EndAngle;
            bar.Bottom = firstStop.Bottom - lineHeight - 1d;
            bar.Words.Add(new WordBox(new TextToken(string.Empty, bar.Left, bar.Bottom, bar.XMin, bar.Top,
                StringOps.Intern(StringOps.Resolve(ChartNode.GetFontKey(), StringDecoder2.GetString(1580593294), 1266519994, true)),
                ColorMatchOption.AutoColorValue, (string)null), (Glyph2)null));
            // The target stop's bar list is created on demand.
            if (group.GetFirstStop().Bars == null)
            {
                group.GetFirstStop().Bars = new DynamicArray<object>();
            }
            group.GetFirstStop().AddBar(bar);
        }
    }
}
#endregion
