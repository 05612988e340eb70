/*
 * Arranges text strings into rows. Each string becomes a red group, and empty groups are dropped.
 * Groups whose baselines lie within a tolerance of an earlier group's key are merged into one row;
 * rows are created in descending key order and linked to their neighbours, and a common row
 * spacing is derived. Arrange drives the whole pass and must run before Rows() or Spacing() return
 * anything; ApplyLayout then lets the first row and every group position themselves.
 */
using System.Collections.Generic;
using DraneZo.Text;

internal sealed class TextBlockLayout
{
    internal readonly double Scale;

    private readonly List<red> groups;

    private List<esl> rows;

    private double spacing;

    private readonly nmc referenceBlock;

    private readonly TextFragment fragment;

    private readonly List<nmc> textStrings;

    /// <summary>
    /// Used when the options leave the spacing factor at 0.
    /// </summary>
    private readonly double defaultSpacingFactor = 1.2;

    private readonly LayoutOptions options;

    internal TextBlockLayout(double documentHorizontalResolution, TextFragment fragment, List<nmc> textStrings, nmc guideFontSource,
        LayoutOptions parameters)
    {
        this.Scale = documentHorizontalResolution;
        this.fragment = fragment;
        this.groups = new List<red>();
        this.referenceBlock = guideFontSource;
        this.options = parameters;
        this.textStrings = textStrings;
    }

    internal List<red> Groups()
    {
        return this.groups;
    }

    internal List<esl> Rows()
    {
        return this.rows;
    }

    internal void SetRows(List<esl> list)
    {
        this.rows = list;
    }

    internal double Spacing()
    {
        return this.spacing;
    }

    internal void SetSpacing(double value)
    {
        this.spacing = value;
    }

    internal nmc ReferenceBlock()
    {
        return this.referenceBlock;
    }

    internal TextFragment Fragment()
    {
        return this.fragment;
    }

    private List<nmc> TextStrings()
    {
        return this.textStrings;
    }

    internal LayoutOptions Options()
    {
        return this.options;
    }

    internal double SpacingFactor()
    {
        if (this.Options().SpacingFactor() != 0.0)
        {
            return this.Options().SpacingFactor();
        }

        return this.defaultSpacingFactor;
    }

    /// <summary>
    /// Layout runs only when at least one non-empty group exists; otherwise Rows() stays null and
    /// Spacing() stays 0.
    /// </summary>
    internal void Arrange()
    {
        if (this.BuildGroups(this.TextStrings()))
        {
            this.ApplyLayout();
        }
    }

    private void ApplyLayout()
    {
        // Indexing row 0 is valid here because BuildGroups returns true only after BuildRows has
        // made one row per distinct baseline key, which means at least one row.
        this.Rows()[0].bqxl();
        foreach (red item in this.Groups())
        {
            item.esvr();
        }
    }

    private bool BuildGroups(List<nmc> strings)
    {
        foreach (nmc item in strings)
        {
            // Each group is told whether its string is the reference block itself, compared by
            // reference and not by value.
            red group = new red(this, item, ReferenceEquals(item, this.ReferenceBlock()));
            if (group.esvf().Count == 0)
            {
                continue;
            }

            this.Groups().Add(group);
        }

        if (this.Groups().Count == 0)
        {
            return false;
        }

        this.BuildRows();
        this.ComputeSpacing();
        return true;
    }

    private void BuildRows()
    {
        esl previous = null;
        // The merge tolerance is a tenth of the reference block's dtkj value, e.g. 12 gives 1.2.
        double num = this.ReferenceBlock().dtkj() * 0.1;
        SortedList<double, List<red>> sortedList = GroupByBaseline(this.Groups(), num);
        this.SetRows(new List<esl>());
        int index = 1;
        foreach (KeyValuePair<double, List<red>> item in sortedList)
        {
            bool hasMarkedItem;
            LinkedList<ndg> items = CollectItems(item.Value, out hasMarkedItem);
            // A row starts at its first item's drim plus the configured offset; row indices start
            // at 1.
            esl row = new esl(this, items.First.Value.drim() + this.Options().Offset(), item.Key, items, index);
            index++;
            if (previous != null)
            {
                // Rows form a doubly linked chain in key order.
                previous.bqwj(row);
                row.bqwl(previous);
            }

            row.bqwy(hasMarkedItem);
            this.Rows().Add(row);
            previous = row;
        }
    }

    private static LinkedList<ndg> CollectItems(List<red> runs, out bool hasMarkedItem)
    {
        // Sorts the caller's list in place using red's own ordering, so items within a row follow
        // that order; the out flag records whether any item's drjf is true.
        runs.Sort();
        LinkedList<ndg> items = new LinkedList<ndg>();
        hasMarkedItem = false;
        foreach (red run in runs)
        {
            foreach (ndg item in run.esvf())
            {
                items.AddLast(item);
                if (item.drjf())
                {
                    hasMarkedItem = true;
                }
            }
        }

        return items;
    }

    private void ComputeSpacing()
    {
        if (this.Rows().Count > 1)
        {
            // With several rows, spacing is the average step between the first and last rows' bqwa
            // values, e.g. 700, 664 and 628 give (700 - 628) / 2 = 36.
            double num = this.Rows()[0].bqwa();
            double num2 = this.Rows()[this.Rows().Count - 1].bqwa();
            this.SetSpacing((num - num2) / (double)(this.Rows().Count - 1));
        }
        else
        {
            // A single row has no neighbour to measure, so spacing is its first item's esvg dtkj
            // times the spacing factor, e.g. 10 * 1.2 = 12.
            this.SetSpacing(this.Rows()[0].bqvy().First.Value.drih().esvg().dtkj() * this.SpacingFactor());
        }
    }

    private static SortedList<double, List<red>> GroupByBaseline(List<red> runs, double minDistance)
    {
        SortedList<double, List<red>> sortedList =
            new SortedList<double, List<red>>(new DescendingDoubleComparer());
        foreach (red run in runs)
        {
            double num = run.esvl();
            // First fit: a run joins the first existing key within minDistance, scanning in
            // descending order, and the key keeps the first run's baseline rather than an average.
            // With tolerance 1.2, baselines 100, 99.5 and 50 give keys 100 (two runs) and 50,
            // while 100, 98.9 and 97.8 give keys 100 and 97.8.
            foreach (double key in sortedList.Keys)
            {
                if (System.Math.Abs(key - num) <= minDistance)
                {
                    num = key;
                    break;
                }
            }

            if (!sortedList.ContainsKey(num))
            {
                sortedList[num] = new List<red>();
            }

            sortedList[num].Add(run);
        }

        return sortedList;
    }

    internal sealed class LayoutOptions
    {
        private DraneZo.Rectangle area;

        private bool keepTogether;

        private bool clipOverflow;

        private double spacingFactor;

        private double padding;

        private double offset;

        internal DraneZo.Rectangle Area()
        {
            return this.area;
        }

        internal void SetArea(DraneZo.Rectangle rectangle)
        {
            this.area = rectangle;
        }

        internal bool KeepTogether()
        {
            return this.keepTogether;
        }

        internal void SetKeepTogether(bool value)
        {
            this.keepTogether = value;
        }

        internal bool ClipOverflow()
        {
            return this.clipOverflow;
        }

        internal void SetClipOverflow(bool value)
        {
            this.clipOverflow = value;
        }

        internal double SpacingFactor()
        {
            return this.spacingFactor;
        }

        internal void SetSpacingFactor(double value)
        {
            this.spacingFactor = value;
        }

        internal double Padding()
        {
            return this.padding;
        }

        internal void SetPadding(double value)
        {
            this.padding = value;
        }

        internal double Offset()
        {
            return this.offset;
        }

        internal void SetOffset(double value)
        {
            this.offset = value;
        }
    }

    internal sealed class DescendingDoubleComparer : IComparer<double>
    {
        public int Compare(double x, double y)
        {
            // Reversed comparison, so the sorted list yields its largest key first.
            return y.CompareTo(x);
        }
    }
}
