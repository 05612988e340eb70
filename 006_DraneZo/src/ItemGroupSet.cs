/*
 * Sorts line segments (cell boxes) into SelectionLayer groups by overlap, then merges groups whose
 * bounds intersect. The constructor wraps the table in a ShapeGroup5 and records the table's
 * GraphicsPath2 rows. AddItem or AddItems builds the groups, MergeOverlappingGroups joins them,
 * and ExpandGroups or CollapseGroups then act on each group in turn. GetResult caches the paths
 * reported by the engine.
 */
using System.Collections.Generic;
using System.Drawing;

#pragma warning disable CS0419
#pragma warning disable CS1587
#pragma warning disable CS1591

internal sealed class ItemGroupSet
{
    private readonly System.Collections.Generic.List<SelectionLayer> groups = new System.Collections.Generic.List<SelectionLayer>();
    private ShapeGroup5 shapeGroup;
    private ItemCollection12 items;
    private System.Collections.Generic.List<GraphicsPath2> paths;

    /// <summary>
    /// The engine's layer is set to -1 before the rows are collected. The paths list is filled
    /// here, so GetItems is non-null once construction finishes.
    /// </summary>
    internal ItemGroupSet(SizedItem htmlTable)
    {
        this.shapeGroup = new ShapeGroup5(new QuadShape2(htmlTable));
        this.shapeGroup.SetLayer(-1);
        this.CollectPaths(htmlTable);
    }
    #region Properties
    internal ShapeGroup5 GetEngine() { return this.shapeGroup; }

    /// <summary>
    /// Asks the engine for its paths only on the first call and caches them. Later calls return the
    /// same collection.
    /// </summary>
    internal ItemCollection12 GetResult()      {if (this.items == null){if (this.GetEngine() != null){this.items = this.GetEngine().GetPaths();}else {throw new System.InvalidOperationException(StringDecoder2.GetString(1580670703));}}return this.items;}
    internal int GroupCount() { return this.groups.Count; }
    internal SelectionLayer this[int pos] { get { return this.groups[pos]; } }
    internal System.Collections.Generic.List<GraphicsPath2> GetItems() { return this.paths; }
    #endregion
    #region Internal
    internal void AddItems(SegmentChain rows)
    {
        for (int i = 0; i < rows.SegmentCount(); i++)
        {
            this.AddItem(rows[i]);
        }
    }
    /// <summary>
    /// The segment joins only the first group that overlaps it. If it also touches a later group,
    /// those groups stay apart until MergeOverlappingGroups runs.
    /// </summary>
    internal void AddItem(LineSegment6 cellBox)
    {
        int pos = this.FindGroup(cellBox);
        if (pos != -1)
        {
            this[pos].Add(cellBox);
        }
        else
        {
            SelectionLayer row = new SelectionLayer();
            row.Add(cellBox);
            this.AddGroup(row);
        }
    }
    #endregion
    #region proceess method
    /// <summary>
    /// The deletion flags are sized once from the current group count, which stays fixed until the
    /// final removal loop. Merging into group i can grow its bounds, so the outer loop repeats
    /// until a full pass merges nothing.
    /// </summary>
    internal void MergeOverlappingGroups()
    {
        bool added;
        int i,j,k;

        bool[] indexesOfRowsToDelete = new bool[this.GroupCount()];

        do
        {
            added = false;
            for (i = this.GroupCount() - 1; i >= 0; i--)
            {
                if (!indexesOfRowsToDelete[i])
                {
                    for (j = i - 1; j >= 0; j--)
                    {
                        if (!indexesOfRowsToDelete[j])
                        {
                            System.Drawing.RectangleF rect =
                                    System.Drawing.RectangleF.Intersect(this[i].GetBounds(), this[j].GetBounds());

                            // RectangleF.Intersect returns an empty rectangle when the bounds do
                            // not meet. Bounds that only share an edge still count as overlapping.
                            // For example, (0,0,10,10) and (10,0,10,10) intersect as (10,0,0,10),
                            // with width 0 and height 10, so they merge. Bounds that meet only at
                            // a corner give (10,10,0,0) and are not merged.
                            if (rect.Width != 0 || rect.Height != 0)
                            {
                                // The lower-index group j is folded into the higher-index group i.
                                // Flagging j means later passes skip it both as a source and as a
                                // target.
                                this[i].AddRange(this[j]);

                                indexesOfRowsToDelete[j] = true;
                                added = true;
                            }
                        }
                    }
                }
            }
        }
        while (added);

        // Delete removed rows
        for (k = this.GroupCount() - 1; k >= 0; k--)
        {
            // Removing from the last index backwards keeps the indexes of the flags still to be
            // checked valid.
            if (indexesOfRowsToDelete[k])
            {
                this.groups.RemoveAt(k);
            }
        }
    }

    internal void ExpandGroups()
    {
        for (int i = 0; i < this.GroupCount(); i++)
        {
            this[i].ToggleHandles();
        }
    }
    internal void CollapseGroups()
    {
        for (int i = 0; i < this.GroupCount(); i++)
        {
            this[i].LinkHandles();
        }
    }

    #endregion
    #region Private

    private int FindGroup(LineSegment6 cellBox)
    {
        int pos = -1;
        for (int i = 0; i < this.GroupCount(); i++)
        {
            if (this[i].Overlaps(cellBox))
            {
                pos = i;
                break;
            }
        }
        return pos;
    }

    private void AddGroup(SelectionLayer row)
    {
        this.groups.Add(row);
    }
    private void CollectPaths(SizedItem htmlTable)
    {
        this.paths = new System.Collections.Generic.List<GraphicsPath2>();

        CompositeNode4 table = htmlTable;
        // If the first child is a StyledElement3, that child is treated as the container whose
        // children are scanned. Otherwise the table's own children are scanned.
        if (table.GetChildCount() > 0)
        {
            if (table[0] is StyledElement3) table = table[0] as CompositeNode4;
        }

        for (int i = 0; i < table.GetChildCount(); i++)
        {
            GraphicsPath2 tr = table[i] as GraphicsPath2;
            // Children that are not GraphicsPath2 are skipped, so the list holds only row paths,
            // in child order.
            if (tr != null)
            {
                this.paths.Add(tr);
            }
        }
    }

    #endregion
}
