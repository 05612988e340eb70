/*
 * Fills vertical gaps in a row layout with stepped clusters and passes leftover space (aoru) along
 * chains of Command rows. CountSteps turns a length and a step into a count of extra steps, and
 * AdjustBorder, FillSpacing and SplitRemainder use that count to size what they insert.
 * FillAllGaps runs FillSpacing for each page. ProcessSegments walks a grid's rows and may run
 * CarryOver and SplitRemainder before TransferRemainder; each of these zeroes aoru once it has
 * spent it.
 */
using System;

internal sealed class LayoutAlgorithm : DynamicMemberBase
{
    public LayoutAlgorithm()
    {
        Initialize(this);
    }

    protected static void Initialize(LayoutAlgorithm algorithm)
    {
    }

    /// <summary>
    /// The first step is left out of the count and the result is clamped at zero, so any length
    /// below step gives 0.
    /// </summary>
    public static int CountSteps(double length, double step)
    {
        return (int)Math.Floor((double)Math.Max(0.0, (double)(int)Math.Floor((double)((length - step) / (step * Cluster.ScaleFactor)))));
    }

    public static double AdjustBorder(Cluster cluster, object style, bool upper)
    {
        // The style's step value is rounded half away from zero and written back before it is
        // read, so the step used here matches the style every new cluster shares.
        StringOps.ahgj(style, StringDecoder2.GetString(1580717151), 1280549057, (double)MathUtil2.RoundHalfAway(StringOps.ahgh(style, StringDecoder2.GetString(1580717151), 1280549057, true)));
        double result = StringOps.ahgh(style, StringDecoder2.GetString(1580717151), 1280549057, true);
        // The chosen border loses num scaled steps, and num clusters are inserted to fill that
        // space.
        double border = (upper ? cluster.alre : cluster.Floor);
        int num = CountSteps(border, result);
        if (num != 0)
        {
            border -= result * (double)num * Cluster.ScaleFactor;
        }

        for (int i = 0; i < num; i++)
        {
            Cluster added = Cluster.Create(cluster.eccr, style);
            // Upper clusters go at cluster's own index, so each one lands just before it. dmos on
            // eccr, on its layout and on __n9f6016cd532edab1ed2b5750() is then widened with
            // Math.Max to cover the new cluster.
            if (upper)
            {
                added.dmos = cluster.dmos + result * Cluster.ScaleFactor;
                added.dmot = cluster.dmos + 1.0;
                cluster.eccr.InsertItem(cluster.eccr.Entries.eivb(cluster), added);
                cluster.eccr.dmos = Math.Max((double)cluster.eccr.dmos, (double)added.dmos);
                cluster.eccr.GetLayout().dmos = Math.Max((double)cluster.eccr.GetLayout().dmos, (double)cluster.eccr.dmos);
                cluster.eccr.__n9f6016cd532edab1ed2b5750().dmos = Math.Max((double)cluster.eccr.__n9f6016cd532edab1ed2b5750().dmos, (double)cluster.eccr.dmos);
            }
            else
            {
                // Lower clusters go just after cluster, pushing earlier ones down, and dmot along
                // the same chain is narrowed with Math.Min.
                added.dmot = cluster.dmot - result * Cluster.ScaleFactor;
                cluster.eccr.InsertItem(cluster.eccr.Entries.eivb(cluster) + 1, added);
                cluster.eccr.dmot = Math.Min((double)cluster.eccr.dmot, (double)(cluster.dmot - result * Cluster.ScaleFactor));
                cluster.eccr.GetLayout().dmot = Math.Min((double)cluster.eccr.GetLayout().dmot, (double)cluster.eccr.dmot);
                cluster.eccr.__n9f6016cd532edab1ed2b5750().dmot = Math.Min((double)cluster.eccr.__n9f6016cd532edab1ed2b5750().dmot, (double)cluster.eccr.dmot);
            }
        }

        return border;
    }

    /// <summary>
    /// Inserts a new Command at index, holding one anchored RouteGroup with a single ChartNode that
    /// spans from top down to top - step * count. For example, top 100, step 10 and count 3 give a
    /// dmot of 70. The node is filled with count clusters that share a style whose step is set to
    /// step.
    /// </summary>
    public static Command CreateSegment(GridLayout3 grid, double top, double step, int count, int index)
    {
        double num = top - step * (double)count;
        Command command = new Command(grid);
        RouteGroup group = new RouteGroup(grid);
        ChartNode node = new ChartNode();
        group.ParentTrack = command;
        command.aorl.Add(group);
        group.dmor = grid.dmor;
        group.IsAnchored = true;
        group.XMin = grid.dmor + 10.0;
        group.dmos = top;
        group.dmot = num;
        node.dmos = top;
        node.dmot = num;
        node.dmor = grid.dmor;
        node.XMin = grid.dmor + 10.0;
        group.AddStop(node);
        command.aork.Add(new ArcSegment((double)grid.dmor, 10.0, grid.GetOwner().elwd.dmot, grid.GetOwner().GetSpacing()));
        object style = ChartNode.clro();
        StringOps.ahgj(style, StringDecoder2.GetString(1580717151), 1280549057, step);
        for (int i = 0; i < count; i++)
        {
            node.Entries.Add(Cluster.Create(node, style));
        }

        grid.Rows.Insert(index, command);
        return command;
    }

    /// <summary>
    /// Appends a filler segment starting at elwd.dmot when the page height less its spacing leaves
    /// room for at least one Cluster.alrc step beyond the first.
    /// </summary>
    public static void FillSpacing(GridLayout3 grid)
    {
        PageLayout5 page = grid.GetOwner();
        int num = CountSteps(page.elwd.dmot - page.GetSpacing(), Cluster.alrc);
        double num2 = page.elwd.dmot;
        if (num > 0)
        {
            Command command = CreateSegment(grid, num2, Cluster.alrc, num, grid.Rows.Count);
            command.aorp = grid.GetLastRow();
        }
    }

    /// <summary>
    /// Trims both borders, upper first, only when the last item and its
    /// __n470258ccdbb7f79cbe55c4ea() object exist and gltd is false.
    /// </summary>
    public static void UpdateBounds(Cluster cluster)
    {
        if (cluster.GetLastItem() != null && cluster.GetLastItem().__n470258ccdbb7f79cbe55c4ea() != null && !cluster.GetLastItem().__n470258ccdbb7f79cbe55c4ea().gltd)
        {
            object style = cluster.GetLastItem().__n470258ccdbb7f79cbe55c4ea().__n935296b8f788b308e41247f2();
            cluster.alre = AdjustBorder(cluster, style, true);
            cluster.Floor = AdjustBorder(cluster, style, false);
        }
    }

    /// <summary>
    /// Each item of cbee is cast to PageLayout5, so any other type throws. Pages for which
    /// __n4d461b87af25549fdecd467b() returns true are skipped.
    /// </summary>
    public static void FillAllGaps(ComponentState state)
    {
        int num = 0;
        DynamicArray<object> items = state.cbee;
        while (num < items.Count)
        {
            PageLayout5 page = (PageLayout5)items[num];
            num++;
            if (!page.__n4d461b87af25549fdecd467b())
            {
                FillSpacing(page.Host);
            }
        }
    }

    /// <summary>
    /// Spends aoru in the last stop: its first entry's Floor is raised to at least aoru, and dmot
    /// shrinks by aoru + 1 (dmot 200 with aoru 30 gives 169) and is copied to every stop. aoru is
    /// zeroed only after both uses, and the entry is then passed to UpdateBounds and
    /// ScaleLayout.ApplyLayout.
    /// </summary>
    public static void CarryOver(Command command)
    {
        command.__n20bf07d47e04ffe53eb4d610().GetLastStop().GetFirstEntry();
        double num = Math.Max((double)command.__n20bf07d47e04ffe53eb4d610().GetLastStop().GetFirstEntry().Floor, (double)command.aoru);
        command.__n20bf07d47e04ffe53eb4d610().GetLastStop().GetFirstEntry().Floor = num;
        command.dmot = command.dmot - command.aoru - 1.0;
        command.__n20bf07d47e04ffe53eb4d610().dmot = command.dmot;
        DynamicArray<object> stops = command.__n20bf07d47e04ffe53eb4d610().GetStops();
        for (int num2 = 0; num2 < stops.Count; num2++)
        {
            ChartNode node = (ChartNode)stops[num2];
            node.dmot = command.dmot;
        }

        command.aoru = 0.0;
        UpdateBounds(command.__n20bf07d47e04ffe53eb4d610().GetLastStop().GetFirstEntry());
        ScaleLayout.ApplyLayout(command.__n20bf07d47e04ffe53eb4d610().GetLastStop().GetFirstEntry());
    }

    public static void ProcessSegments(GridLayout3 grid, RenderOptions7 options)
    {
        // Carrying and splitting run only when ewhr is off and the strategy is not Relaxed;
        // TransferRemainder runs for every row.
        bool flag = !options.ewhr && options.ewht != Strategy.Relaxed;
        int num = 0;
        DynamicArray<object> rows = grid.Rows;
        // Count is reread on each pass because SplitRemainder inserts rows right after the current
        // one, and those rows are then visited too.
        while (num < rows.Count)
        {
            Command command = (Command)rows[num];
            num++;
            if (flag)
            {
                if (command.aort && !command.aors)
                {
                    CarryOver(command);
                }

                SplitRemainder(command, Cluster.alrc);
            }

            TransferRemainder(command);
        }
    }

    /// <summary>
    /// Moves the whole steps of aoru beyond the first into a new segment directly after command and
    /// leaves the rest in the new row's aoru. The new row is linked between command and its old
    /// aoro.
    /// </summary>
    public static void SplitRemainder(Command command, double step)
    {
        int num = CountSteps(command.aoru, step);
        if (num > 0)
        {
            Command next = CreateSegment(command.aorm, command.dmot, step, num, command.aorm.Rows.eivb(command) + 1);
            next.aoru = command.aoru - step * (double)num * Cluster.ScaleFactor;
            command.aoru = 0.0;
            next.aorp = command;
            next.aoro = command.aoro;
            command.aoro = next;
        }
    }

    /// <summary>
    /// Passes aoru to the next row's first item as alre and lowers that row's dmos by the same
    /// amount. This happens only when that row has aort set, has no lower anchor and has such an
    /// item.
    /// </summary>
    public static void TransferRemainder(Command command)
    {
        if (!command.__ndb5f9795288ceba3061d4aff() && command.aoro.aort && !command.aoro.HasLowerAnchor() && command.aoro.__n00e3873a3e628263e5081eb5().GetFirstStop().GetFirstItem() != null)
        {
            command.aoro.__n00e3873a3e628263e5081eb5().GetFirstStop().GetFirstItem().alre = command.aoru;
            command.aoro.dmos -= command.aoru;
            command.aoru = 0.0;
        }
    }
}
