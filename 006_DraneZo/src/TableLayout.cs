/*
 * Lays out the children of a grid node taken from an ITable as items in rows and columns of
 * tracks, in stages that share this object's fields. GridTemplateBuilder.Build must run first. It
 * wraps the children as xmy items (CollectItems), builds the row and column tracks and their line
 * lists from the grid's templates, expands repeats and adds named areas. Layout then runs
 * ItemPlacer to give items their start and end lines and record occupied cells, and may insert gap
 * tracks. It has TrackSizer size each axis, position the tracks and align items inside their
 * cells, then hands the item nodes back to the grid. The nested helpers read and write the items,
 * tracks, line lists, occupied-cell set and areas kept here, while the static delegate caches in
 * Accessors, LayoutPredicates, TrackPredicates and SizingRules are shared by every instance.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class TableLayout
{
    private IShapeNode parent;
    /// <summary>
    /// Passed to every xmy sizing call and used by ResolveTrackSize as the available size;
    /// TrackSizer copies it when constructed.
    /// </summary>
    private fkq containerSize;
    private mik context;
    /// <summary>
    /// Only forwarded to fuju when CreateLayoutItems measures each item's cell.
    /// </summary>
    private bool layoutFlag;
    private pki settings;
    /// <summary>
    /// Set only in the constructor; ItemPlacer and TrackSizer copy this reference when they are
    /// created.
    /// </summary>
    private dym grid;
    /// <summary>
    /// Null until BuildAreas finds template strings, and reset to null at the start of each
    /// BuildAreas call; CreateLayoutItems checks for null before matching.
    /// </summary>
    private aahm[] areas;
    private TableLayout.GridTemplateBuilder templateBuilder;
    private TableLayout.TrackSizer trackSizer;
    /// <summary>
    /// Null until CollectItems runs, so Layout and placement need Build to have been called first.
    /// </summary>
    private List<xmy> items;
    /// <summary>
    /// Track lists per axis: rows are created with axis 0 and columns with axis 1, and that axis
    /// value decides which line list and spec the helpers use.
    /// </summary>
    private hwg columns;
    private hwg rows;
    /// <summary>
    /// Line lists matching the track lists; CreateLine and AddTrack attach line objects here, and
    /// ResolveLine searches them by bols.
    /// </summary>
    private vyl columnLines;
    private vyl rowLines;
    /// <summary>
    /// Keys are pairs of row and column track fgtc values, not loop indexes; Place replaces the set
    /// on every call.
    /// </summary>
    private HashSet<System.Tuple<int, int>> occupiedCells;
    /// <summary>
    /// Receives the vyk.flou wrapper of each node CollectItems skips as an item while its esya is
    /// 2.
    /// </summary>
    private List<hnh> detachedNodes = new List<hnh>();

    private TableLayout(ITable table, mik context, IShapeNode parent, fkq containerSize, pki settings, bool layoutFlag)
    {
        this.parent = parent;
        this.containerSize = containerSize;
        this.layoutFlag = layoutFlag;
        this.context = context;
        this.settings = settings;
        this.grid = (dym)table.__ne4451ff7d8c7ba8e4d2a975c();
        // TrackSizer's constructor copies grid, context, settings, containerSize and parent from
        // this object, so those fields are assigned before it is created; GridTemplateBuilder
        // keeps only the back-reference.
        this.SetTemplateBuilder(new TableLayout.GridTemplateBuilder(this));
        this.SetTrackSizer(new TableLayout.TrackSizer(this));
        // Any of the four box values eeuw, eeux, eeuu and eeuv that tests bnlh is replaced by
        // zero, and the box is written back through __nd535..., so later reads of the grid's box
        // see zero; CollectItems applies the same rule to each item node.
        qih box = this.grid.__n1198381c8668e1cae00a3594();
        if (box.eeuw.bnlh())
            box.eeuw = (fkq)0;
        if (box.eeux.bnlh())
            box.eeux = (fkq)0;
        if (box.eeuu.bnlh())
            box.eeuu = (fkq)0;
        if (box.eeuv.bnlh())
            box.eeuv = (fkq)0;
        this.grid.__nd535f96811e991aac48e85db(box);
    }

    private TableLayout.GridTemplateBuilder GetTemplateBuilder() => this.templateBuilder;

    private void SetTemplateBuilder(TableLayout.GridTemplateBuilder builder) => this.templateBuilder = builder;

    private TableLayout.TrackSizer GetTrackSizer() => this.trackSizer;

    private void SetTrackSizer(TableLayout.TrackSizer sizer) => this.trackSizer = sizer;

    private List<xmy> GetItems() => this.items;

    private void SetItems(List<xmy> value) => this.items = value;

    private hwg GetColumns() => this.columns;

    private void SetColumns(hwg value) => this.columns = value;

    private hwg GetRows() => this.rows;

    private void SetRows(hwg value) => this.rows = value;

    private vyl GetColumnLines() => this.columnLines;

    private void SetColumnLines(vyl value) => this.columnLines = value;

    private vyl GetRowLines() => this.rowLines;

    private void SetRowLines(vyl value) => this.rowLines = value;

    private HashSet<System.Tuple<int, int>> GetOccupiedCells() => this.occupiedCells;

    private void SetOccupiedCells(HashSet<System.Tuple<int, int>> value) => this.occupiedCells = value;

    /// <summary>
    /// Reports 0 before the track list exists; the auto-placement loops compare their cursors and
    /// span ends against these counts.
    /// </summary>
    internal int GetRowCount() => this.GetRows() == null ? 0 : this.GetRows().cahj();

    internal int GetColumnCount() => this.GetColumns() == null ? 0 : this.GetColumns().cahj();

    internal vrw GetRowSpec() => this.grid.bgap();

    internal vrw GetColumnSpec() => this.grid.bgaq();

    /// <summary>
    /// Runs placement and sizing on the items and tracks built earlier and returns the grid node
    /// itself, after handing it the laid-out item nodes.
    /// </summary>
    internal dym Layout()
    {
        List<xmy> list1 = this.GetItems();
        Predicate<xmy> predicate1;
        // The static field keeps the delegate created on first use, so later calls and other
        // instances reuse it; the same caching pattern appears throughout the class.
        if (TableLayout.Accessors.hasMatchingItem != null)
        {
            predicate1 = TableLayout.Accessors.hasMatchingItem;
        }
        else
        {
            Predicate<xmy> predicate2 = new Predicate<xmy>(TableLayout.Accessors.Instance.HasPinnedSize);
            predicate1 = predicate2;
            TableLayout.Accessors.hasMatchingItem = predicate2;
        }
        Predicate<xmy> predicate3 = predicate1;
        // num1 is 1 when some collected item's node returns true from HasPinnedSize and 0
        // otherwise, including an empty list; the list exists only after CollectItems, so Build
        // must have run.
        int num1 = list1.Exists(predicate3) ? 1 : 0;
        // The placer reads the current tracks and line lists and writes every item's lines and the
        // occupied-cell set before any sizing starts.
        TableLayout.ItemPlacer placer = new TableLayout.ItemPlacer(this);
        placer.Place(this.context, this.settings, this.containerSize);
        // With no such item, gap tracks are inserted, the column, row and item arrays go to the
        // grid through bgal, bgam and bgao, and the container size is resolved; otherwise these
        // steps are skipped and sizing uses the tracks as placed.
        if (num1 == 0)
        {
            this.GetTemplateBuilder().CreateImplicitTracks();
            this.grid.bgal(this.GetColumns().ToArray<vbi>());
            this.grid.bgam(this.GetRows().ToArray<vbi>());
            this.grid.bgao(this.GetItems().ToArray());
            this.GetTrackSizer().ResolveContainerSize(this.context, this.parent);
        }
        // SizeTracks ends with PositionTracks, so track sizes and starts are set before
        // PositionItems runs.
        this.GetTrackSizer().SizeTracks();
        this.GetTrackSizer().PositionItems();
        dym node = this.grid;
        List<xmy> list2 = this.GetItems();
        Func<xmy, IShapeNode> func1;
        if (TableLayout.Accessors.itemSelector != null)
        {
            func1 = TableLayout.Accessors.itemSelector;
        }
        else
        {
            Func<xmy, IShapeNode> func2 = (Func<xmy, IShapeNode>)(item => item.fujp());
            func1 = func2;
            TableLayout.Accessors.itemSelector = func2;
        }
        Func<xmy, IShapeNode> func3 = func1;
        // Each item's fujp node, in items order, is handed to the grid; nodes CollectItems skipped
        // are not among them.
        uod.uof uof1 = new uod.uof(list2.Select<xmy, IShapeNode>(func3));
        node.__ned202e86d1b86d76c8180c49(uof1);
        return this.grid;
    }

    /// <summary>
    /// Rebuilds the items list from the child nodes, giving an empty list, not null, for no nodes.
    /// Every node is first moved to the grid's two position values. Nodes with __n3b8e... false and
    /// __nb62d... true, and nodes with __n31872... true, are then skipped, and each remaining node
    /// is prepared and wrapped in a new xmy.
    /// </summary>
    internal void CollectItems(uod.uof nodes)
    {
        this.SetItems(new List<xmy>());
        foreach (IShapeNode node in nodes)
        {
            // Both position writes happen before the filters, so skipped nodes are also moved to
            // the grid's position.
            node.__n4442b2c071ff4064b6d8972b(this.grid.__ndd60e06be9071e39974bc86f());
            node.__n924a532cecdd5bbd91593ec3(this.grid.__n336b9ee061f6fe3518be21ea());
            // These nodes never become items; only those whose esya is 2 are remembered, wrapped
            // with vyk.flou, in detachedNodes.
            if (!node.__n3b8e8f315f457d4fe03e64c8() && node.__nb62d79c4d7f248a25a560bbc())
            {
                if (node.__n7d32388ed5990608dce5391f().esya() == (tmn)2)
                    this.detachedNodes.Add(vyk.flou(node));
                continue;
            }
            // Nodes reporting __n31872... are dropped without any record.
            if (node.__n31872e63ad38e40dce843095())
                continue;
            jqd.ckzk(node, (IShapeNode)this.grid);
            node.__n6796dba3a757e606c2e07f95(node.__n7d32388ed5990608dce5391f().etjf());
            // Same zeroing of bnlh box values as the constructor applies to the grid.
            qih value = node.__n1198381c8668e1cae00a3594();
            if (value.eeuw.bnlh())
                value.eeuw = (fkq)0;
            if (value.eeux.bnlh())
                value.eeux = (fkq)0;
            if (value.eeuu.bnlh())
                value.eeuu = (fkq)0;
            if (value.eeuv.bnlh())
                value.eeuv = (fkq)0;
            node.__nd535f96811e991aac48e85db(value);
            IShapeNode itemNode = node;
            // When esya is 1 the item wraps the vyk.flou result instead of the node itself; the
            // box changes above were made on the node in either case.
            if (node.__n7d32388ed5990608dce5391f().esya() == (tmn)1)
                itemNode = vyk.flou(node);
            xmy xmy = new xmy(itemNode);
            // fujt runs once per axis, first with the row spec's direction and then with the
            // column spec's, sharing the same context, grid, settings and container size.
            xmy.fujt(this.context, this.GetRowSpec().fkft(), this.grid, this.settings, this.containerSize);
            xmy.fujt(this.context, this.GetColumnSpec().fkft(), this.grid, this.settings, this.containerSize);
            this.GetItems().Add(xmy);
        }
    }

    /// <summary>
    /// Adds the count of tracks whose fgtu is false to GetFirstLineIndex. Tracks reporting fgtu
    /// [true, true, false, false] give 3 + 2 = 5, and an empty list gives 1 + 0 = 1; CreateLine,
    /// AddTrack, Place and ExtendImplicitLines take this as the current line count.
    /// </summary>
    private static int CountLines(hwg lines) => TableLayout.GetFirstLineIndex(lines) + lines.Count<vbi>((Func<vbi, bool>)(line => !line.fgtu()));

    /// <summary>
    /// Returns the 1-based position of the first track whose fgtu is false, or 1 when the list is
    /// empty or every track reports fgtu; for [true, true, false] it returns 3.
    /// </summary>
    private static int GetFirstLineIndex(hwg lines)
    {
        if (lines.cahj() == 0)
            return 1;
        vbi[] array = ((IEnumerable<vbi>)lines).ToArray<vbi>();
        Predicate<vbi> predicate1;
        if (TableLayout.Accessors.unfixedFinder != null)
        {
            predicate1 = TableLayout.Accessors.unfixedFinder;
        }
        else
        {
            Predicate<vbi> predicate2 = (Predicate<vbi>)(line => !line.fgtu());
            predicate1 = predicate2;
            TableLayout.Accessors.unfixedFinder = predicate2;
        }
        int num = System.Array.FindIndex<vbi>(array, predicate1);
        return num >= 0 ? num + 1 : 1;
    }

    /// <summary>
    /// Computes an offset from the first or last track of one axis. It gives 0 when that axis has
    /// no tracks or syh.euom rejects the track's items. An item whose node has etgq or etgw equal
    /// to 7 decides the result outright; otherwise the items are ordered by their placement and the
    /// head or tail of that order supplies it.
    /// </summary>
    private float GetBaselineOffset(bool first)
    {
        // The row spec is used when its direction is Height; otherwise the column spec.
        vrw vrw = this.GetRowSpec().fkft() != zmo.Height ? this.GetColumnSpec() : this.GetRowSpec();
        // The track list follows that spec's direction: rows for Height, columns otherwise.
        hwg hwg = vrw.fkft() != zmo.Height ? this.GetColumns() : this.GetRows();
        if (hwg == null)
            return 0.0f;
        if (hwg.cahj() == 0)
            return 0.0f;
        // first selects the axis's first track, otherwise its last, and its attached items come
        // from fgub.
        xmy[] xmyArray = (first ? ((IEnumerable<vbi>)hwg).First<vbi>() : ((IEnumerable<vbi>)hwg).Last<vbi>()).fgub();
        if (!syh.euom<xmy>(xmyArray))
            return 0.0f;
        Func<xmy, bool> predicate1;
        if (TableLayout.Accessors.placedFilter != null)
        {
            predicate1 = TableLayout.Accessors.placedFilter;
        }
        else
        {
            // Matches items aligned 7 on either of the node's two alignment values (etgq or etgw).
            Func<xmy, bool> func = (Func<xmy, bool>)(l => l.fujp().__n7d32388ed5990608dce5391f().etgq() == (esl)7 || l.fujp().__n7d32388ed5990608dce5391f().etgw() == (esl)7);
            predicate1 = func;
            TableLayout.Accessors.placedFilter = func;
        }
        List<xmy> list1 = ((IEnumerable<xmy>)xmyArray).Where<xmy>(predicate1).ToList<xmy>();
        if (((IEnumerable<xmy>)list1).Any<xmy>())
        {
            xmy xmy = list1[0];
            float? nullable = xmy.fujp().__nce9f33775bf018d82762e16f();
            // The first matching item gives its node's __n9f74... value plus its __nce9... value,
            // or plus its size along the spec's direction from GetNodeSize when __nce9... returns
            // null.
            return (float)xmy.fujp().__n9f7485cff7d7c502fdd5ac5c() + (nullable.HasValue ? nullable.GetValueOrDefault() : TableLayout.GetNodeSize(xmy.fujp(), vrw.fkft()));
        }
        IEnumerable<xmy> ordered = null;
        // With esze 0 the items are ordered by column start ascending when esyw is 0, or by column
        // end descending otherwise, ties broken by etha; esze 3 and every other value order the
        // same way on the row placement. For example, column starts 3 and 1 with esyw 0 come out
        // as 1 then 3, so first takes the start-1 item.
        switch (this.grid.__n7d32388ed5990608dce5391f().esze())
        {
            case (nar)0:
                if (this.grid.__n7d32388ed5990608dce5391f().esyw() == (ooo)0)
                    ordered = ((IEnumerable<xmy>)xmyArray).OrderBy<xmy, int>((Func<xmy, int>)(item => item.fujn().cxst())).ThenBy<xmy, int>((Func<xmy, int>)(item => item.fujp().__n7d32388ed5990608dce5391f().etha()));
                else
                    ordered = ((IEnumerable<xmy>)xmyArray).OrderByDescending<xmy, int>((Func<xmy, int>)(item => item.fujn().cxsv())).ThenBy<xmy, int>((Func<xmy, int>)(item => item.fujp().__n7d32388ed5990608dce5391f().etha()));
                break;
            case (nar)3:
                if (this.grid.__n7d32388ed5990608dce5391f().esyw() == (ooo)0)
                    ordered = ((IEnumerable<xmy>)xmyArray).OrderBy<xmy, int>(TableLayout.Accessors.orderSelectorA ?? (TableLayout.Accessors.orderSelectorA = new Func<xmy, int>(TableLayout.Accessors.Instance.GetRowStart))).ThenBy<xmy, int>(TableLayout.Accessors.orderSelectorB ?? (TableLayout.Accessors.orderSelectorB = new Func<xmy, int>(TableLayout.Accessors.Instance.GetColumnOrderValue)));
                else
                    ordered = ((IEnumerable<xmy>)xmyArray).OrderByDescending<xmy, int>((Func<xmy, int>)(item => item.fujl().cxsv())).ThenBy<xmy, int>(TableLayout.Accessors.orderSelectorD ?? (TableLayout.Accessors.orderSelectorD = new Func<xmy, int>(TableLayout.Accessors.Instance.GetRowOrderValue)));
                break;
            default:
                if (this.grid.__n7d32388ed5990608dce5391f().esyw() == (ooo)0)
                    ordered = ((IEnumerable<xmy>)xmyArray).OrderBy<xmy, int>((Func<xmy, int>)(item => item.fujl().cxst())).ThenBy<xmy, int>(TableLayout.Accessors.orderSelectorF ?? (TableLayout.Accessors.orderSelectorF = new Func<xmy, int>(TableLayout.Accessors.Instance.GetColumnOrderAlt)));
                else
                    ordered = ((IEnumerable<xmy>)xmyArray).OrderByDescending<xmy, int>(TableLayout.Accessors.orderSelectorG ?? (TableLayout.Accessors.orderSelectorG = new Func<xmy, int>(TableLayout.Accessors.Instance.GetRowEnd))).ThenBy<xmy, int>(TableLayout.Accessors.orderSelectorH ?? (TableLayout.Accessors.orderSelectorH = new Func<xmy, int>(TableLayout.Accessors.Instance.GetColumnOrderEnd)));
                break;
        }
        if (ordered != null)
        {
            xmy xmy = first ? ordered.First<xmy>() : ordered.Last<xmy>();
            float? nullable = xmy.fujp().__nce9f33775bf018d82762e16f();
            // Unlike the matching-item branch, this result carries no __n9f74... term.
            return nullable.HasValue ? nullable.GetValueOrDefault() : TableLayout.GetNodeSize(xmy.fujp(), vrw.fkft());
        }
        return 0.0f;
    }

    /// <summary>
    /// Reads __n95c8... for Width and __n9af6... for Height; any other direction throws
    /// NotSupportedException.
    /// </summary>
    private static float GetNodeSize(IShapeNode node, zmo direction)
    {
        switch (direction)
        {
            case zmo.Width:
                return (float)node.__n95c8e4f70fe99d2da95b9423();
            case zmo.Height:
                return (float)node.__n9af686b73ca2ab344fd62009();
            default:
                throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// Assigns each item's row and column lines and fills the layout's occupied-cell set, in the
    /// order Place sets out: fully explicit items first, then items fixed on one axis, then line
    /// extension, then the auto-placed rest. Results are written into the items, the tracks and the
    /// layout's cell set, not kept here.
    /// </summary>
    private sealed class ItemPlacer
    {
        private dym grid;
        private TableLayout layout;
        /// <summary>
        /// Caps the final scanning loops in PlaceAutoItemsByRow and PlaceAutoItemsByColumn at 1000
        /// tries per item; an item that finds no spot within the cap keeps the placement it had.
        /// The dense methods do not read it.
        /// </summary>
        private int maxAttempts = 1000;

        internal ItemPlacer(TableLayout layout)
        {
            this.grid = layout.grid;
            this.layout = layout;
        }

        public void Place(mik context, pki settings, fkq containerSize)
        {
            // A fresh set each call, so cells from an earlier run cannot block this one.
            this.layout.SetOccupiedCells(new HashSet<Tuple<int, int>>());
            foreach (xmy xmy in this.layout.GetItems())
            {
                // Each item first resolves its row placement (fujl) against the row lines and row
                // line count, and its column placement (fujn) against the column lines, before any
                // sorting or occupancy check reads them.
                xmy.fujl().cxtb(this.layout, this.layout.GetRowLines(), TableLayout.CountLines(this.layout.GetRows()));
                xmy.fujn().cxtb(this.layout, this.layout.GetColumnLines(), TableLayout.CountLines(this.layout.GetColumns()));
            }
            // Items are sorted by their node's etha value; OrderBy is stable, so items with equal
            // values keep their collection order, and every later pass works from this list.
            List<xmy> source1 = this.layout.GetItems().Select<xmy, System.Tuple<xmy, int>>((Func<xmy, System.Tuple<xmy, int>>)(item => System.Tuple.Create<xmy, int>(item, item.fujp().__n7d32388ed5990608dce5391f().etha()))).OrderBy<System.Tuple<xmy, int>, int>((Func<System.Tuple<xmy, int>, int>)(pair => pair.Item2)).Select<System.Tuple<xmy, int>, xmy>((Func<System.Tuple<xmy, int>, xmy>)(pair => pair.Item1)).ToList<xmy>();
            Func<xmy, bool> predicate1;
            if (TableLayout.ItemPlacer.LayoutPredicates.pinnedRowFilter != null)
            {
                predicate1 = TableLayout.ItemPlacer.LayoutPredicates.pinnedRowFilter;
            }
            else
            {
                Func<xmy, bool> func = new Func<xmy, bool>(TableLayout.ItemPlacer.LayoutPredicates.Instance.IsRowLocked);
                predicate1 = func;
                TableLayout.ItemPlacer.LayoutPredicates.pinnedRowFilter = func;
            }
            // Items whose row and column placements both report cxsy (IsRowLocked) claim their
            // cells before any other pass can take them.
            using (IEnumerator<xmy> enumerator = source1.Where<xmy>(predicate1).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    TableLayout.ItemPlacer.PositionComparer comparer = new TableLayout.ItemPlacer.PositionComparer();
                    comparer.reference = enumerator.Current;
                    int num = this.IsOccupied(comparer.reference, comparer.reference.fujl().cxst(), comparer.reference.fujn().cxst()) ? 1 : 0;
                    if (num != 0)
                    {
                        // source1 holds the reference item too, so SamePosition matches at least
                        // that item and num drops back to 0; each such item therefore occupies its
                        // cells even where they overlap another item's.
                        if (source1.Any<xmy>(new Func<xmy, bool>(comparer.SamePosition)))
                            num = 0;
                    }
                    if (num == 0)
                    {
                        this.OccupyCells(comparer.reference);
                    }
                }
            }
            // bgas picks the one-axis pass: items positioned only on the row axis when it is true,
            // items positioned only on the column axis otherwise.
            if (this.grid.bgas())
                this.PlaceRowLockedItems(source1);
            else
                this.PlaceColumnLockedItems(source1);
            // OrderByDescending on a bool puts items with a negative line first, then etha
            // decides; this list drives line extension and, filtered, the auto passes.
            List<xmy> list1 = source1.OrderByDescending<xmy, bool>(new Func<xmy, bool>(this.HasNegativeLineForRows)).ThenBy<xmy, int>((Func<xmy, int>)(item => item.fujp().__n7d32388ed5990608dce5391f().etha())).ToList<xmy>();
            // Both axes are extended before auto placement, so explicit lines outside the template
            // and the largest auto span already have tracks when cells are checked.
            this.ExtendImplicitLines(list1, this.layout.GetRows(), this.layout.GetRowLines());
            this.ExtendImplicitLines(list1, this.layout.GetColumns(), this.layout.GetColumnLines());
            if (this.grid.bgas())
            {
                // Auto candidates exclude fujj items and are ordered negative-line first, then by
                // start line with non-integer starts last, then by etha; bgar selects the dense
                // variant.
                List<xmy> list2 = list1.Where<xmy>((Func<xmy, bool>)(item => !item.fujj())).OrderByDescending<xmy, bool>(new Func<xmy, bool>(this.HasNegativeLineForColumns)).ThenBy<xmy, int>(new Func<xmy, int>(this.GetRowLinePosition)).ThenBy<xmy, int>((Func<xmy, int>)(item => item.fujp().__n7d32388ed5990608dce5391f().etha())).ToList<xmy>();
                if (this.grid.bgar())
                    this.PlaceAutoItemsDenseByRow(list2);
                else
                    this.PlaceAutoItemsByRow(list2);
            }
            else
            {
                List<xmy> list2 = list1.Where<xmy>((Func<xmy, bool>)(item => !item.fujj())).OrderByDescending<xmy, bool>(new Func<xmy, bool>(this.HasNegativeLineForColumns)).ThenBy<xmy, int>(new Func<xmy, int>(this.GetColumnLinePosition)).ThenBy<xmy, int>((Func<xmy, int>)(item => item.fujp().__n7d32388ed5990608dce5391f().etha())).ToList<xmy>();
                if (this.grid.bgar())
                    this.PlaceAutoItemsDenseByColumn(list2);
                else
                    this.PlaceAutoItemsByColumn(list2);
            }
        }

        /// <summary>
        /// Yields the line's bnlx integer, or int.MaxValue when the line is null or its ausr value
        /// fails bnlu, so such items sort after every numbered one.
        /// </summary>
        private int GetLinePosition(caa line) => line == null || !line.ausr().bnlu() ? int.MaxValue : line.ausr().bnlx();

        /// <summary>
        /// True when any of the four line values, start cxsp and end cxsr on both axes, is not bnlh
        /// and compares below zero.
        /// </summary>
        private bool HasNegativeLine(xmy item) => !item.fujl().cxsp().ausr().bnlh() && item.fujl().cxsp().ausr() < (fkq)0 || !item.fujl().cxsr().ausr().bnlh() && item.fujl().cxsr().ausr() < (fkq)0 || !item.fujn().cxsp().ausr().bnlh() && item.fujn().cxsp().ausr() < (fkq)0 || !item.fujn().cxsr().ausr().bnlh() && item.fujn().cxsr().ausr() < (fkq)0;

        /// <summary>
        /// Marks every cell in the item's row range [start, end) by column range [start, end) as
        /// taken and links the item with each track it covers. Index 0 is skipped on both axes, so
        /// a range from -2 to 1 covers -2 and -1 only; rows 2 to 4 by column 1 to 2 records rows 2
        /// and 3 in column 1.
        /// </summary>
        private void OccupyCells(xmy item)
        {
            int rowStart = item.fujl().cxst();
            int rowEnd = item.fujl().cxsv();
            int columnStart = item.fujn().cxst();
            int columnEnd = item.fujn().cxsv();
            int row = rowStart;
            while (row < rowEnd)
            {
                if (row != 0)
                {
                    // cahp returns null for an index without a track; EnsureLine then adds tracks
                    // on that side until one exists, axis 0 for rows and 1 for columns.
                    vbi rowTrack = this.layout.GetRows().cahp(row) ?? this.layout.GetTemplateBuilder().EnsureLine((ushort)0, row);
                    for (int column = columnStart; column < columnEnd; ++column)
                    {
                        if (column != 0)
                        {
                            vbi columnTrack = this.layout.GetColumns().cahp(column) ?? this.layout.GetTemplateBuilder().EnsureLine((ushort)1, column);
                            this.layout.GetOccupiedCells().Add(new System.Tuple<int, int>(rowTrack.fgtc(), columnTrack.fgtc()));
                            // fujs records the track pair on the item, and fgua attaches the item
                            // to both tracks.
                            item.fujs(rowTrack, columnTrack);
                            rowTrack.fgua(item);
                            columnTrack.fgua(item);
                        }
                    }
                }
                ++row;
            }
        }

        /// <summary>
        /// Checks the item's span (cxsx per axis) from the given row and column against the
        /// occupied set. It returns true on the first taken cell and false as soon as an index has
        /// no track, so positions past the existing tracks count as free. A 2 by 2 item at (3, 1)
        /// checks (3,1), (3,2), (4,1) and (4,2) in that order.
        /// </summary>
        private bool IsOccupied(xmy item, int row, int column)
        {
            int rowSpan = item.fujl().cxsx();
            int columnSpan = item.fujn().cxsx();
            for (int rowIndex = row; rowIndex < row + rowSpan; ++rowIndex)
            {
                vbi rowTrack = this.layout.GetRows().cahp(rowIndex);
                if (rowTrack == null)
                    return false;
                for (int columnIndex = column; columnIndex < column + columnSpan; ++columnIndex)
                {
                    vbi columnTrack = this.layout.GetColumns().cahp(columnIndex);
                    if (columnTrack == null)
                        return false;
                    System.Tuple<int, int> tuple = new System.Tuple<int, int>(rowTrack.fgtc(), columnTrack.fgtc());
                    if (this.layout.GetOccupiedCells().Contains(tuple))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Places non-fujj items whose row placement reports cxsz and whose column placement does
        /// not: the row stays and the column moves right until IsOccupied is false. The search
        /// starts at column 1 or, when bgar is false, at the column end the previous item in the
        /// same row left behind, so a row fills in order without going back.
        /// </summary>
        private void PlaceRowLockedItems(List<xmy> items)
        {
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            foreach (xmy xmy in items.Where<xmy>((Func<xmy, bool>)(l => !l.fujj() && l.fujl().cxsz() && !l.fujn().cxsz())))
            {
                int row = !xmy.fujl().cxsp().ausr().bnlh() ? xmy.fujl().cxst() : xmy.fujl().cxsv() - xmy.fujl().cxsx();
                int column = 1;
                int stored;
                // Dense mode (bgar true) ignores the cursor and restarts every search at column 1.
                if (!this.grid.bgar() && dictionary.TryGetValue(row, out stored))
                    column = stored;
                while (this.IsOccupied(xmy, row, column))
                    ++column;
                xmy.fujn().cxta(column);
                this.OccupyCells(xmy);
                // Only the non-dense mode records the cursor: two span-1 items in row 2 land in
                // columns 1 and 2, the second starting its search at the first's end, 2.
                if (!this.grid.bgar())
                    dictionary[row] = xmy.fujn().cxsv();
            }
        }

        /// <summary>
        /// Mirror of PlaceRowLockedItems for items fixed only on the column axis: the column stays
        /// and the row moves down, with a per-column cursor when bgar is false.
        /// </summary>
        private void PlaceColumnLockedItems(List<xmy> items)
        {
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            foreach (xmy xmy in items.Where<xmy>((Func<xmy, bool>)(l => !l.fujj() && !l.fujl().cxsz() && l.fujn().cxsz())))
            {
                int column = !xmy.fujn().cxsp().ausr().bnlh() ? xmy.fujn().cxst() : xmy.fujn().cxsv() - xmy.fujn().cxsx();
                int row = 1;
                int stored;
                if (!this.grid.bgar() && dictionary.TryGetValue(column, out stored))
                    row = stored;
                while (this.IsOccupied(xmy, row, column))
                    ++row;
                xmy.fujl().cxta(row);
                this.OccupyCells(xmy);
                if (!this.grid.bgar())
                    dictionary[column] = xmy.fujl().cxsv();
            }
        }

        /// <summary>
        /// Non-dense auto placement whose row and column cursor carries over from item to item.
        /// Items with a column position keep it and move down to a free row. Fully auto items scan
        /// left to right and wrap to the next row. Items positioned only on the row axis match
        /// neither branch and are passed over.
        /// </summary>
        private void PlaceAutoItemsByRow(List<xmy> items)
        {
            int row = 1;
            int column = 1;
            foreach (xmy xmy in items.Where<xmy>((Func<xmy, bool>)(l => !l.fujj())))
            {
                if (xmy.fujn().cxsz())
                {
                    // A cursor already at or past the column count moves down one row before this
                    // item is handled.
                    if (column >= this.layout.GetColumnCount())
                        ++row;
                    fkq position = xmy.fujn().cxsp().ausr();
                    column = position.bnlh() ? xmy.fujn().cxsv() - xmy.fujn().cxsx() : xmy.fujn().cxst();
                    // Index 0 names no line, so a resolved 0 becomes -1, which EnsureLine treats
                    // as negative and answers by prepending.
                    if (column == 0)
                        column = -1;
                    // Column tracks are ensured through the item's last covered column, column +
                    // span - 1.
                    this.layout.GetTemplateBuilder().EnsureLine((ushort)1, column + xmy.fujn().cxsx() - 1);
                    if (xmy.fujl().cxsz())
                    {
                        position = xmy.fujl().cxsp().ausr();
                        row = position.bnlh() ? xmy.fujl().cxsv() - xmy.fujl().cxsx() : xmy.fujl().cxst();
                        if (row == 0)
                            row = -1;
                        this.layout.GetTemplateBuilder().EnsureLine((ushort)0, row + xmy.fujl().cxsx() - 1);
                    }
                    // Moves down one row at a time until the span is free, creating each new row
                    // track as it goes.
                    while (this.IsOccupied(xmy, row, column))
                    {
                        ++row;
                        this.layout.GetTemplateBuilder().EnsureLine((ushort)0, row);
                    }
                    // Only an axis whose placement does not already report cxsy receives the found
                    // start.
                    if (!xmy.fujn().cxsy())
                        xmy.fujn().cxta(column);
                    if (!xmy.fujl().cxsy())
                        xmy.fujl().cxta(row);
                    this.OccupyCells(xmy);
                }
                else if (!xmy.fujl().cxsz())
                {
                    // Fully auto items start from the shared cursor rather than from row 1, column
                    // 1.
                    int attempt = 0;
                    while (attempt < this.maxAttempts)
                    {
                        // The spot must be free and the span must fit: with 3 columns, a span-2
                        // item fits at column 2 (2 + 2 - 1 = 3) but not at column 3.
                        if (!this.IsOccupied(xmy, row, column) && column + xmy.fujn().cxsx() - 1 <= this.layout.GetColumnCount())
                        {
                            // The row track is created before fguc is read, so cahp(row) below
                            // finds it.
                            this.layout.GetTemplateBuilder().EnsureLine((ushort)0, row);
                            vbi rowTrack = this.layout.GetRows().cahp(row);
                            vbi columnTrack = this.layout.GetColumns().cahp(column);
                            // A row or column track reporting fguc is stepped over; these continue
                            // statements skip the attempt counter, so such steps do not count
                            // against maxAttempts.
                            if (rowTrack != null && rowTrack.fguc())
                            {
                                ++row;
                                this.layout.GetTemplateBuilder().EnsureLine((ushort)0, row);
                                continue;
                            }
                            if (columnTrack != null && columnTrack.fguc())
                            {
                                ++column;
                                this.layout.GetTemplateBuilder().EnsureLine((ushort)1, column);
                                continue;
                            }
                            xmy.fujl().cxta(row);
                            xmy.fujn().cxta(column);
                            this.OccupyCells(xmy);
                            // fujk(true) is set only in this branch. The cursor then advances one
                            // column, and the next item's IsOccupied check catches any columns
                            // this item's span still covers.
                            xmy.fujk(true);
                            ++column;
                            break;
                        }
                        ++column;
                        // Stepping past the fit limit wraps to column 1 of the next row: at column
                        // 3 of 3 with span 2, column becomes 4, 4 + 1 exceeds 3, so the cursor
                        // moves to the next row, column 1.
                        if (column + xmy.fujn().cxsx() - 1 > this.layout.GetColumnCount())
                        {
                            column = 1;
                            ++row;
                        }
                        ++attempt;
                    }
                }
            }
        }

        /// <summary>
        /// Column-first counterpart of PlaceAutoItemsByRow with its own rules. Items with a row
        /// position keep it and search rightwards. Every other item scans downwards and wraps to
        /// the next column. The cursor carries over between items, and the final search in each
        /// branch is capped by maxAttempts.
        /// </summary>
        private void PlaceAutoItemsByColumn(List<xmy> items)
        {
            int row = 1;
            int column = 1;
            foreach (xmy xmy in items.Where<xmy>((Func<xmy, bool>)(l => !l.fujj())))
            {
                if (xmy.fujl().cxsz())
                {
                    if (row >= this.layout.GetRowCount())
                        ++column;
                    fkq position = xmy.fujl().cxsp().ausr();
                    row = position.bnlh() ? xmy.fujl().cxsv() - xmy.fujl().cxsx() : xmy.fujl().cxst();
                    if (row == 0)
                        row = -1;
                    // Row tracks are ensured through the last covered row; for a column position
                    // only the start column itself is ensured here.
                    this.layout.GetTemplateBuilder().EnsureLine((ushort)0, row + xmy.fujl().cxsx() - 1);
                    if (xmy.fujn().cxsz())
                    {
                        position = xmy.fujn().cxsp().ausr();
                        column = position.bnlh() ? xmy.fujn().cxsv() - xmy.fujn().cxsx() : xmy.fujn().cxst();
                        if (column == 0)
                            column = -1;
                        this.layout.GetTemplateBuilder().EnsureLine((ushort)1, column);
                    }
                    // The cursor check runs again after the row is taken from the placement, so an
                    // item whose row is at or past the row count starts one column further right.
                    if (row >= this.layout.GetRowCount())
                        ++column;
                    // This first advance has no cap. The capped loop below re-checks the spot and
                    // wraps rows when column + span exceeds the column count, with no - 1 unlike
                    // the other fit tests.
                    while (this.IsOccupied(xmy, row, column))
                    {
                        ++column;
                    }
                    for (int attempt = 0; attempt < this.maxAttempts; ++attempt)
                    {
                        if (!this.IsOccupied(xmy, row, column))
                        {
                            if (!xmy.fujn().cxsy())
                                xmy.fujn().cxta(column);
                            if (!xmy.fujl().cxsy())
                                xmy.fujl().cxta(row);
                            this.OccupyCells(xmy);
                            break;
                        }
                        ++column;
                        if (column + xmy.fujn().cxsx() > this.layout.GetColumnCount())
                        {
                            column = 1;
                            ++row;
                        }
                    }
                }
                else
                {
                    // Every item without a row position lands here, including items that have only
                    // a column position; this branch neither ensures tracks nor reads that column
                    // position.
                    int attempt = 0;
                    while (attempt < this.maxAttempts)
                    {
                        if (!this.IsOccupied(xmy, row, column) && row + xmy.fujl().cxsx() - 1 <= this.layout.GetRowCount())
                        {
                            vbi rowTrack = this.layout.GetRows().cahp(row);
                            vbi columnTrack = this.layout.GetColumns().cahp(column);
                            if (rowTrack != null && rowTrack.fguc())
                            {
                                ++row;
                                continue;
                            }
                            if (columnTrack != null && columnTrack.fguc())
                            {
                                ++column;
                                continue;
                            }
                            xmy.fujl().cxta(row);
                            xmy.fujn().cxta(column);
                            this.OccupyCells(xmy);
                            // After placing, the cursor moves down by the item's row span, so the
                            // next item starts below it.
                            row += xmy.fujl().cxsx();
                            break;
                        }
                        ++row;
                        if (row + xmy.fujl().cxsx() - 1 > this.layout.GetRowCount())
                        {
                            // A span that no longer fits below the current row wraps to row 1 of
                            // the next column.
                            row = 1;
                            ++column;
                        }
                        ++attempt;
                    }
                }
            }
        }

        /// <summary>
        /// Dense placement for the row-flow case. Items with a column position go first, each
        /// searching down from row 1 in its column. Fully auto items then restart their scan at row
        /// 1, column 1, so they can fill gaps left by earlier items. Items with only a row position
        /// are not handled here, and neither loop has an attempt cap; the fully auto scan ends only
        /// at a free spot where the span fits.
        /// </summary>
        private void PlaceAutoItemsDenseByRow(List<xmy> items)
        {
            foreach (xmy xmy in items.Where<xmy>((Func<xmy, bool>)(l => !l.fujj() && l.fujn().cxsz())))
            {
                int row = 1;
                // Column from cxst, or end minus span when the start's ausr is bnlh; a resolved 0
                // becomes column 1 here, not -1 as in PlaceAutoItemsByRow.
                int column = !xmy.fujn().cxsp().ausr().bnlh() ? xmy.fujn().cxst() : xmy.fujn().cxsv() - xmy.fujn().cxsx();
                if (column == 0)
                    column = 1;
                while (this.IsOccupied(xmy, row, column))
                    ++row;
                xmy.fujl().cxta(row);
                // The filter already requires cxsz on the column placement, so this assignment
                // never runs and only the row is assigned.
                if (!xmy.fujn().cxsz())
                    xmy.fujn().cxta(column);
                this.OccupyCells(xmy);
            }
            // Each fully auto item scans rightwards and wraps to the next row when column + span -
            // 1 exceeds the column count.
            foreach (xmy xmy in items.Where<xmy>((Func<xmy, bool>)(l => !l.fujj() && !l.fujl().cxsz() && !l.fujn().cxsz())))
            {
                int row = 1;
                int column = 1;
                while (true)
                {
                    if (!this.IsOccupied(xmy, row, column) && column + xmy.fujn().cxsx() - 1 <= this.layout.GetColumnCount())
                    {
                        xmy.fujl().cxta(row);
                        xmy.fujn().cxta(column);
                        this.OccupyCells(xmy);
                        break;
                    }
                    ++column;
                    if (column + xmy.fujn().cxsx() - 1 > this.layout.GetColumnCount())
                    {
                        column = 1;
                        ++row;
                    }
                }
            }
        }

        /// <summary>
        /// Column-flow counterpart: items with a row position, whatever their column state, search
        /// rightwards from column 1 in their row, then fully auto items each scan downwards from
        /// row 1, column 1, wrapping to the next column when row + span - 1 exceeds the row count.
        /// </summary>
        private void PlaceAutoItemsDenseByColumn(List<xmy> items)
        {
            foreach (xmy xmy in items.Where<xmy>((Func<xmy, bool>)(l => !l.fujj() && l.fujl().cxsz())))
            {
                int column = 1;
                int row = !xmy.fujl().cxsp().ausr().bnlh() ? xmy.fujl().cxst() : xmy.fujl().cxsv() - xmy.fujl().cxsx();
                if (row == 0)
                    row = 1;
                while (this.IsOccupied(xmy, row, column))
                    ++column;
                xmy.fujn().cxta(column);
                this.OccupyCells(xmy);
            }
            foreach (xmy xmy in items.Where<xmy>((Func<xmy, bool>)(l => !l.fujj() && !l.fujl().cxsz() && !l.fujn().cxsz())))
            {
                int row = 1;
                int column = 1;
                while (true)
                {
                    if (!this.IsOccupied(xmy, row, column) && row + xmy.fujl().cxsx() - 1 <= this.layout.GetRowCount())
                    {
                        xmy.fujl().cxta(row);
                        xmy.fujn().cxta(column);
                        this.OccupyCells(xmy);
                        break;
                    }
                    ++row;
                    if (row + xmy.fujl().cxsx() - 1 > this.layout.GetRowCount())
                    {
                        row = 1;
                        ++column;
                    }
                }
            }
        }

        /// <summary>
        /// Grows one axis's tracks so item lines can be resolved; the axis comes from the list's
        /// cahh, 0 for rows and 1 for columns. Non-fujj items with cxsz on that axis have both
        /// their start and end lines resolved by ResolveLine, which may prepend or append tracks.
        /// The other non-fujj items only need room for their largest span, and fujj items are
        /// ignored.
        /// </summary>
        private void ExtendImplicitLines(List<xmy> items, hwg tracks, vyl lines)
        {
            TableLayout.ItemPlacer.AxisSelector selector = new TableLayout.ItemPlacer.AxisSelector();
            selector.axis = tracks.cahh();
            List<xmy> source1 = new List<xmy>();
            List<xmy> source2 = new List<xmy>();
            foreach (xmy xmy in items)
            {
                if (!xmy.fujj())
                {
                    if (selector.axis == (ushort)0)
                    {
                        if (xmy.fujl().cxsz())
                            source1.Add(xmy);
                        else
                            source2.Add(xmy);
                    }
                    else if (xmy.fujn().cxsz())
                        source1.Add(xmy);
                    else
                        source2.Add(xmy);
                }
            }
            // ResolveLine updates first and last as it adds lines, so each later item resolves
            // against the grown range.
            int first = TableLayout.GetFirstLineIndex(tracks);
            int last = TableLayout.CountLines(tracks);
            foreach (xmy xmy in source1)
            {
                lat placement = selector.axis == (ushort)1 ? xmy.fujn() : xmy.fujl();
                this.ResolveLine(selector.axis, placement.cxsp(), ref first, ref last);
                this.ResolveLine(selector.axis, placement.cxsr(), ref first, ref last);
            }
            // Appends tracks until the line range is at least the largest span of the unpositioned
            // items. From an empty axis, start 1 and end 1 with a largest span of 3 append two
            // tracks (end 2, then 3). The local end is incremented instead of recounting the
            // lines.
            if (source2.Count > 0)
            {
                int start = TableLayout.GetFirstLineIndex(tracks);
                int end = TableLayout.CountLines(tracks);
                for (int span = source2.Max<xmy>(new Func<xmy, int>(selector.GetSpan)); end - start + 1 < span; ++end)
                    this.layout.GetTemplateBuilder().AppendLine(selector.axis);
            }
        }

        /// <summary>
        /// Turns one line reference into a concrete line number and writes it back through auss; a
        /// bnlh value is left untouched. When no existing line carries the target bols number,
        /// tracks are prepended while it lies before first and appended while it lies after last,
        /// each loop stopping early once a line with that number appears.
        /// </summary>
        private void ResolveLine(ushort axis, caa position, ref int first, ref int last)
        {
            TableLayout.ItemPlacer.LineMatcher matcher = new TableLayout.ItemPlacer.LineMatcher();
            if (position.ausr().bnlh())
                return;
            vyl lines = axis == (ushort)0 ? this.layout.GetRowLines() : this.layout.GetColumnLines();
            int index = position.ausr().bnlx();
            matcher.line = index;
            // -1 means the last line, and other negatives count back from it as last + index + 1,
            // so -2 with last 4 gives 3.
            if (index == -1)
                matcher.line = last;
            else if (index < 0)
                matcher.line = last + index + 1;
            if (!((IEnumerable<foq>)lines).Any<foq>(new Func<foq, bool>(matcher.MatchesLine)))
            {
                // Each prepend lowers first by one, keeping the range in step with the new tracks
                // for the next reference.
                while (matcher.line < first)
                {
                    this.layout.GetTemplateBuilder().PrependLine(axis);
                    --first;
                    if (((IEnumerable<foq>)lines).Any<foq>(matcher.lineFilter ?? (matcher.lineFilter = new Func<foq, bool>(matcher.MatchesLineEnd))))
                        break;
                }
                while (matcher.line > last)
                {
                    this.layout.GetTemplateBuilder().AppendLine(axis);
                    ++last;
                    if (((IEnumerable<foq>)lines).Any<foq>(matcher.orderFilter ?? (matcher.orderFilter = new Func<foq, bool>(matcher.MatchesLineStart))))
                        break;
                }
            }
            // The resolved number, possibly unchanged, becomes the placement's line value.
            position.auss((fkq)matcher.line);
        }

        private bool HasNegativeLineForRows(xmy item) => this.HasNegativeLine(item);

        private int GetRowLinePosition(xmy item) => this.GetLinePosition(item.fujl().cxsp());

        private bool HasNegativeLineForColumns(xmy item) => this.HasNegativeLine(item);

        private int GetColumnLinePosition(xmy item) => this.GetLinePosition(item.fujn().cxsp());

        /// <summary>
        /// Closure state for GetSpan: axis 0 reads the item's row span, any other value its column
        /// span.
        /// </summary>
        internal sealed class AxisSelector
        {
            public ushort axis;

            internal int GetSpan(xmy item) => this.axis == (ushort)0 ? item.fujl().cxsx() : item.fujn().cxsx();
        }

        /// <summary>
        /// Closure state for ResolveLine; all three predicates compare a line's bols with line, and
        /// the two filter fields cache delegates within one call.
        /// </summary>
        internal sealed class LineMatcher
        {
            public int line;
            public Func<foq, bool> lineFilter;
            public Func<foq, bool> orderFilter;

            internal bool MatchesLine(foq candidate) => candidate.bols() == this.line;

            internal bool MatchesLineEnd(foq candidate) => candidate.bols() == this.line;

            internal bool MatchesLineStart(foq candidate) => candidate.bols() == this.line;
        }

        /// <summary>
        /// Closure state for Place: SamePosition is true when an item's four line numbers all equal
        /// the reference item's.
        /// </summary>
        internal sealed class PositionComparer
        {
            public xmy reference;

            internal bool SamePosition(xmy item) => item.fujn().cxst() == this.reference.fujn().cxst() && item.fujn().cxsv() == this.reference.fujn().cxsv() && item.fujl().cxst() == this.reference.fujl().cxst() && item.fujl().cxsv() == this.reference.fujl().cxsv();
        }

        /// <summary>
        /// Delegate caches for Place, filled on first use and shared by all instances; Instance is
        /// the target the method-group delegates bind to.
        /// </summary>
        [Serializable]
        internal sealed class LayoutPredicates
        {
            public static Func<xmy, Tuple<xmy, int>> pairSelector;
            public static Func<Tuple<xmy, int>, int> pairOrder;
            public static Func<Tuple<xmy, int>, xmy> pairItem;
            public static Func<xmy, bool> pinnedRowFilter;
            public static Func<xmy, int> rowOrderKey;
            public static Func<xmy, bool> spannedFilter;
            public static Func<xmy, int> columnOrderKey;
            public static Func<xmy, bool> autoFlowFilter;
            public static Func<xmy, int> autoFlowKey;
            public static Func<xmy, bool> unpinnedFilter;
            public static Func<xmy, bool> autoRowFilter;
            public static Func<xmy, bool> autoColumnFilter;
            public static Func<xmy, bool> gridFilter;
            public static Func<xmy, bool> remainingRowFilter;
            public static Func<xmy, bool> remainingFilter;
            public static Func<xmy, bool> remainingColumnFilter;
            public static Func<xmy, bool> spanFilter;
            public static readonly TableLayout.ItemPlacer.LayoutPredicates Instance = new TableLayout.ItemPlacer.LayoutPredicates();

            internal Tuple<xmy, int> CreatePair(xmy item) => Tuple.Create<xmy, int>(item, item.fujp().__n7d32388ed5990608dce5391f().etha());

            internal int GetPairOrder(Tuple<xmy, int> pair) => pair.Item2;

            internal xmy GetPairItem(Tuple<xmy, int> pair) => pair.Item1;

            /// <summary>
            /// True only when both the row and column placements report cxsy.
            /// </summary>
            internal bool IsRowLocked(xmy item) => item.fujl().cxsy() && item.fujn().cxsy();

            internal int GetRowSortKey(xmy item) => item.fujp().__n7d32388ed5990608dce5391f().etha();

            internal bool IsInFlow(xmy item) => !item.fujj();

            internal int GetColumnSortKey(xmy item) => item.fujp().__n7d32388ed5990608dce5391f().etha();

            internal bool IsInFlowRow(xmy item) => !item.fujj();

            internal int GetSortKey(xmy item) => item.fujp().__n7d32388ed5990608dce5391f().etha();

            internal bool IsAutoPlaced(xmy item) => !item.fujj() && item.fujn().cxsz() && !item.fujl().cxsz();

            internal bool IsInFlowAlt(xmy item) => !item.fujj();

            internal bool IsNotAbsolute(xmy item) => !item.fujj();

            internal bool IsColumnAutoPlaced(xmy item) => !item.fujj() && item.fujl().cxsz();
        }
    }

    /// <summary>
    /// Delegate caches for Layout, GetFirstLineIndex and GetBaselineOffset; they are static, so
    /// every TableLayout shares them.
    /// </summary>
    [Serializable]
    private sealed class Accessors
    {
        public static Func<Tuple<fey, vbi>, IEnumerable<xmy>> itemsFromTuple;
        public static Predicate<xmy> hasMatchingItem;
        public static Func<xmy, IShapeNode> itemSelector;
        public static Func<IShapeNode, IEnumerable<IShapeNode>> childrenSelector;
        public static Func<IShapeNode, bool> fixedFilter;
        public static Func<IShapeNode, float> sizeSelector;
        public static Func<Tuple<IShapeNode, fey>, fey> tupleItemSelector;
        public static Func<vbi, float> flexSelector;
        public static Func<vbi, bool> unfixedFilter;
        public static Predicate<vbi> unfixedFinder;
        public static Func<xmy, bool> placedFilter;
        public static Func<xmy, int> orderSelectorW;
        public static Func<xmy, int> orderSelectorX;
        public static Func<xmy, int> orderSelectorY;
        public static Func<xmy, int> orderSelectorZ;
        public static Func<xmy, int> orderSelectorA;
        public static Func<xmy, int> orderSelectorB;
        public static Func<xmy, int> orderSelectorC;
        public static Func<xmy, int> orderSelectorD;
        public static Func<xmy, int> orderSelectorE;
        public static Func<xmy, int> orderSelectorF;
        public static Func<xmy, int> orderSelectorG;
        public static Func<xmy, int> orderSelectorH;
        public static readonly TableLayout.Accessors Instance = new TableLayout.Accessors();

        internal IEnumerable<xmy> GetItemsFromTuple(Tuple<fey, vbi> pair) => (IEnumerable<xmy>)pair.Item2.fgub();

        internal bool HasPinnedSize(xmy item) => item.fujp().__nb62d79c4d7f248a25a560bbc();

        /// <summary>
        /// A node reporting __nb62d... or __n31872... contributes an empty array; any other node
        /// yields its __neece... sequence.
        /// </summary>
        internal IEnumerable<IShapeNode> GetChildren(IShapeNode node) => node.__nb62d79c4d7f248a25a560bbc() || node.__n31872e63ad38e40dce843095() ? (IEnumerable<IShapeNode>)new IShapeNode[0] : node.__neece5d098ef6372ea6cc5800();

        internal bool IsNotPinned(IShapeNode node) => !node.__nb62d79c4d7f248a25a560bbc();

        internal float GetBaseSize(IShapeNode node) => (float)node.__n075407b7edde781406566adf();

        internal fey GetSecondItem(Tuple<IShapeNode, fey> pair) => pair.Item2;

        internal float GetFlexFactor(vbi track) => (float)track.fgtg().dtgb();

        internal bool IsNotFixed(vbi track) => !track.fgtu();

        internal int GetRowStart(xmy item) => item.fujl().cxst();

        internal int GetColumnOrderValue(xmy item) => item.fujp().__n7d32388ed5990608dce5391f().etha();

        internal int GetRowOrderValue(xmy item) => item.fujp().__n7d32388ed5990608dce5391f().etha();

        internal int GetColumnOrderAlt(xmy item) => item.fujp().__n7d32388ed5990608dce5391f().etha();

        internal int GetRowEnd(xmy item) => item.fujl().cxsv();

        internal int GetColumnOrderEnd(xmy item) => item.fujp().__n7d32388ed5990608dce5391f().etha();
    }

    /// <summary>
    /// A fey node that also carries a track list and the two gap values; the index and children go
    /// to the base constructor, and the setters are private, so these values stay as constructed.
    /// </summary>
    private sealed class ContainerNode : fey
    {
        private hwg tracks;
        private fkq rowGap;
        private fkq columnGap;

        public ContainerNode(int index, IEnumerable<fey> children, hwg tracks, fkq columnGap, fkq rowGap)
          : base(index, children)
        {
            this.SetColumnGap(columnGap);
            this.SetRowGap(rowGap);
            this.SetTracks(tracks);
        }

        internal hwg GetTracks() => this.tracks;

        private void SetTracks(hwg value) => this.tracks = value;

        internal fkq GetRowGap() => this.rowGap;

        private void SetRowGap(fkq value) => this.rowGap = value;

        internal fkq GetColumnGap() => this.columnGap;

        private void SetColumnGap(fkq value) => this.columnGap = value;
    }

    /// <summary>
    /// Builds and extends the track and line lists that TableLayout holds. Build creates them from
    /// the grid's templates; AppendLine, PrependLine and EnsureLine add implicit tracks during
    /// placement, and CreateImplicitTracks inserts gap tracks just before sizing.
    /// </summary>
    private sealed class GridTemplateBuilder
    {
        private TableLayout layout;

        public GridTemplateBuilder(TableLayout layout) => this.layout = layout;

        /// <summary>
        /// Items are collected first, the track and line lists are replaced with empty ones, the
        /// grid's size is set up, and only then are template rows, columns and areas added, since
        /// BuildAreas appends tracks after the template ones. Each axis finally gets one track if
        /// it still has none, so placement and sizing see at least one track per axis.
        /// </summary>
        public void Build(uod.uof nodes)
        {
            this.layout.CollectItems(nodes);
            // The row and column lists are created twice; the second pair, made after the line
            // lists, replaces the first and is the one BuildRows and BuildColumns fill.
            this.layout.SetColumns(new hwg((ushort)1));
            this.layout.SetRows(new hwg((ushort)0));
            this.layout.SetRowLines(new vyl());
            this.layout.SetColumnLines(new vyl());
            this.layout.SetRows(new hwg((ushort)0));
            this.layout.SetColumns(new hwg((ushort)1));
            // btb.asxy runs only when the parent's __na65... is not bnlh and the grid's own
            // __na65... tests bnlv.
            if (!this.layout.parent.__na65b8b394423315e9388b158().bnlh() && this.layout.grid.__na65b8b394423315e9388b158().bnlv())
                btb.asxy(this.layout.context, this.layout.grid, this.layout.parent);
            // The grid's width and height are each passed through ClampTrackSize against the
            // grid's own limits for that direction.
            this.layout.grid.__n15426cd2a82e1c31af56d963(TableLayout.TrackSizer.ClampTrackSize(this.layout.grid, zmo.Width, this.layout.grid.__na65b8b394423315e9388b158()));
            this.layout.grid.__nba6f95ff85be2fa7de3b0790(TableLayout.TrackSizer.ClampTrackSize(this.layout.grid, zmo.Height, this.layout.grid.__n075407b7edde781406566adf()));
            this.BuildRows();
            this.BuildColumns();
            this.BuildAreas();
            // An axis left without tracks by its template gets one appended track.
            if (this.layout.GetRows().cahj() == 0)
                this.AppendLine((ushort)0);
            if (this.layout.GetColumns().cahj() != 0)
                return;
            this.AppendLine((ushort)1);
        }

        public vbi AppendLine(ushort axis) => this.CreateLine(axis, false);

        /// <summary>
        /// Adds tracks to one axis, 1 for columns and otherwise rows, until cahp(index) finds one:
        /// negative indexes prepend, others append. It returns the last track it created, or null
        /// when the index already had a track, which is why callers such as OccupyCells read cahp
        /// first and fall back to this.
        /// </summary>
        public vbi EnsureLine(ushort axis, int index)
        {
            vbi vbi = (vbi)null;
            hwg hwg = axis != (ushort)1 ? this.layout.GetRows() : this.layout.GetColumns();
            if (index < 0)
            {
                while (hwg.cahp(index) == null)
                    vbi = this.layout.GetTemplateBuilder().PrependLine(axis);
            }
            else
            {
                while (hwg.cahp(index) == null)
                    vbi = this.layout.GetTemplateBuilder().AppendLine(axis);
            }
            return vbi;
        }

        public vbi PrependLine(ushort axis) => this.CreateLine(axis, true);

        /// <summary>
        /// Inserts a gap track between each pair of neighbouring tracks on an axis whose gap (bgaj
        /// for rows, bgak for columns) is above zero, unless a track on that axis already has fgte
        /// equal to 2. Rows [A, B, C] with a row gap of 10 become [A, g, B, g, C], each g a new aoi
        /// sized oeq(10); a single track gets no gap.
        /// </summary>
        internal void CreateImplicitTracks()
        {
            if ((double)this.layout.grid.bgaj() > 0.0)
            {
                hwg hwg1 = this.layout.GetRows();
                Func<vbi, bool> predicate1;
                if (TableLayout.GridTemplateBuilder.TrackPredicates.definiteFilter != null)
                {
                    predicate1 = TableLayout.GridTemplateBuilder.TrackPredicates.definiteFilter;
                }
                else
                {
                    Func<vbi, bool> func = (Func<vbi, bool>)(track => track.fgte() == (sbyte)2);
                    predicate1 = func;
                    TableLayout.GridTemplateBuilder.TrackPredicates.definiteFilter = func;
                }
                // Both checks test fgte == 2, so the inner one repeats the outer condition.
                if (!hwg1.Any<vbi>(predicate1))
                {
                    hwg hwg2 = this.layout.GetRows();
                    Func<vbi, bool> predicate2;
                    if (TableLayout.GridTemplateBuilder.TrackPredicates.firstDefiniteFilter != null)
                    {
                        predicate2 = TableLayout.GridTemplateBuilder.TrackPredicates.firstDefiniteFilter;
                    }
                    else
                    {
                        Func<vbi, bool> func = new Func<vbi, bool>(TableLayout.GridTemplateBuilder.TrackPredicates.Instance.IsDefinite);
                        predicate2 = func;
                        TableLayout.GridTemplateBuilder.TrackPredicates.firstDefiniteFilter = func;
                    }
                    if (!hwg2.Any<vbi>(predicate2))
                    {
                        hwg hwg3 = new hwg((ushort)0);
                        for (int index = 0; index < this.layout.GetRows().cahj(); ++index)
                        {
                            hwg3.cahn(this.layout.GetRows()[index]);
                            if (index < this.layout.GetRows().cahj() - 1)
                                hwg3.cahn(new aoi(new oeq((fkq)this.layout.grid.bgaj())));
                        }
                        this.layout.SetRows(hwg3);
                    }
                }
            }
            if ((double)this.layout.grid.bgak() <= 0.0)
                return;
            hwg columns = this.layout.GetColumns();
            Func<vbi, bool> predicate3;
            if (TableLayout.GridTemplateBuilder.TrackPredicates.lastDefiniteFilter != null)
            {
                predicate3 = TableLayout.GridTemplateBuilder.TrackPredicates.lastDefiniteFilter;
            }
            else
            {
                Func<vbi, bool> func = new Func<vbi, bool>(TableLayout.GridTemplateBuilder.TrackPredicates.Instance.IsDefiniteAlt);
                predicate3 = func;
                TableLayout.GridTemplateBuilder.TrackPredicates.lastDefiniteFilter = func;
            }
            if (columns.Any<vbi>(predicate3))
                return;
            hwg columns1 = this.layout.GetColumns();
            if (columns1.Any<vbi>((Func<vbi, bool>)(track => track.fgte() == (sbyte)2)))
                return;
            hwg hwg = new hwg((ushort)1);
            for (int index = 0; index < this.layout.GetColumns().cahj(); ++index)
            {
                hwg.cahn(this.layout.GetColumns()[index]);
                if (index < this.layout.GetColumns().cahj() - 1)
                    hwg.cahn(new aoi(new oeq((fkq)this.layout.grid.bgak())));
            }
            this.layout.SetColumns(hwg);
        }

        /// <summary>
        /// Adds one implicit track at the start or end of an axis. Appending reuses the last line,
        /// or a new one, as the start and makes a new end line; prepending reuses the first line as
        /// the end and gets a new start from floy. With no lines yet both are new. The size starts
        /// as oeq(fkq.bnkv); when its dtgb tests bnlh and the grid has auto track sizes for the
        /// axis (etfu columns, etfs rows), one of them is picked by the track's fgtc.
        /// </summary>
        private vbi CreateLine(ushort axis, bool prepend)
        {
            vyl lines = (vyl)null;
            oeq[] oeqArray = (oeq[])null;
            hwg hwg;
            if (axis == (ushort)1)
            {
                hwg = this.layout.GetColumns();
                oeqArray = this.layout.grid.__n7d32388ed5990608dce5391f().etfu();
                lines = this.layout.GetColumnLines();
            }
            else
            {
                hwg = this.layout.GetRows();
                oeqArray = this.layout.grid.__n7d32388ed5990608dce5391f().etfs();
                lines = this.layout.GetRowLines();
            }
            // Counted before the new track is added; positive indexes at or past this count
            // restart the auto-size cycle.
            int num1 = TableLayout.CountLines(hwg) - 1;
            foq foq1 = (foq)null;
            foq foq2 = (foq)null;
            if (prepend)
            {
                if (lines.flow() == 0)
                {
                    foq1 = lines.flox(new string[0]);
                    foq2 = lines.flox(new string[0]);
                }
                else
                {
                    foq2 = ((IEnumerable<foq>)lines).First<foq>();
                    foq1 = lines.floy(new string[0]);
                }
            }
            else
            {
                foq1 = lines.flow() == 0 ? lines.flox(new string[0]) : ((IEnumerable<foq>)lines).Last<foq>();
                foq2 = lines.flox(new string[0]);
            }
            oeq oeq1 = new oeq(fkq.bnkv);
            vbi vbi = new vbi(foq1, foq2, oeq1, axis, true);
            if (prepend)
                hwg.cahm(vbi);
            else
                hwg.cahn(vbi);
            if (oeq1.dtgb().bnlh() && oeqArray != null)
            {
                int count = ((IEnumerable<oeq>)oeqArray).Count<oeq>();
                oeq oeq2 = (oeq)null;
                // For fgtc of 0 or more, the pick is fgtc - 1, less num1 when at least num1,
                // modulo the list length: with 3 sizes, num1 of 2 and fgtc 5, 4 becomes 2, giving
                // entry 2. Negative fgtc cycles from the end, so -1 picks entry 2 and -3 entry 0.
                if (vbi.fgtc() >= 0)
                {
                    int num2 = vbi.fgtc() - 1;
                    if (num2 >= num1)
                        num2 -= num1;
                    oeq2 = oeqArray[num2 % count];
                }
                else
                {
                    int num3 = -vbi.fgtc();
                    int index = (count - num3 % count) % count;
                    oeq2 = oeqArray[index];
                }
                oeq1 = oeq2.__n3e637691b5ee0c3357f5516a();
            }
            vbi.fgth(oeq1);
            return vbi;
        }

        /// <summary>
        /// Appends one template track with its names. The line list is first padded with new lines
        /// up to the track count plus two. The last line becomes the track's end line, floz gives
        /// its start line, leading names (bcva) go to the start and trailing names (bcvc) to the
        /// end.
        /// </summary>
        private void AddTrack(vyl lines, hwg tracks, dnv track)
        {
            for (int index = lines.flow(); index < tracks.cahj() + 2; ++index)
                lines.flox(new string[0]);
            int num = TableLayout.CountLines(tracks);
            foq foq1 = ((IEnumerable<foq>)lines).Last<foq>();
            foq foq2 = lines.floz(foq1.bols() - 1, num);
            if (track.bcva() != null)
                foq2.boly(track.bcva().ToArray());
            if (track.bcvc() != null)
                foq1.boly(track.bcvc().ToArray());
            // An entry whose size is null only attaches names and adds no track.
            if (track.__na165eaa7b0146ad5a67e6485() == null)
                return;
            vbi vbi = new vbi(foq2, foq1, track.__na165eaa7b0146ad5a67e6485(), tracks.cahh(), false);
            tracks.cahn(vbi);
        }

        /// <summary>
        /// Flattens a template list into plain track entries. Non-repeat entries pass through
        /// __n3e63...; a repeat (odv) adds its inner list count times. A count passing bnlu is used
        /// through bnlx. Flags 8 and 9 compute the count from the available space when some inner
        /// track passes HasFlexibleSize, and otherwise fall back to 1.
        /// </summary>
        private qxn ExpandRepeats(qxn tracks, ushort axis, vrw spec)
        {
            fkq gap;
            if (axis == (ushort)1)
                gap = (fkq)this.layout.grid.bgak();
            else
                gap = (fkq)this.layout.grid.bgaj();
            qxn qxn1 = new qxn();
            foreach (dnv dnv1 in tracks)
            {
                odv repeat = dnv1 as odv;
                if (repeat == null)
                {
                    qxn1.Add(dnv1.__n3e637691b5ee0c3357f5516a());
                    continue;
                }
                int count = 1;
                fkq repeatCount = repeat.dtdh();
                if (repeatCount.bnlu())
                {
                    count = repeatCount.bnlx();
                }
                else if (repeatCount.bnlm((sbyte)8) || repeatCount.bnlm((sbyte)9))
                {
                    IEnumerable<dnv> source1 = ((IEnumerable<dnv>)repeat.dtdj()).Where<dnv>(TableLayout.GridTemplateBuilder.TrackPredicates.flexFilter ?? (TableLayout.GridTemplateBuilder.TrackPredicates.flexFilter = new Func<dnv, bool>(TableLayout.GridTemplateBuilder.TrackPredicates.Instance.HasFlexibleSize)));
                    if (source1.Any<dnv>())
                    {
                        fkq size = spec.fkft() == zmo.Width ? this.layout.grid.__n7d32388ed5990608dce5391f().eswp() : this.layout.grid.__n7d32388ed5990608dce5391f().eswr();
                        fkq minimum = spec.fkft() == zmo.Width ? this.layout.grid.__n0c1ffc7843f65e55a14decad() : this.layout.grid.__n70e0b521b57dc8110a652303();
                        fkq maximum = spec.fkft() == zmo.Width ? this.layout.grid.__n75663669b6870fbccad1ad16() : this.layout.grid.__nc5e6630b9981bfce2cb95a9c();
                        // When both limits pass bnlu and the maximum exceeds the minimum, the
                        // maximum is used as the minimum too.
                        if (minimum.bnlu() && maximum.bnlu() && maximum > minimum)
                            minimum = maximum;
                        fkq available = size;
                        // available is taken, in order, from the grid's own size along the spec
                        // direction clamped by ClampTrackSize, from rle.elft when that size tests
                        // bnlk or bnlq, from the minimum less the two pairs of edge values when
                        // esxd is 1, or from a non-zero maximum plus those edges when esxd is 1.
                        // If none applies it keeps the raw size.
                        if (size.bnlu())
                        {
                            size = TableLayout.TrackSizer.ClampTrackSize(this.layout.grid, spec.fkft(), size);
                            available = size;
                        }
                        else if (size.bnlk() || size.bnlq())
                        {
                            if (spec.fkft() != zmo.Width)
                                this.layout.grid.__n075407b7edde781406566adf();
                            else
                                this.layout.grid.__na65b8b394423315e9388b158();
                            available = (fkq)rle.elft(this.layout.context, this.layout.grid, false);
                        }
                        else if (minimum.bnlu() || minimum.bnlp() || minimum.bnlq())
                        {
                            available = minimum;
                            if (this.layout.grid.__n7d32388ed5990608dce5391f().esxd() == (vtk)1)
                            {
                                if (spec.fkft() == zmo.Width)
                                {
                                    available -= (fkq)((float)this.layout.grid.__n7d32388ed5990608dce5391f().eszo() + (float)this.layout.grid.__n7d32388ed5990608dce5391f().eszq());
                                    available -= (fkq)((float)this.layout.grid.__n7d32388ed5990608dce5391f().etay() + (float)this.layout.grid.__n7d32388ed5990608dce5391f().etba());
                                }
                                else
                                {
                                    available -= (fkq)((float)this.layout.grid.__n7d32388ed5990608dce5391f().eszs() + (float)this.layout.grid.__n7d32388ed5990608dce5391f().eszu());
                                    available -= (fkq)((float)this.layout.grid.__n7d32388ed5990608dce5391f().etau() + (float)this.layout.grid.__n7d32388ed5990608dce5391f().etaw());
                                }
                            }
                        }
                        else if (maximum.bnlu() && maximum != (fkq)0)
                        {
                            available = maximum;
                            if (this.layout.grid.__n7d32388ed5990608dce5391f().esxd() == (vtk)1)
                            {
                                if (spec.fkft() == zmo.Width)
                                {
                                    available += (fkq)((float)this.layout.grid.__n7d32388ed5990608dce5391f().eszo() + (float)this.layout.grid.__n7d32388ed5990608dce5391f().eszq());
                                    available += (fkq)((float)this.layout.grid.__n7d32388ed5990608dce5391f().etay() + (float)this.layout.grid.__n7d32388ed5990608dce5391f().etba());
                                }
                                else
                                {
                                    available += (fkq)((float)this.layout.grid.__n7d32388ed5990608dce5391f().eszs() + (float)this.layout.grid.__n7d32388ed5990608dce5391f().eszu());
                                    available += (fkq)((float)this.layout.grid.__n7d32388ed5990608dce5391f().etau() + (float)this.layout.grid.__n7d32388ed5990608dce5391f().etaw());
                                }
                            }
                        }
                        // Without usable positive space, the repeat runs once.
                        if (!available.bnlu() || available <= (fkq)0)
                        {
                            count = 1;
                        }
                        else
                        {
                            // Each inner track adds the first of dtgb, dtgd and dtgf that passes
                            // bnlu; a bnlk value met on the way is resolved against available with
                            // jqd.ckzh, written back into the track and added instead.
                            fkq total = fkq.bnku;
                            foreach (dnv dnv2 in source1)
                            {
                                fkq value = dnv2.__na165eaa7b0146ad5a67e6485().dtgb();
                                if (value.bnlu())
                                {
                                    total += dnv2.__na165eaa7b0146ad5a67e6485().dtgb();
                                }
                                else
                                {
                                    value = dnv2.__na165eaa7b0146ad5a67e6485().dtgb();
                                    if (value.bnlk() && !available.bnlh())
                                    {
                                        dnv2.__na165eaa7b0146ad5a67e6485().dtgc(jqd.ckzh(dnv2.__na165eaa7b0146ad5a67e6485().dtgb(), available));
                                        total += dnv2.__na165eaa7b0146ad5a67e6485().dtgb();
                                    }
                                    else
                                    {
                                        value = dnv2.__na165eaa7b0146ad5a67e6485().dtgd();
                                        if (value.bnlu())
                                        {
                                            total += dnv2.__na165eaa7b0146ad5a67e6485().dtgd();
                                        }
                                        else
                                        {
                                            value = dnv2.__na165eaa7b0146ad5a67e6485().dtgd();
                                            if (value.bnlk() && !available.bnlh())
                                            {
                                                dnv2.__na165eaa7b0146ad5a67e6485().dtge(jqd.ckzh(dnv2.__na165eaa7b0146ad5a67e6485().dtgd(), available));
                                                total += dnv2.__na165eaa7b0146ad5a67e6485().dtgd();
                                            }
                                            else
                                            {
                                                value = dnv2.__na165eaa7b0146ad5a67e6485().dtgf();
                                                if (value.bnlu())
                                                {
                                                    total += dnv2.__na165eaa7b0146ad5a67e6485().dtgf();
                                                }
                                                else
                                                {
                                                    value = dnv2.__na165eaa7b0146ad5a67e6485().dtgf();
                                                    if (value.bnlk() && !available.bnlh())
                                                    {
                                                        dnv2.__na165eaa7b0146ad5a67e6485().dtgg(jqd.ckzh(dnv2.__na165eaa7b0146ad5a67e6485().dtgf(), available));
                                                        total += dnv2.__na165eaa7b0146ad5a67e6485().dtgf();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The sizes (dtgp) of the template's non-repeat entries are taken out
                            // of the available space first.
                            fkq fixedSize = (fkq)0;
                            foreach (dnv dnv3 in tracks)
                            {
                                if (!(dnv3 is odv))
                                    fixedSize += dnv3.__na165eaa7b0146ad5a67e6485().dtgp();
                            }
                            available -= fixedSize;
                            fkq gaps = (fkq)(repeat.dtdj().Count - 1) * gap;
                            // The count is how many inner groups, each with its inner gaps, fit
                            // into the space, at least 1. If the inner sizes come to 150 over two
                            // inner tracks with a gap of 10, 500 of space gives 500 / 160,
                            // truncated to 3. Flag 9 then caps this at the item count, itself at
                            // least 1, so 2 items make it 2.
                            int times = Math.Max((int)(available / (total + gaps)), 1);
                            if (repeat.dtdh().bnlm((sbyte)9))
                                times = Math.Min(times, Math.Max(1, this.layout.GetItems().Count));
                            count = times;
                        }
                    }
                    else
                    {
                        count = 1;
                    }
                }
                int firstIndex = qxn1.Count<dnv>();
                for (int index = 0; index < count; ++index)
                {
                    foreach (dnv dnv4 in repeat.dtdj())
                        qxn1.Add(dnv4.__n3e637691b5ee0c3357f5516a());
                }
                if (repeat.bcva() != null)
                {
                    // The repeat's leading line names go onto the repeat's own first track, and
                    // its trailing names onto the last track. Names already there are
                    // kept, and the repeat's names are appended to them.
                    dnv dnv5 = qxn1.ElementAt<dnv>(firstIndex);
                    if (dnv5.bcva() == null)
                        dnv5.bcvb(repeat.bcva());
                    else
                        dnv5.bcva().AddRange((IEnumerable<string>)repeat.bcva());
                }
                if (repeat.bcvc() != null)
                {
                    dnv dnv6 = qxn1.Last<dnv>();
                    if (dnv6.bcvc() == null)
                        dnv6.bcvd(repeat.bcvc());
                    else
                        dnv6.bcvc().AddRange((IEnumerable<string>)repeat.bcvc());
                }
            }
            return qxn1;
        }

        private void BuildAreas()
        {
            // Resetting first means a grid without template strings leaves CreateLayoutItems with
            // no areas to match.
            this.layout.areas = (aahm[])null;
            if (this.layout.grid.__n7d32388ed5990608dce5391f().etfq() == null || this.layout.grid.__n7d32388ed5990608dce5391f().etfq().Length == 0)
                return;
            string[] strArray = this.layout.grid.__n7d32388ed5990608dce5391f().etfq();
            int rowCount = strArray.Length;
            Func<string, string[]> selector;
            if (TableLayout.GridTemplateBuilder.TrackPredicates.splitNames != null)
            {
                selector = TableLayout.GridTemplateBuilder.TrackPredicates.splitNames;
            }
            else
            {
                Func<string, string[]> func = (Func<string, string[]>)(text => text.Trim().Split(new char[1]
                {
                    ' '
                }, StringSplitOptions.RemoveEmptyEntries));
                selector = func;
                TableLayout.GridTemplateBuilder.TrackPredicates.splitNames = func;
            }
            string[][] array = ((IEnumerable<string>)strArray).Select<string, string[]>(selector).ToArray<string[]>();
            Dictionary<string, aahm> dictionary = new Dictionary<string, aahm>();
            for (int row = 0; row < rowCount; ++row)
            {
                for (int column = 0; column < array[row].Length; ++column)
                {
                    string key = array[row][column];
                    // Tokens equal to the string from ResourceStrings.dsku are skipped and belong
                    // to no area.
                    if (!(key == ResourceStrings.dsku(8929762)))
                    {
                        int rowStart = row + 1;
                        int columnStart = column + 1;
                        int rowEnd = row + 2;
                        int columnEnd = column + 2;
                        aahm area;
                        if (!dictionary.TryGetValue(key, out area))
                        {
                            aahm created = new aahm(rowStart, rowEnd, columnStart, columnEnd);
                            created.grhf(key);
                            area = created;
                            dictionary.Add(key, area);
                        }
                        else
                        {
                            area.grgx(Math.Min(area.grgw(), rowStart));
                            area.grgz(Math.Max(area.grgy(), rowEnd));
                            area.grhb(Math.Min(area.grha(), columnStart));
                            area.grhd(Math.Max(area.grhc(), columnEnd));
                        }
                    }
                }
            }
            this.layout.areas = dictionary.Values.ToArray<aahm>();
            // Row tracks are appended until the row count reaches the largest area end line minus
            // one; columns follow the same way through GetEndLineIndex.
            int lastRow = ((IEnumerable<aahm>)this.layout.areas).Max<aahm>((Func<aahm, int>)(area => area.grgy() - 1));
            for (int index = this.layout.GetRows().cahj(); index < lastRow; ++index)
                this.AppendLine((ushort)0);
            Func<aahm, int> func2;
            if (TableLayout.GridTemplateBuilder.TrackPredicates.areaEndLineSelector != null)
            {
                func2 = TableLayout.GridTemplateBuilder.TrackPredicates.areaEndLineSelector;
            }
            else
            {
                Func<aahm, int> func = new Func<aahm, int>(TableLayout.GridTemplateBuilder.TrackPredicates.Instance.GetEndLineIndex);
                func2 = func;
                TableLayout.GridTemplateBuilder.TrackPredicates.areaEndLineSelector = func;
            }
            int lastColumn = ((IEnumerable<aahm>)this.layout.areas).Max<aahm>(func2);
            for (int index = this.layout.GetColumns().cahj(); index < lastColumn; ++index)
                this.AppendLine((ushort)1);
            // Each area's start and end lines on both axes get its name joined with one of two
            // ResourceStrings suffixes, one used for start lines and the other for end lines.
            foreach (aahm area in this.layout.areas)
            {
                this.layout.GetRowLines().floz(area.grgw()).boly(new string[1]
                {
                    area.grhe() + ResourceStrings.dsku(9348936)
                });
                this.layout.GetRowLines().floz(area.grgy()).boly(new string[1]
                {
                    area.grhe() + ResourceStrings.dsku(9348923)
                });
                this.layout.GetColumnLines().floz(area.grha()).boly(new string[1]
                {
                    area.grhe() + ResourceStrings.dsku(9348936)
                });
                this.layout.GetColumnLines().floz(area.grhc()).boly(new string[1]
                {
                    area.grhe() + ResourceStrings.dsku(9348923)
                });
            }
        }

        /// <summary>
        /// Fills the row list from the expanded row template (etfm), adding each entry with the row
        /// lines through AddTrack. caho runs on the list before the null template check, so the
        /// list must already exist; ExpandRepeats receives the column spec here and the row spec in
        /// BuildColumns.
        /// </summary>
        private void BuildRows()
        {
            this.layout.GetRows().caho();
            if (this.layout.grid.__n7d32388ed5990608dce5391f().etfm() == null)
                return;
            if (this.layout.GetRows() == null)
                this.layout.SetRows(new hwg((ushort)0));
            foreach (dnv track in this.ExpandRepeats(this.layout.grid.__n7d32388ed5990608dce5391f().etfm(), (ushort)0, this.layout.GetColumnSpec()))
            {
                this.AddTrack(this.layout.GetRowLines(), this.layout.GetRows(), track);
            }
        }

        private void BuildColumns()
        {
            this.layout.GetColumns().caho();
            if (this.layout.grid.__n7d32388ed5990608dce5391f().etfo() == null)
                return;
            if (this.layout.GetColumns() == null)
                this.layout.SetColumns(new hwg((ushort)1));
            foreach (dnv track in this.ExpandRepeats(this.layout.grid.__n7d32388ed5990608dce5391f().etfo(), (ushort)1, this.layout.GetRowSpec()))
            {
                this.AddTrack(this.layout.GetColumnLines(), this.layout.GetColumns(), track);
            }
        }

        [Serializable]
        internal sealed class TrackPredicates
        {
            public static Func<vbi, bool> definiteFilter;
            public static Func<vbi, bool> firstDefiniteFilter;
            public static Func<vbi, bool> lastDefiniteFilter;
            public static Func<vbi, bool> emptyFilter;
            public static Func<dnv, bool> flexFilter;
            public static Func<string, string[]> splitNames;
            public static Func<string[], int> nameCounter;
            public static Func<aahm, int> areaEndSelector;
            public static Func<aahm, int> areaEndLineSelector;
            public static readonly TableLayout.GridTemplateBuilder.TrackPredicates Instance = new TableLayout.GridTemplateBuilder.TrackPredicates();

            internal bool IsDefinite(vbi track) => track.fgte() == (sbyte)2;

            internal bool IsDefiniteAlt(vbi track) => track.fgte() == (sbyte)2;

            /// <summary>
            /// True when any of the track's dtgb, dtgd or dtgf passes bnlu or tests bnlk.
            /// </summary>
            internal bool HasFlexibleSize(dnv track) => track.__na165eaa7b0146ad5a67e6485().dtgb().bnlu() || track.__na165eaa7b0146ad5a67e6485().dtgb().bnlk() || (track.__na165eaa7b0146ad5a67e6485().dtgd().bnlu() || track.__na165eaa7b0146ad5a67e6485().dtgd().bnlk() || track.__na165eaa7b0146ad5a67e6485().dtgf().bnlu()) || track.__na165eaa7b0146ad5a67e6485().dtgf().bnlk();

            internal int CountNames(string[] names) => names.Length;

            /// <summary>
            /// An area's column end line minus one, the column count BuildAreas must reach.
            /// </summary>
            internal int GetEndLineIndex(aahm area) => area.grhc() - 1;
        }
    }

    private sealed partial class TrackSizer
    {
        /// <summary>
        /// Sizes and positions tracks and aligns items in their cells. The grid, context, settings,
        /// containerSize and parent are copied from the layout when it is constructed, while tracks
        /// and items are always read through the layout's getters.
        /// </summary>
        private dym grid;
        private mik context;
        private pki settings;
        private fkq containerSize;
        private IShapeNode parent;
        private TableLayout layout;

        internal TrackSizer(TableLayout layout)
        {
            this.layout = layout;
            this.grid = layout.grid;
            this.context = layout.context;
            this.settings = layout.settings;
            this.containerSize = layout.containerSize;
            this.parent = layout.parent;
        }

        /// <summary>
        /// Sizes columns, then rows, then sets the grid's width and height and finally the track
        /// positions; the height step reads the sized tracks, so it must follow SizeAxis.
        /// </summary>
        public void SizeTracks()
        {
            this.SizeAxis(this.layout.GetColumns());
            this.SizeAxis(this.layout.GetRows());
            // Width uses rle.elfu when eswp tests bnlp; otherwise rle.elft when it tests bnlq,
            // bnlh or bnlk. For bnlk that is raised to the current width; for bnlh, with eswv
            // passing bnlu or bnlk and esze 0 or 1, it is raised to __n0c1f... and passed through
            // rle.elfh. Any other eswp leaves the width unchanged.
            if (this.grid.__n7d32388ed5990608dce5391f().eswp().bnlp())
                this.grid.__n15426cd2a82e1c31af56d963((fkq)rle.elfu(this.context, this.grid, false));
            else if (this.grid.__n7d32388ed5990608dce5391f().eswp().bnlq() || this.grid.__n7d32388ed5990608dce5391f().eswp().bnlh() || this.grid.__n7d32388ed5990608dce5391f().eswp().bnlk())
            {
                float width = rle.elft(this.context, this.grid, false);
                if (this.grid.__n7d32388ed5990608dce5391f().eswp().bnlk())
                    width = Math.Max(width, (float)this.grid.__na65b8b394423315e9388b158());
                else if (this.grid.__n7d32388ed5990608dce5391f().eswp().bnlh() && (this.grid.__n7d32388ed5990608dce5391f().eswv().bnlu() || this.grid.__n7d32388ed5990608dce5391f().eswv().bnlk()) && (this.grid.__n7d32388ed5990608dce5391f().esze() == (nar)0 || this.grid.__n7d32388ed5990608dce5391f().esze() == (nar)1))
                {
                    width = Math.Max(width, (float)this.grid.__n0c1ffc7843f65e55a14decad());
                    width = rle.elfh((IShapeNode)this.grid, false, (fkq)width);
                }
                this.grid.__n15426cd2a82e1c31af56d963((fkq)width);
            }
            // Height is computed over the rows when the column spec's direction is Height, else
            // over the columns.
            vbi[] array = ((IEnumerable<vbi>)(this.layout.GetColumnSpec().fkft() == zmo.Height ? this.layout.GetRows() : this.layout.GetColumns())).ToArray<vbi>();
            this.grid.__nba6f95ff85be2fa7de3b0790(this.GetContentSize(this.grid, array));
            this.PositionTracks();
        }

        /// <summary>
        /// Sets the grid up against its parent, through hpd.bzcr when __n9f41... is true or
        /// otherwise btb.asxy when the parent's __na65... is not bnlh, and then bounds the height.
        /// A maximum testing bnlh or bnlp becomes 0 and a minimum testing bnlh or bnlq becomes
        /// fkq.bnkw; a height testing bnlh is left as it is.
        /// </summary>
        public void ResolveContainerSize(mik context, IShapeNode parent)
        {
            if (this.grid.__n9f419135c8cfd9d2e4b5cb27())
                hpd.bzcr(this.grid, context, parent);
            else if (!parent.__na65b8b394423315e9388b158().bnlh())
                btb.asxy(context, this.grid, parent);
            fkq value = this.grid.__nc5e6630b9981bfce2cb95a9c();
            fkq maximum = !value.bnlh() ? (!this.grid.__nc5e6630b9981bfce2cb95a9c().bnlp() ? this.grid.__nc5e6630b9981bfce2cb95a9c() : (fkq)0) : (fkq)0;
            fkq minimum = !this.grid.__n70e0b521b57dc8110a652303().bnlh() ? (!this.grid.__n70e0b521b57dc8110a652303().bnlq() ? this.grid.__n70e0b521b57dc8110a652303() : fkq.bnkw) : fkq.bnkw;
            if (this.grid.__n075407b7edde781406566adf().bnlh())
                return;
            this.grid.__nba6f95ff85be2fa7de3b0790(fkq.bnle(maximum, fkq.bnlf(this.grid.__n075407b7edde781406566adf(), minimum)));
        }

        /// <summary>
        /// Returns the node's style size along the direction (eswp width, eswr height) as given
        /// when it passes bnlu. Otherwise width falls back to rle.eles or rle.eler by flag, to
        /// rle.eles when both width limits pass bnli, or to the container's width minus six edge
        /// values, two of which count as zero when bnlh. Height uses the two style limits when both
        /// pass bnli, else available less __nd491..., bounded by the container's height, minus six
        /// edges. Computed results go through ClampTrackSize.
        /// </summary>
        public static fkq ResolveTrackSize(IShapeNode node, zmo direction, IShapeNode container, mik context, fkq available)
        {
            fkq size = direction == zmo.Width ? node.__n7d32388ed5990608dce5391f().eswp() : node.__n7d32388ed5990608dce5391f().eswr();
            if (size.bnlu())
                return size;
            if (size.bnlq() && direction == zmo.Width)
                size = (fkq)rle.eles(context, node, false);
            else if (size.bnlp() && direction == zmo.Width)
                size = (fkq)rle.eler(context, node, false);
            else if (direction == zmo.Width)
            {
                if (node.__n0c1ffc7843f65e55a14decad().bnli() && node.__n75663669b6870fbccad1ad16().bnli())
                    size = (fkq)rle.eles(context, node, false);
                else
                    size = container.__na65b8b394423315e9388b158() - (node.__n78fdb47adb53ec6bb138eb5f().bnlh() ? (fkq)0 : node.__n78fdb47adb53ec6bb138eb5f()) - (node.__n8c1d461282f3622229ea7393().bnlh() ? (fkq)0 : node.__n8c1d461282f3622229ea7393()) - node.__n24cc931b8c18772290d72677() - node.__n3eeab1c4605c2a5dcf963593() - node.__n9a0b072384ecad77d95ff52e() - node.__neee40c770ee05a255b4948a2();
            }
            else
            {
                if (node.__n7d32388ed5990608dce5391f().eswx().bnli() && node.__n7d32388ed5990608dce5391f().eswz().bnli())
                {
                    size = fkq.bnlf(node.__n7d32388ed5990608dce5391f().eswx(), node.__n7d32388ed5990608dce5391f().eswz());
                }
                else
                {
                    fkq remaining = available - node.__nd4910132c3fa3bb7e93dfdb7();
                    if (!container.__n075407b7edde781406566adf().bnlh())
                        remaining = fkq.bnlf(remaining, container.__n075407b7edde781406566adf());
                    size = remaining - (node.__n1fad3fa66ee6942a104dd4a0().bnlh() ? (fkq)0 : node.__n1fad3fa66ee6942a104dd4a0()) - (node.__ncff17efc124cd1193bed2976().bnlh() ? (fkq)0 : node.__ncff17efc124cd1193bed2976()) - node.__nf444b08c1af5ea8cc2daa21c() - node.__n2b5aae562687d9dbfcca700e() - node.__n3890a7285fb8a2b7de5df214() - node.__n0b8dc86cc26be6abeddf1061();
                }
            }
            size = TableLayout.TrackSizer.ClampTrackSize(node, direction, size);
            return size;
        }

        /// <summary>
        /// Applies the node's limits for the direction as bnle(maximum, bnlf(size, minimum)), but
        /// only when size passes bnlu; other sizes are returned as given. When both limits pass
        /// bnlu and the maximum exceeds the minimum, the maximum serves as both.
        /// </summary>
        public static fkq ClampTrackSize(IShapeNode node, zmo direction, fkq size)
        {
            fkq minimum = direction == zmo.Width ? node.__n0c1ffc7843f65e55a14decad() : node.__n70e0b521b57dc8110a652303();
            fkq maximum = direction == zmo.Width ? node.__n75663669b6870fbccad1ad16() : node.__nc5e6630b9981bfce2cb95a9c();
            if (minimum.bnlu() && maximum.bnlu() && maximum > minimum)
                minimum = maximum;
            if (size.bnlu())
                size = fkq.bnle(maximum, fkq.bnlf(size, minimum));
            return size;
        }

        /// <summary>
        /// Derives the grid's height from the tracks when its style height (eswr) does not pass
        /// bnlu. The track dtgb values passing bnlu are summed: when every track has one the sum
        /// becomes the height, and when only some do it becomes the maximum. Tracks of 40 and 60
        /// alone give a height of 100 before the bounding, which applies as in ResolveContainerSize
        /// unless the height tests bnlh.
        /// </summary>
        internal fkq GetIntrinsicSize(vbi[] tracks)
        {
            fkq maximum = !this.grid.__nc5e6630b9981bfce2cb95a9c().bnlh() ? (!this.grid.__nc5e6630b9981bfce2cb95a9c().bnlp() ? this.grid.__nc5e6630b9981bfce2cb95a9c() : (fkq)0) : (fkq)0;
            fkq minimum = !this.grid.__n70e0b521b57dc8110a652303().bnlh() ? (!this.grid.__n70e0b521b57dc8110a652303().bnlq() ? this.grid.__n70e0b521b57dc8110a652303() : fkq.bnkw) : fkq.bnkw;
            fkq height = this.grid.__n075407b7edde781406566adf();
            if (!this.grid.__n7d32388ed5990608dce5391f().eswr().bnlu())
            {
                vbi[] array1 = ((IEnumerable<vbi>)tracks).Where<vbi>((Func<vbi, bool>)(track => track.fgtg().dtgb().bnlu())).ToArray<vbi>();
                float num = ((IEnumerable<vbi>)array1).Sum<vbi>((Func<vbi, float>)(track => (float)track.fgtg().dtgb()));
                if (array1.Length != 0)
                {
                    if (array1.Length != tracks.Length)
                        maximum = (fkq)num;
                    else
                        height = (fkq)num;
                }
            }
            if (!height.bnlh())
                height = fkq.bnle(maximum, fkq.bnlf(height, minimum));
            return height;
        }

        /// <summary>
        /// A style height testing bnlh or bnlk takes the height from the tracks; otherwise the
        /// node's current height goes through ClampTrackSize.
        /// </summary>
        internal fkq GetContentSize(dym node, vbi[] tracks) => node.__n7d32388ed5990608dce5391f().eswr().bnlh() || node.__n7d32388ed5990608dce5391f().eswr().bnlk() ? this.GetIntrinsicSize(tracks) : TableLayout.TrackSizer.ClampTrackSize(node, zmo.Height, node.__n075407b7edde781406566adf());

        /// <summary>
        /// Sets each item's vertical position inside its cell (aphd); entries without a cell are
        /// skipped. The node's etam and etao values are resolved against the cell height when they
        /// test bnlk. The node is then offset by its alignment, etgq, or the grid's etgo when etgq
        /// is 9.
        /// </summary>
        internal void ClampItemSizes(List<bay> layoutItems)
        {
            Func<bay, bool> predicate1;
            if (TableLayout.TrackSizer.SizingRules.layoutFilter != null)
            {
                predicate1 = TableLayout.TrackSizer.SizingRules.layoutFilter;
            }
            else
            {
                Func<bay, bool> func = (Func<bay, bool>)(entry => entry.aphd() != null);
                predicate1 = func;
                TableLayout.TrackSizer.SizingRules.layoutFilter = func;
            }
            using (IEnumerator<bay> enumerator = layoutItems.Where<bay>(predicate1).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    bay current = enumerator.Current;
                    IShapeNode cell = current.aphd();
                    IShapeNode node = current.aphb().fujp();
                    fkq height = cell.__n075407b7edde781406566adf();
                    fkq top = node.__n7d32388ed5990608dce5391f().etam();
                    if (top.bnlk())
                        node.__ncd3a6b0c9888a20a0e3f730b(jqd.ckzh(node.__n7d32388ed5990608dce5391f().etam(), height));
                    fkq bottom = node.__n7d32388ed5990608dce5391f().etao();
                    if (bottom.bnlk())
                        node.__n61f31c53fb0bdaa39f5ee54a(jqd.ckzh(node.__n7d32388ed5990608dce5391f().etao(), height));
                    fkq contentHeight = node.__nccb6a9f6a425489ead9bfa93();
                    fkq position = cell.__n336b9ee061f6fe3518be21ea();
                    lat placement = this.layout.GetRowSpec().fkft() == zmo.Width ? current.aphb().fujl() : current.aphb().fujn();
                    // A node reporting __nb62d... whose placement reports cxsz is put at the
                    // grid's __nd491... plus __n3890... and is not aligned.
                    if (node.__nb62d79c4d7f248a25a560bbc() && placement.cxsz())
                    {
                        node.__n924a532cecdd5bbd91593ec3(this.grid.__nd4910132c3fa3bb7e93dfdb7() + this.grid.__n3890a7285fb8a2b7de5df214());
                    }
                    else
                    {
                        // The shared baseline is the largest __nce9... value among items in the
                        // same axis-0 tracks aligned 7 or 9; a childless item lacking that value
                        // first gets SetOpacity called with its __nccb... value.
                        float baseline = 0.0f;
                        foreach (vbi track in (IEnumerable<vbi>)current.aphb().fujr((ushort)0))
                        {
                            foreach (xmy xmy in (IEnumerable<xmy>)track.fgub())
                            {
                                IShapeNode other = xmy.fujp();
                                esl esl = other.__n7d32388ed5990608dce5391f().etgq() == (esl)9 ? this.grid.__n7d32388ed5990608dce5391f().etgo() : other.__n7d32388ed5990608dce5391f().etgq();
                                if (esl == (esl)7 || esl == (esl)9)
                                {
                                    float? nullable = other.__nce9f33775bf018d82762e16f();
                                    if (!nullable.HasValue && ((IEnumerable<IShapeNode>)other.__neece5d098ef6372ea6cc5800()).Count<IShapeNode>() == 0)
                                        other.SetOpacity(new float?((float)other.__nccb6a9f6a425489ead9bfa93()));
                                    baseline = Math.Max(baseline, other.__nce9f33775bf018d82762e16f().GetValueOrDefault());
                                }
                            }
                        }
                        // Free space is the cell height less the node's __nccb... value, at least
                        // zero: a 100 cell with a 40 node leaves 60, so alignment 4 puts the node
                        // at position + 30 and alignment 14 at position + 60.
                        fkq free = height - contentHeight;
                        if (free < (fkq)0)
                            free = (fkq)0;
                        esl alignment = node.__n7d32388ed5990608dce5391f().etgq();
                        if (alignment == (esl)9)
                            alignment = this.grid.__n7d32388ed5990608dce5391f().etgo();
                        switch (alignment)
                        {
                            case (esl)4:
                                fkq half = free / (fkq)2;
                                node.__n924a532cecdd5bbd91593ec3(position + half);
                                continue;
                            // Alignment 7 lines the node's own __nce9... value up with the shared
                            // baseline; a node without that value is placed at 0.
                            case (esl)7:
                                fkq baselinePosition = position + (fkq)baseline;
                                float? offset = node.__nce9f33775bf018d82762e16f();
                                fkq? shifted = offset.HasValue ? new fkq?(baselinePosition - (fkq)offset.GetValueOrDefault()) : new fkq?();
                                node.__n924a532cecdd5bbd91593ec3(shifted ?? (fkq)0);
                                continue;
                            case (esl)14:
                                node.__n924a532cecdd5bbd91593ec3(position + free);
                                continue;
                            default:
                                node.__n924a532cecdd5bbd91593ec3(position);
                                continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps each item in a bay named after the template area whose four lines all match the
        /// item's, or with a null name when none match. A second pass computes each entry's cell
        /// through aphf and, for entries that get one, moves the node to the cell's position and
        /// sets its size from fuju along the column and row spec directions.
        /// </summary>
        internal List<bay> CreateLayoutItems(List<xmy> items)
        {
            List<bay> bayList = new List<bay>();
            foreach (xmy item in items)
            {
                TableLayout.TrackSizer.AreaMatcher matcher = new TableLayout.TrackSizer.AreaMatcher();
                matcher.item = item;
                aahm aahm = (aahm)null;
                if (this.layout.areas != null)
                    aahm = ((IEnumerable<aahm>)this.layout.areas).FirstOrDefault<aahm>(new Func<aahm, bool>(matcher.MatchesArea));
                string name = aahm?.grhe();
                bay entry = new bay(matcher.item);
                entry.grhf(name);
                bayList.Add(entry);
            }
            foreach (bay bay in bayList)
            {
                bay.aphe(bay.aphf(this.grid, this.context, this.grid.bgap().fkft()));
                if (bay.aphd() != null)
                {
                    IShapeNode node = bay.aphb().fujp();
                    node.__n4442b2c071ff4064b6d8972b(bay.aphd().__ndd60e06be9071e39974bc86f());
                    node.__n924a532cecdd5bbd91593ec3(bay.aphd().__n336b9ee061f6fe3518be21ea());
                    float num1 = bay.aphb().fuju(this.layout.GetColumnSpec().fkft(), this.context, this.settings, (INodeTree2)bay.aphd(), this.containerSize, this.layout.layoutFlag);
                    float num2 = bay.aphb().fuju(this.layout.GetRowSpec().fkft(), this.context, this.settings, (INodeTree2)bay.aphd(), this.containerSize, this.layout.layoutFlag);
                    // The first fuju result goes to width when the column spec runs along Width,
                    // else to height; the second takes the other.
                    if (this.layout.GetColumnSpec().fkft() == zmo.Width)
                    {
                        node.__n15426cd2a82e1c31af56d963((fkq)num1);
                        node.__nba6f95ff85be2fa7de3b0790((fkq)num2);
                    }
                    else
                    {
                        node.__nba6f95ff85be2fa7de3b0790((fkq)num1);
                        node.__n15426cd2a82e1c31af56d963((fkq)num2);
                    }
                    // For a node reporting __nb62d..., when the inner node's eswp does not pass
                    // bnlu and the column placement reports cxsz, the computed width is written
                    // into the node's style through eswq; heights follow the same rule with the
                    // row placement.
                    if (node.__nb62d79c4d7f248a25a560bbc())
                    {
                        IShapeNode inner = ((nnj)node).byug();
                        fkq size = inner.__n7d32388ed5990608dce5391f().eswp();
                        if (!size.bnlu() && bay.aphb().fujn().cxsz())
                            node.__n7d32388ed5990608dce5391f().eswq(node.__na65b8b394423315e9388b158());
                        size = inner.__n7d32388ed5990608dce5391f().eswr();
                        if (!size.bnlu() && bay.aphb().fujl().cxsz())
                            node.__n7d32388ed5990608dce5391f().esws(node.__n075407b7edde781406566adf());
                    }
                }
            }
            return bayList;
        }

        /// <summary>
        /// Sets each item's horizontal position inside its cell, then calls ClampItemSizes for the
        /// vertical one; both passes use the bay list CreateLayoutItems builds and skip entries
        /// without a cell.
        /// </summary>
        internal void PositionItems()
        {
            List<bay> bayList = this.CreateLayoutItems(this.layout.GetItems());
            Func<bay, bool> predicate1 = TableLayout.TrackSizer.SizingRules.layoutFilterB ?? (TableLayout.TrackSizer.SizingRules.layoutFilterB = new Func<bay, bool>(TableLayout.TrackSizer.SizingRules.Instance.HasLayoutItem));
            using (IEnumerator<bay> enumerator = bayList.Where<bay>(predicate1).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    bay current = enumerator.Current;
                    IShapeNode node = current.aphb().fujp();
                    IShapeNode cell = current.aphd();
                    fkq left = cell.__ndd60e06be9071e39974bc86f();
                    fkq width = cell.__na65b8b394423315e9388b158();
                    lat placement = this.layout.GetRowSpec().fkft() == zmo.Width ? current.aphb().fujn() : current.aphb().fujl();
                    // A node reporting __nb62d... with placement cxsz is only moved to the cell's
                    // left, and only when its __n4982... value tests bnlh or bnll.
                    if (node.__nb62d79c4d7f248a25a560bbc() && placement.cxsz())
                    {
                        fkq offset = node.__n49824e583ab2778a9e6c828c();
                        if (offset.bnlh() || node.__n49824e583ab2778a9e6c828c().bnll())
                            node.__n4442b2c071ff4064b6d8972b(left);
                        continue;
                    }
                    fkq temp = node.__n02713ebd1cff6ed8cf76c16b();
                    float val1 = 0.0f;
                    // The baseline is the largest __nce9... among the distinct items in the same
                    // axis-1 tracks aligned 7 or 9, using etgw or, for 9, the grid's etgu.
                    foreach (xmy xmy in ((IEnumerable<vbi>)current.aphb().fujr((ushort)1)).SelectMany<vbi, xmy>(TableLayout.TrackSizer.SizingRules.childrenOfItems ?? (TableLayout.TrackSizer.SizingRules.childrenOfItems = new Func<vbi, IEnumerable<xmy>>(TableLayout.TrackSizer.SizingRules.Instance.GetItemsOf))).Distinct<xmy>().ToList<xmy>())
                    {
                        IShapeNode other = xmy.fujp();
                        esl esl = other.__n7d32388ed5990608dce5391f().etgw() == (esl)9 ? this.grid.__n7d32388ed5990608dce5391f().etgu() : other.__n7d32388ed5990608dce5391f().etgw();
                        if (esl == (esl)7 || esl == (esl)9)
                        {
                            float? nullable = other.__nce9f33775bf018d82762e16f();
                            if (!nullable.HasValue && ((IEnumerable<IShapeNode>)other.__neece5d098ef6372ea6cc5800()).Count<IShapeNode>() == 0)
                                other.SetOpacity(new float?((float)other.__n02713ebd1cff6ed8cf76c16b()));
                            val1 = Math.Max(val1, other.__nce9f33775bf018d82762e16f().GetValueOrDefault());
                        }
                    }
                    // When esyw is 1, the left edge moves to the cell's right edge less the node's
                    // extent (__n0271...), and alignment 7 measures from there.
                    bool flag = node.__n7d32388ed5990608dce5391f().esyw() == (ooo)1;
                    fkq margin = node.__n7d32388ed5990608dce5391f().etaq();
                    // Margin values etaq and etas that test bnlk are resolved against the cell
                    // width.
                    if (margin.bnlk())
                        node.__n01af88dc0fc7f729e6b05097(jqd.ckzh(node.__n7d32388ed5990608dce5391f().etaq(), width));
                    margin = node.__n7d32388ed5990608dce5391f().etas();
                    if (margin.bnlk())
                        node.__n0a612a6a06a8b2e06c438377(jqd.ckzh(node.__n7d32388ed5990608dce5391f().etas(), width));
                    if (flag)
                    {
                        left += width;
                        left -= temp;
                    }
                    // With cell left 10, width 100 and node extent 40, free is 60: alignment 14
                    // gives 70, 4 gives 40, and 12 gives 10 + 60 - 100 = -30. When esyw is 1 left
                    // starts at 70, so 14 gives 130.
                    fkq free = width - temp >= (fkq)0 ? width - temp : (fkq)0;
                    esl alignment = node.__n7d32388ed5990608dce5391f().etgw();
                    if (alignment == (esl)9)
                        alignment = this.grid.__n7d32388ed5990608dce5391f().etgu();
                    switch (alignment)
                    {
                        case (esl)14:
                            node.__n4442b2c071ff4064b6d8972b(left + free);
                            continue;
                        case (esl)4:
                            fkq half = free / (fkq)2;
                            node.__n4442b2c071ff4064b6d8972b(left + half);
                            continue;
                        case (esl)12:
                            fkq shift = free - width;
                            node.__n4442b2c071ff4064b6d8972b(left + shift);
                            continue;
                        case (esl)7:
                            if (flag)
                            {
                                node.__n4442b2c071ff4064b6d8972b(left + width - (fkq)val1);
                                continue;
                            }
                            node.__n4442b2c071ff4064b6d8972b(left - (fkq)val1);
                            continue;
                        default:
                            node.__n4442b2c071ff4064b6d8972b(left);
                            continue;
                    }
                }
            }
            // Vertical alignment runs after the horizontal loop, over the same bay list.
            this.ClampItemSizes(bayList);
        }

        /// <summary>
        /// Returns the grid's size along the direction less the sum of the tracks' dtgj. A size
        /// that fails bnlu is computed with ResolveTrackSize, and a size testing bnln yields
        /// fkq.bnkw.
        /// </summary>
        private fkq GetFreeSpace(IEnumerable<vbi> tracks, zmo direction)
        {
            fkq used = (fkq)0;
            foreach (vbi vbi in tracks)
                used += vbi.fgtg().dtgj();
            fkq size = direction == zmo.Width ? this.grid.__na65b8b394423315e9388b158() : this.grid.__n075407b7edde781406566adf();
            if (!size.bnlu())
                size = TableLayout.TrackSizer.ResolveTrackSize(this.grid, direction, this.parent, this.context, this.containerSize);
            return size.bnln() ? fkq.bnkw : size - used;
        }

        /// <summary>
        /// Sizes one axis in fixed steps: seed each track's dtgj and dtgl, raise them for the items
        /// in the tracks, grow tracks into free space, stretch flexible tracks, then spread the
        /// remaining space by alignment. Each step reads what the earlier ones wrote. An empty axis
        /// is left alone.
        /// </summary>
        private void SizeAxis(hwg tracks)
        {
            if (tracks.cahj() == 0)
                return;
            // Row tracks (axis 0) are measured along the column spec's direction and column tracks
            // along the row spec's; size is the grid's style width or height for that direction.
            vrw vrw = tracks.cahh() == (ushort)0 ? this.layout.GetColumnSpec() : this.layout.GetRowSpec();
            fkq size = vrw.fkft() != zmo.Width ? this.grid.__n7d32388ed5990608dce5391f().eswr() : this.grid.__n7d32388ed5990608dce5391f().eswp();
            this.InitializeTrackLimits(tracks, size, vrw.fkft());
            this.SizeTracksForItems(tracks, size, vrw.fkft());
            this.GrowTracks(tracks, vrw.fkft());
            this.StretchFlexibleTracks(tracks, size, vrw.fkft());
            this.DistributeFreeSpace(tracks, size, vrw.fkft());
            // The settled dtgj becomes dtgb, the value GetIntrinsicSize and PositionTracks read.
            foreach (vbi vbi in tracks)
                vbi.fgtg().dtgc(vbi.fgtg().dtgj());
        }

        /// <summary>
        /// Seeds each track's dtgj (minimum) and dtgl (maximum). An fgte 2 track takes dtgb and
        /// fkq.bnku. A dtgb passing bnlu fixes both to it, and a dtgb testing bnlk with a usable
        /// size is resolved, written back into dtgb and fixes both. Otherwise the minimum is dtgd
        /// when it passes bnlu, and the maximum is dtgf when it passes bnlu or resolves from bnlk,
        /// else fkq.bnkw; a maximum below the minimum is raised to it unless it tests bnln.
        /// </summary>
        private void InitializeTrackLimits(hwg tracks, fkq size, zmo direction)
        {
            foreach (vbi vbi in tracks)
            {
                fkq minimum = fkq.bnku;
                fkq maximum = fkq.bnkw;
                if (vbi.fgte() == (sbyte)2)
                {
                    minimum = vbi.fgtg().dtgb();
                    maximum = fkq.bnku;
                }
                else if (vbi.fgtg().dtgb().bnlu())
                {
                    minimum = vbi.fgtg().dtgb();
                    maximum = minimum;
                }
                else if (vbi.fgtg().dtgb().bnlk() && size.bnlu())
                {
                    minimum = jqd.ckzh(vbi.fgtg().dtgb(), size);
                    vbi.fgtg().dtgc(minimum);
                    maximum = minimum;
                }
                else
                {
                    if (vbi.fgtg().dtgd().bnlu())
                        minimum = vbi.fgtg().dtgd();
                    else
                        minimum = fkq.bnku;
                    if (vbi.fgtg().dtgf().bnlu())
                        maximum = vbi.fgtg().dtgf();
                    else if (vbi.fgtg().dtgf().bnlk() && size.bnlu())
                        maximum = jqd.ckzh(vbi.fgtg().dtgf(), size);
                    else
                        maximum = fkq.bnkw;
                    if (!maximum.bnln() && maximum < minimum)
                        maximum = minimum;
                }
                vbi.fgtg().dtgk(minimum);
                vbi.fgtg().dtgm(maximum);
            }
        }

        /// <summary>
        /// Grows tracks for items spanning several tracks, one pass at a time over all items. The
        /// passes: the Minimum or TrackContribution measure for tracks whose dtgd tests bnlv;
        /// MinContent for dtgd bnlp or bnlq; two MaxContent passes when size tests bnlq; then any
        /// dtgl below dtgj is raised to it; finally MinContent and MaxContent passes that raise
        /// dtgl instead of dtgj.
        /// </summary>
        private void DistributeSpanningItems(ushort axis, List<xmy> items, fkq size, zmo direction, bool flexibleOnly)
        {
            foreach (xmy item in items)
            {
                List<vbi> tracks = ((IEnumerable<vbi>)item.fujr(axis)).ToList<vbi>();
                if (size.bnlp() || size.bnlq())
                    this.Distribute(tracks, item, direction, TableLayout.TrackSizer.ContributionKind.TrackContribution, TableLayout.TrackSizer.SizingRules.fixedItemFilter ?? (TableLayout.TrackSizer.SizingRules.fixedItemFilter = new Func<vbi, bool>(TableLayout.TrackSizer.SizingRules.Instance.IsRowFlow)), true, flexibleOnly);
                else
                    this.Distribute(tracks, item, direction, TableLayout.TrackSizer.ContributionKind.Minimum, TableLayout.TrackSizer.SizingRules.flowItemFilter ?? (TableLayout.TrackSizer.SizingRules.flowItemFilter = new Func<vbi, bool>(TableLayout.TrackSizer.SizingRules.Instance.IsRowFlowAlt)), true, flexibleOnly);
            }
            foreach (xmy item in items)
            {
                List<vbi> tracks = ((IEnumerable<vbi>)item.fujr(axis)).ToList<vbi>();
                this.Distribute(tracks, item, direction, TableLayout.TrackSizer.ContributionKind.MinContent, TableLayout.TrackSizer.SizingRules.rowFlowFilter ?? (TableLayout.TrackSizer.SizingRules.rowFlowFilter = new Func<vbi, bool>(TableLayout.TrackSizer.SizingRules.Instance.IsStartFlow)), true, flexibleOnly);
            }
            if (size.bnlq())
            {
                foreach (xmy item in items)
                {
                    List<vbi> tracks = ((IEnumerable<vbi>)item.fujr(axis)).ToList<vbi>();
                    this.Distribute(tracks, item, direction, TableLayout.TrackSizer.ContributionKind.MaxContent, (Func<vbi, bool>)(track => track.fgtg().dtgd().bnlq() || track.fgtg().dtgd().bnlh()), true, flexibleOnly);
                }
                foreach (xmy item in items)
                {
                    List<vbi> tracks = ((IEnumerable<vbi>)item.fujr(axis)).ToList<vbi>();
                    this.Distribute(tracks, item, direction, TableLayout.TrackSizer.ContributionKind.MaxContent, TableLayout.TrackSizer.SizingRules.distributeFilterA ?? (TableLayout.TrackSizer.SizingRules.distributeFilterA = new Func<vbi, bool>(TableLayout.TrackSizer.SizingRules.Instance.IsColumnFlow)), true, flexibleOnly);
                }
            }
            foreach (xmy item in items)
            {
                foreach (vbi track in ((IEnumerable<vbi>)item.fujr(axis)).ToList<vbi>().Where<vbi>(TableLayout.TrackSizer.SizingRules.shrinkFilter ?? (TableLayout.TrackSizer.SizingRules.shrinkFilter = new Func<vbi, bool>(TableLayout.TrackSizer.SizingRules.Instance.IsBelowBase))))
                    track.fgtg().dtgm(track.fgtg().dtgj());
            }
            foreach (xmy item in items)
            {
                List<vbi> tracks = ((IEnumerable<vbi>)item.fujr(axis)).ToList<vbi>();
                this.Distribute(tracks, item, direction, TableLayout.TrackSizer.ContributionKind.MinContent, TableLayout.TrackSizer.SizingRules.growFilter ?? (TableLayout.TrackSizer.SizingRules.growFilter = new Func<vbi, bool>(TableLayout.TrackSizer.SizingRules.Instance.IsRowSpanned)), false, flexibleOnly);
            }
            foreach (xmy item in items)
            {
                List<vbi> tracks = ((IEnumerable<vbi>)item.fujr(axis)).ToList<vbi>();
                this.Distribute(tracks, item, direction, TableLayout.TrackSizer.ContributionKind.MaxContent, TableLayout.TrackSizer.SizingRules.shrinkFilterB ?? (TableLayout.TrackSizer.SizingRules.shrinkFilterB = new Func<vbi, bool>(TableLayout.TrackSizer.SizingRules.Instance.IsColumnSpanned)), false, flexibleOnly);
            }
        }

        /// <summary>
        /// Shares the item's fujx measure, beyond what all its tracks' dtgj already total, among
        /// the flexible (dtgn) tracks it spans by factor (dtgo). Factors 1 and 2 with 90 spare gain
        /// 30 and 60. When factors sum below 1, each gains factor times the spare and the rest is
        /// split evenly: 100 spare over 0.2 and 0.3 gives 20 and 30 plus 25 each. It returns early
        /// when no spanned track is flexible or the measure is below the total.
        /// </summary>
        private void DistributeToFlexible(xmy item, ushort axis, zmo direction)
        {
            vbi[] tracks = item.fujr(axis);
            Func<vbi, bool> predicate;
            if (TableLayout.TrackSizer.SizingRules.spacingFilter != null)
            {
                predicate = TableLayout.TrackSizer.SizingRules.spacingFilter;
            }
            else
            {
                Func<vbi, bool> func = (Func<vbi, bool>)(track => track.fgtg().dtgn());
                predicate = func;
                TableLayout.TrackSizer.SizingRules.spacingFilter = func;
            }
            vbi[] flexible = ((IEnumerable<vbi>)tracks).Where<vbi>(predicate).ToArray<vbi>();
            if (!syh.euom<vbi>(flexible))
                return;
            Func<vbi, float> baseSelector = TableLayout.TrackSizer.SizingRules.sizeSumSelector ?? (TableLayout.TrackSizer.SizingRules.sizeSumSelector = new Func<vbi, float>(TableLayout.TrackSizer.SizingRules.Instance.GetItemBase));
            float used = ((IEnumerable<vbi>)tracks).Sum<vbi>(baseSelector);
            fkq available = xmy.fujx(this.context, item, direction, this.grid, this.settings, this.containerSize);
            if (available < (fkq)used)
                return;
            float free = (float)available - used;
            if ((double)free < 0.0)
                return;
            float factors = ((IEnumerable<vbi>)flexible).Sum<vbi>(TableLayout.TrackSizer.SizingRules.sizeSumSelectorB ?? (TableLayout.TrackSizer.SizingRules.sizeSumSelectorB = new Func<vbi, float>(TableLayout.TrackSizer.SizingRules.Instance.GetItemGrow)));
            if ((double)factors >= 1.0)
            {
                foreach (vbi track in flexible)
                {
                    fkq factor = track.fgtg().dtgo();
                    oeq oeq = track.fgtg();
                    oeq.dtgk(oeq.dtgj() + factor * (fkq)free / (fkq)factors);
                }
            }
            else
            {
                float remaining = free - free * factors;
                foreach (vbi track in flexible)
                {
                    fkq factor = track.fgtg().dtgo();
                    oeq oeq = track.fgtg();
                    oeq.dtgk(oeq.dtgj() + factor * (fkq)free);
                }
                foreach (vbi track in flexible)
                {
                    oeq oeq = track.fgtg();
                    oeq.dtgk(oeq.dtgj() + (fkq)(remaining / ((IEnumerable<vbi>)flexible).Count<vbi>()));
                }
            }
            foreach (vbi track in flexible)
                track.fgtg().dtgk(fkq.bnlf(track.fgtg().dtgj(), track.fgtg().dtgl()));
        }

        /// <summary>
        /// Raises track values from the items they hold. Tracks whose dtgb tests bnlv and that are
        /// not flexible take dtgj and dtgl from their single-span items. Their multi-span items are
        /// then handled by span, 2 upwards, through DistributeSpanningItems. Items in flexible
        /// tracks go to DistributeToFlexible, and any dtgl still testing bnln is set to dtgj.
        /// </summary>
        private void SizeTracksForItems(hwg tracks, fkq size, zmo direction)
        {
            TableLayout.TrackSizer.CellSizeContext cellContext = new TableLayout.TrackSizer.CellSizeContext();
            cellContext.owner = this;
            cellContext.direction = direction;
            cellContext.axis = tracks.cahh();
            Func<vbi, IEnumerable<xmy>> selector;
            if (TableLayout.TrackSizer.SizingRules.childrenSelector != null)
            {
                selector = TableLayout.TrackSizer.SizingRules.childrenSelector;
            }
            else
            {
                Func<vbi, IEnumerable<xmy>> func = new Func<vbi, IEnumerable<xmy>>(TableLayout.TrackSizer.SizingRules.Instance.GetItemsAlt);
                selector = func;
                TableLayout.TrackSizer.SizingRules.childrenSelector = func;
            }
            // Every distinct item on the axis gets its two measures stored (fujg from fuka, fuji
            // from fujz) before any track reads them.
            foreach (xmy x in ((IEnumerable<vbi>)tracks).SelectMany<vbi, xmy>(selector).Distinct<xmy>().ToList<xmy>())
            {
                x.fujg(xmy.fuka(this.context, cellContext.direction, x.fujp(), this.grid, this.settings, this.containerSize));
                x.fuji(xmy.fujz(this.context, cellContext.direction, x.fujp(), this.grid, this.settings, this.containerSize));
            }
            Func<vbi, bool> filter;
            if (TableLayout.TrackSizer.SizingRules.unsizedFilter != null)
            {
                filter = TableLayout.TrackSizer.SizingRules.unsizedFilter;
            }
            else
            {
                Func<vbi, bool> func = (Func<vbi, bool>)(track => track.fgtg().dtgb().bnlv() && !track.fgtg().dtgn());
                filter = func;
                TableLayout.TrackSizer.SizingRules.unsizedFilter = func;
            }
            List<vbi> list1 = ((IEnumerable<vbi>)tracks).Where<vbi>(filter).ToList<vbi>();
            foreach (vbi track in list1)
            {
                xmy[] xmyArray = track.fgub();
                if (xmyArray.Length != 0)
                {
                    Func<xmy, bool> predicate;
                    if ((predicate = cellContext.spanFilter) == null)
                        predicate = cellContext.spanFilter = new Func<xmy, bool>(cellContext.SpansOneLine);
                    List<xmy> list2 = ((IEnumerable<xmy>)xmyArray).Where<xmy>(predicate).ToList<xmy>();
                    if (list2.Count != 0)
                    {
                        fkq minimum = track.fgtg().dtgj();
                        fkq maximum = track.fgtg().dtgl();
                        fkq minSizing = track.fgtg().dtgd();
                        fkq maxSizing = track.fgtg().dtgf();
                        // The minimum comes from the single-span items' largest fujf (dtgd bnlp),
                        // largest fujh (bnlq), largest fujv measure (bnlh or bnlk), or else their
                        // largest fujx measure combined with dtgd through bnle.
                        if (minSizing.bnlp())
                            minimum = list2.Max<xmy, fkq>((Func<xmy, fkq>)(item => item.fujf()));
                        else if (minSizing.bnlq())
                            minimum = list2.Max<xmy, fkq>(TableLayout.TrackSizer.SizingRules.maxSelectorB ?? (TableLayout.TrackSizer.SizingRules.maxSelectorB = new Func<xmy, fkq>(TableLayout.TrackSizer.SizingRules.Instance.GetFlowLimit)));
                        else if (minSizing.bnlh() || minSizing.bnlk())
                        {
                            Func<xmy, fkq> selector1;
                            if ((selector1 = cellContext.maxSelector) == null)
                                selector1 = cellContext.maxSelector = new Func<xmy, fkq>(cellContext.GetMaxPrimary);
                            minimum = list2.Max<xmy, fkq>(selector1);
                        }
                        else
                        {
                            Func<xmy, fkq> selector1;
                            if ((selector1 = cellContext.minSelector) == null)
                                selector1 = cellContext.minSelector = new Func<xmy, fkq>(cellContext.GetMinPrimary);
                            minimum = fkq.bnle(list2.Max<xmy, fkq>(selector1), track.fgtg().dtgd());
                        }
                        // With dtgd testing bnlh and dtgf passing bnlu, the minimum becomes
                        // bnlf(dtgf, largest fujf), and the maximum the largest fujh when that
                        // fujf exceeds dtgf.
                        if (minSizing.bnlh() && maxSizing.bnlu())
                        {
                            fkq contentMinimum = list2.Max<xmy, fkq>(TableLayout.TrackSizer.SizingRules.maxSelectorC ?? (TableLayout.TrackSizer.SizingRules.maxSelectorC = new Func<xmy, fkq>(TableLayout.TrackSizer.SizingRules.Instance.GetFlowSizeAlt)));
                            minimum = fkq.bnlf(maxSizing, contentMinimum);
                            if (contentMinimum > maxSizing)
                                maximum = list2.Max<xmy, fkq>(TableLayout.TrackSizer.SizingRules.maxSelectorD ?? (TableLayout.TrackSizer.SizingRules.maxSelectorD = new Func<xmy, fkq>(TableLayout.TrackSizer.SizingRules.Instance.GetFlowLimitAlt)));
                        }
                        // The maximum takes the largest fujf for dtgf bnlp, or the largest fujh
                        // for bnlv or bnlt, adjusted by dtgh when bnlr or by a resolved dtgf when
                        // bnlk. Any other dtgf is combined with the current maximum through bnle,
                        // and a result below the minimum is raised to it.
                        if (maxSizing.bnlp())
                        {
                            maximum = list2.Max<xmy, fkq>((Func<xmy, fkq>)(item => item.fujf()));
                        }
                        else if (maxSizing.bnlv() || maxSizing.bnlt())
                        {
                            maximum = list2.Max<xmy, fkq>(TableLayout.TrackSizer.SizingRules.maxSelectorF ?? (TableLayout.TrackSizer.SizingRules.maxSelectorF = new Func<xmy, fkq>(TableLayout.TrackSizer.SizingRules.Instance.GetFlowLimitB)));
                            if (maxSizing.bnlr() && track.fgtg().dtgh().bnlu())
                            {
                                maximum = fkq.bnle(fkq.bnlf(maximum, track.fgtg().dtgh()), minimum);
                            }
                            else if (maxSizing.bnlk() && (size.bnlu() || size.bnlk()))
                            {
                                // A size testing bnlk is first resolved against the parent's style
                                // size; the reassigned size stays in effect for later tracks in
                                // this call and for the spanning pass below.
                                fkq parentSize = cellContext.direction != zmo.Width ? this.layout.parent.__n7d32388ed5990608dce5391f().eswr() : this.layout.parent.__n7d32388ed5990608dce5391f().eswp();
                                if (size.bnlk() && parentSize.bnlu())
                                    size = jqd.ckzh(size, parentSize);
                                maximum = fkq.bnle(maximum, jqd.ckzh(maxSizing, size));
                            }
                        }
                        else
                        {
                            maximum = fkq.bnle(maximum, maxSizing);
                        }
                        if (maximum < minimum)
                            maximum = minimum;
                        track.fgtg().dtgk(minimum);
                        track.fgtg().dtgm(maximum);
                    }
                }
            }
            // For each such track, items spanning exactly 2, 3 and so on up to the largest span
            // among its items are sent in groups; LineRule admits only items none of whose tracks
            // is flexible.
            foreach (vbi track in list1)
            {
                xmy[] xmyArray = track.fgub();
                if (xmyArray.Length != 0)
                {
                    Func<xmy, int> orderSelector;
                    if ((orderSelector = cellContext.orderSelector) == null)
                        orderSelector = cellContext.orderSelector = new Func<xmy, int>(cellContext.GetStartOrder);
                    int maxSpan = ((IEnumerable<xmy>)xmyArray).Max<xmy>(orderSelector);
                    TableLayout.TrackSizer.LineRule rule = new TableLayout.TrackSizer.LineRule();
                    rule.context = cellContext;
                    rule.lineIndex = 2;
                    while (rule.lineIndex <= maxSpan)
                    {
                        List<xmy> list2 = ((IEnumerable<xmy>)xmyArray).Where<xmy>(new Func<xmy, bool>(rule.MatchesLineIndex)).ToList<xmy>();
                        if (list2.Count != 0)
                            this.DistributeSpanningItems(rule.context.axis, list2, size, rule.context.direction, false);
                        ++rule.lineIndex;
                    }
                }
            }
            foreach (xmy x in ((IEnumerable<vbi>)tracks).Where<vbi>((Func<vbi, bool>)(track => track.fgtg().dtgn())).SelectMany<vbi, xmy>((Func<vbi, IEnumerable<xmy>>)(track => (IEnumerable<xmy>)track.fgub())).Distinct<xmy>().ToList<xmy>())
                this.DistributeToFlexible(x, cellContext.axis, cellContext.direction);
            // A dtgl still testing bnln after all passes takes the dtgj value.
            foreach (vbi track in ((IEnumerable<vbi>)tracks).Where<vbi>((Func<vbi, bool>)(track => track.fgtg().dtgl().bnln())))
                track.fgtg().dtgm(track.fgtg().dtgj());
        }

        /// <summary>
        /// Gives each track an equal share of space on top of its fgti, capped by its limit, and
        /// writes the result through fgtl. It returns what remains after subtracting the tracks'
        /// fgtk values, at least zero, or space unchanged for no tracks. The limit is dtgl,
        /// combined through bnlf with dtgh when dtgb tests bnlr and dtgh passes bnlu, or dtgh alone
        /// in that case when the base is not affected. With 90 over three tracks at fgti 0 and
        /// limits 10, 50 and 50, the written values are 10, 30 and 30.
        /// </summary>
        private float DistributeSpace(float space, List<vbi> tracks, bool affectsBase)
        {
            if (tracks.Count == 0)
                return space;
            float num1 = space / (float)tracks.Count;
            foreach (vbi vbi in tracks)
            {
                bool flag = vbi.fgtg().dtgb().bnlr() && vbi.fgtg().dtgh().bnlu();
                fkq limit = affectsBase ? (flag ? fkq.bnlf(vbi.fgtg().dtgl(), vbi.fgtg().dtgh()) : vbi.fgtg().dtgl()) : (flag ? vbi.fgtg().dtgh() : vbi.fgtg().dtgl());
                fkq grown = vbi.fgti() + (fkq)num1;
                if (grown > limit)
                    grown = limit;
                vbi.fgtl(grown);
            }
            fkq total = (fkq)0;
            foreach (vbi vbi in tracks)
                total += vbi.fgtk();
            return Math.Max(0.0f, space - (float)total);
        }

        /// <summary>
        /// Grows one item's tracks toward the measure selected by kind. Candidates are the flexible
        /// (dtgn) tracks when flexibleOnly is set, else those passing filter, and their fgtj is
        /// zeroed first. For each candidate the measure is recomputed and the space beyond the
        /// current total is shared among candidates, then other tracks, then candidates again. At
        /// the end fgti is added to dtgj when affectsBase is true, otherwise to dtgl, or to dtgj
        /// when dtgl tests bnln.
        /// </summary>
        private void Distribute(
          List<vbi> tracks,
          xmy item,
          zmo direction,
          TableLayout.TrackSizer.ContributionKind kind,
          Func<vbi, bool> filter,
          bool affectsBase,
          bool flexibleOnly)
        {
            TableLayout.TrackSizer.DistributionContext distribution = new TableLayout.TrackSizer.DistributionContext();
            distribution.filter = filter;
            distribution.affectsBase = affectsBase;
            if (((IEnumerable<vbi>)tracks).Count<vbi>() == 0)
                return;
            distribution.candidates = (List<vbi>)null;
            if (flexibleOnly)
            {
                Func<vbi, bool> predicate;
                if (TableLayout.TrackSizer.SizingRules.visibleFilter != null)
                {
                    predicate = TableLayout.TrackSizer.SizingRules.visibleFilter;
                }
                else
                {
                    Func<vbi, bool> func = new Func<vbi, bool>(TableLayout.TrackSizer.SizingRules.Instance.IsFrozenAlt);
                    predicate = func;
                    TableLayout.TrackSizer.SizingRules.visibleFilter = func;
                }
                distribution.candidates = tracks.Where<vbi>(predicate).ToList<vbi>();
            }
            else
                distribution.candidates = ((IEnumerable<vbi>)tracks).Where<vbi>(new Func<vbi, bool>(distribution.PassesFilter)).ToList<vbi>();
            foreach (vbi vbi in distribution.candidates)
                vbi.fgtj((fkq)0);
            foreach (vbi candidate in distribution.candidates)
            {
                foreach (vbi vbi1 in distribution.candidates)
                    vbi1.fgtl((fkq)0);
                fkq required = fkq.bnku;
                switch (kind)
                {
                    case TableLayout.TrackSizer.ContributionKind.Minimum:
                        required = xmy.fujx(this.context, item, direction, this.grid, this.settings, this.containerSize);
                        break;
                    case TableLayout.TrackSizer.ContributionKind.MinContent:
                        required = item.fujf();
                        break;
                    case TableLayout.TrackSizer.ContributionKind.MaxContent:
                        required = item.fujh();
                        break;
                    case TableLayout.TrackSizer.ContributionKind.TrackContribution:
                        // TrackContribution is the only measure that depends on the candidate,
                        // through its fgte.
                        required = xmy.fujv(this.context, item, direction, this.grid, this.settings, this.containerSize, candidate.fgte());
                        break;
                    case TableLayout.TrackSizer.ContributionKind.LimitedContribution:
                        required = xmy.fujw(this.context, item, direction, this.grid, this.settings, this.containerSize);
                        break;
                }
                Func<vbi, float> selector;
                if ((selector = distribution.sizeSelector) == null)
                    selector = distribution.sizeSelector = new Func<vbi, float>(distribution.GetBaseSize);
                float used = tracks.Sum<vbi>(selector);
                float free = Math.Max(0.0f, (float)required - used);
                // A measure already covered returns from the whole method, so the final loop that
                // adds fgti does not run in that case.
                if ((double)free <= 0.0)
                    return;
                float availableSpace = this.DistributeSpace(free, distribution.candidates, distribution.affectsBase);
                // Leftover space goes to the item's other tracks only when candidates are not
                // limited to flexible ones.
                if (!flexibleOnly && (double)availableSpace > 0.0)
                {
                    Func<vbi, bool> predicate;
                    if ((predicate = distribution.unfrozenFilter) == null)
                        predicate = distribution.unfrozenFilter = new Func<vbi, bool>(distribution.IsNotCandidate);
                    List<vbi> list2 = tracks.Where<vbi>(predicate).ToList<vbi>();
                    if (list2.Count > 0)
                        availableSpace = this.DistributeSpace(availableSpace, list2, distribution.affectsBase);
                }
                if ((double)availableSpace > 0.0)
                    this.DistributeSpace(availableSpace, distribution.candidates, distribution.affectsBase);
                // Candidates whose fgtk now exceeds their fgti have it stored through fgtj; fgtl
                // was reset to zero at the start of this round.
                foreach (vbi vbi in distribution.candidates.Where<vbi>(TableLayout.TrackSizer.SizingRules.positiveFilter ?? (TableLayout.TrackSizer.SizingRules.positiveFilter = new Func<vbi, bool>(TableLayout.TrackSizer.SizingRules.Instance.ExceedsGrow))))
                    vbi.fgtj(vbi.fgtk());
            }
            foreach (vbi vbi in distribution.candidates)
            {
                if (distribution.affectsBase)
                {
                    oeq oeq = vbi.fgtg();
                    oeq.dtgk(oeq.dtgj() + vbi.fgti());
                }
                else if (vbi.fgtg().dtgl().bnln())
                {
                    vbi.fgtg().dtgm(vbi.fgtg().dtgj() + vbi.fgti());
                }
                else
                {
                    oeq oeq = vbi.fgtg();
                    oeq.dtgm(oeq.dtgl() + vbi.fgti());
                }
            }
        }

        /// <summary>
        /// Spreads the grid's free space over the tracks, then runs a second round with what is
        /// left when that still exceeds the grid's __n0c1f... value; when the grid's eswp tests
        /// bnlp the first round uses fkq.bnku as its free space.
        /// </summary>
        private void GrowTracks(hwg tracks, zmo direction)
        {
            fkq free = this.GetFreeSpace((IEnumerable<vbi>)tracks, direction);
            if (this.grid.__n7d32388ed5990608dce5391f().eswp().bnlp())
                free = fkq.bnku;
            this.GrowTracks(tracks, free);
            fkq remaining = this.GetFreeSpace((IEnumerable<vbi>)tracks, direction);
            if (!(remaining > this.grid.__n0c1ffc7843f65e55a14decad()))
                return;
            this.GrowTracks(tracks, remaining);
        }

        /// <summary>
        /// Grows every track that is neither fgte 2 nor already fgtm by an equal share; a track
        /// reaching a dtgl that passes bnlu stops there and is marked with fgtn(true), and one
        /// whose dtgl is exactly 0 is marked before growing. Free space of zero or less changes
        /// nothing.
        /// </summary>
        private void GrowTracks(hwg tracks, fkq free)
        {
            if (free <= (fkq)0)
                return;
            fkq used = (fkq)0;
            Func<vbi, bool> predicate1;
            if (TableLayout.TrackSizer.SizingRules.nonFixedFilter != null)
            {
                predicate1 = TableLayout.TrackSizer.SizingRules.nonFixedFilter;
            }
            else
            {
                Func<vbi, bool> func = (Func<vbi, bool>)(n => n.fgte() != (sbyte)2);
                predicate1 = func;
                TableLayout.TrackSizer.SizingRules.nonFixedFilter = func;
            }
            IEnumerable<vbi> source1 = ((IEnumerable<vbi>)tracks).Where<vbi>(predicate1);
            foreach (vbi vbi in source1)
            {
                if (!vbi.fgtm())
                {
                    used += vbi.fgtg().dtgj();
                    if (vbi.fgtg().dtgl().bnlu() && vbi.fgtg().dtgl() == (fkq)0)
                        vbi.fgtn(true);
                }
            }
            // The share divides by all tracks less those reporting fgtm, fgte 2 tracks included:
            // 90 over three such tracks gives 30 each, and a track with dtgj 0 and dtgl 20 stops
            // at 20.
            fkq share = free / (fkq)(tracks.cahj() - ((IEnumerable<vbi>)tracks).Count<vbi>((Func<vbi, bool>)(s => s.fgtm())));
            foreach (vbi vbi in source1)
            {
                if (!vbi.fgtm())
                {
                    fkq grown = vbi.fgtg().dtgj() + share;
                    if (vbi.fgtg().dtgl().bnlu() && grown >= vbi.fgtg().dtgl())
                    {
                        vbi.fgtg().dtgk(vbi.fgtg().dtgl());
                        vbi.fgtn(true);
                    }
                    else
                        vbi.fgtg().dtgk(grown);
                }
            }
        }

        /// <summary>
        /// Sizes flexible (dtgn) tracks as a common unit times their factor (dtgo), only ever
        /// raising a track. When the free space passes bnlu or size tests bnlp, the unit comes from
        /// GetFlexUnit, or is 0 when free is none or size is bnlp. Otherwise it is the largest dtgj
        /// per factor among flexible tracks, raised by each item touching one by its fujh over its
        /// tracks' dtgj total.
        /// </summary>
        private void StretchFlexibleTracks(hwg tracks, fkq size, zmo direction)
        {
            fkq unit = (fkq)0;
            Func<vbi, bool> predicate1;
            if (TableLayout.TrackSizer.SizingRules.flowFilterD != null)
            {
                predicate1 = TableLayout.TrackSizer.SizingRules.flowFilterD;
            }
            else
            {
                Func<vbi, bool> func = (Func<vbi, bool>)(track => track.fgtg().dtgn());
                predicate1 = func;
                TableLayout.TrackSizer.SizingRules.flowFilterD = func;
            }
            List<vbi> list = ((IEnumerable<vbi>)tracks).Where<vbi>(predicate1).ToList<vbi>();
            if (!((IEnumerable<vbi>)list).Any<vbi>())
                return;
            fkq used = (fkq)0;
            foreach (vbi vbi in tracks)
                used = used + vbi.fgtg().dtgj();
            fkq free = fkq.bnku;
            fkq available = size;
            if (!available.bnlu())
                available = TableLayout.TrackSizer.ResolveTrackSize(this.grid, direction, this.parent, this.context, this.containerSize);
            if (available.bnlu())
                free = available - used;
            if (free.bnlu() || size.bnlp())
            {
                if (free <= (fkq)0 || size.bnlp())
                    unit = (fkq)0;
                else
                    unit = this.GetFlexUnit(((IEnumerable<vbi>)tracks).ToList<vbi>(), tracks.cahh(), available);
            }
            else
            {
                unit = (fkq)0;
                foreach (vbi vbi in ((IEnumerable<vbi>)tracks).Where<vbi>((Func<vbi, bool>)(track => track.fgtg().dtgn())))
                {
                    fkq factor = vbi.fgtg().dtgo();
                    fkq share = factor > (fkq)1 ? vbi.fgtg().dtgj() / factor : vbi.fgtg().dtgj();
                    if (share > unit)
                        unit = share;
                }
                foreach (xmy x in this.layout.GetItems())
                {
                    vbi[] vbiArray = x.fujr(tracks.cahh());
                    Func<vbi, bool> predicate2 = TableLayout.TrackSizer.SizingRules.spannedFilterB ?? (TableLayout.TrackSizer.SizingRules.spannedFilterB = new Func<vbi, bool>(TableLayout.TrackSizer.SizingRules.Instance.IsFrozenFlag));
                    if (((IEnumerable<vbi>)vbiArray).Any<vbi>(predicate2))
                    {
                        fkq total = (fkq)0;
                        foreach (vbi vbi in vbiArray)
                            total += vbi.fgtg().dtgj();
                        total = total > (fkq)0 ? x.fujh() / total : (fkq)0;
                        unit = fkq.bnle(unit, total);
                    }
                }
            }
            // A unit of 50 gives a factor-2 track 100 when its dtgj is below that.
            foreach (vbi vbi in list)
            {
                fkq grown = unit * vbi.fgtg().dtgo();
                if (grown > vbi.fgtg().dtgj())
                    vbi.fgtg().dtgk(grown);
            }
        }

        /// <summary>
        /// When the axis alignment (etgm for Height, etgs otherwise) is 10 or 8, shares the space
        /// left in the container equally among tracks whose dtgf tests bnlh or bnlq. A bnlq or bnlh
        /// size takes its target from content (rle.eles for width, GetIntrinsicSize for height),
        /// combined through bnle with the parent's extent when it is bnlh and __n9f41... is false;
        /// a bnlk size is resolved against that extent. A size of 300 with 180 used and two such
        /// tracks adds 60 to each.
        /// </summary>
        private void DistributeFreeSpace(hwg tracks, fkq size, zmo direction)
        {
            esl esl = direction == zmo.Height ? this.grid.__n7d32388ed5990608dce5391f().etgm() : this.grid.__n7d32388ed5990608dce5391f().etgs();
            if (esl != (esl)10 && esl != (esl)8)
                return;
            Func<vbi, bool> predicate1;
            if (TableLayout.TrackSizer.SizingRules.floatFilter != null)
            {
                predicate1 = TableLayout.TrackSizer.SizingRules.floatFilter;
            }
            else
            {
                Func<vbi, bool> func = (Func<vbi, bool>)(n => n.fgtg().dtgf().bnlh() || n.fgtg().dtgf().bnlq());
                predicate1 = func;
                TableLayout.TrackSizer.SizingRules.floatFilter = func;
            }
            IEnumerable<vbi> stretchable = ((IEnumerable<vbi>)tracks).Where<vbi>(predicate1);
            if (!stretchable.Any<vbi>())
                return;
            fkq used = (fkq)0;
            foreach (vbi vbi in tracks)
                used += vbi.fgtg().dtgj();
            fkq containerExtent = direction == zmo.Width ? this.parent.__na65b8b394423315e9388b158() : this.parent.__n075407b7edde781406566adf();
            if (size.bnlq() || size.bnlh())
            {
                fkq content = fkq.bnku;
                if (direction == zmo.Width)
                    content = (fkq)rle.eles(this.context, (IShapeNode)this.grid, false);
                else
                    content = this.GetIntrinsicSize(((IEnumerable<vbi>)tracks).ToArray<vbi>());
                if (!this.grid.__n9f419135c8cfd9d2e4b5cb27() && size.bnlh() && content.bnlu() && containerExtent.bnlu())
                    size = fkq.bnle(content, containerExtent);
                else
                    size = content;
            }
            else if (size.bnlk() && containerExtent.bnlu())
                size = jqd.ckzh(size, containerExtent);
            if (!size.bnlu())
                return;
            fkq free = size - used;
            if (free <= (fkq)0)
                return;
            if (stretchable.Any<vbi>() && (esl == (esl)10 || esl == (esl)8))
            {
                // A free value that fails bnlu is replaced by the grid's __n7566... for width or
                // __nc5e6... for height when those pass bnlu.
                if (!free.bnlu())
                {
                    if (direction == zmo.Width && this.grid.__n75663669b6870fbccad1ad16().bnlu())
                        free = this.grid.__n75663669b6870fbccad1ad16();
                    else if (direction == zmo.Height && this.grid.__nc5e6630b9981bfce2cb95a9c().bnlu())
                        free = this.grid.__nc5e6630b9981bfce2cb95a9c();
                }
                fkq share = free / (fkq)stretchable.Count<vbi>();
                foreach (vbi vbi in stretchable)
                {
                    oeq oeq = vbi.fgtg();
                    oeq.dtgk(oeq.dtgj() + share);
                }
            }
        }

        /// <summary>
        /// Sets start positions for one axis only, the columns when the row spec runs along Width
        /// and otherwise the rows. Every track gets the grid's __n336... through fgtt and a start
        /// through fgtr, laid end to end from the grid's left, or leftwards from its right edge
        /// when esyw is 1. The offset num from etgs is the same for every track and is not
        /// accumulated: with 60 free and three tracks, 4 and 5 shift each track by 30, and 6 by 10.
        /// </summary>
        private void PositionTracks()
        {
            hwg tracks = this.layout.GetRowSpec().fkft() == zmo.Width ? this.layout.GetColumns() : this.layout.GetRows();
            fkq free = this.GetFreeSpace((IEnumerable<vbi>)tracks, zmo.Width);
            fkq width = this.grid.__na65b8b394423315e9388b158();
            fkq position = this.grid.__ndd60e06be9071e39974bc86f();
            bool flag = this.grid.__n7d32388ed5990608dce5391f().esyw() == (ooo)1;
            if (flag)
                position += width;
            float num = 0.0f;
            switch (this.grid.__n7d32388ed5990608dce5391f().etgs())
            {
                case (esl)1:
                case (esl)12:
                case (esl)14:
                    num = (float)free;
                    break;
                case (esl)4:
                    num = (float)free / 2f;
                    break;
                case (esl)5:
                    // A single track makes the divisor zero, so 5 then shifts by nothing.
                    num = tracks.cahj() - 1 <= 0 ? 0.0f : (float)free / (float)(tracks.cahj() - 1);
                    break;
                case (esl)6:
                    num = (float)free / (float)(2 * tracks.cahj());
                    break;
            }
            foreach (vbi vbi in tracks)
            {
                vbi.fgtt(this.grid.__n336b9ee061f6fe3518be21ea());
                if (flag)
                    position -= vbi.fgtg().dtgb();
                fkq start = !(this.grid.__n7d32388ed5990608dce5391f().etgs() == (esl)12) ? (!flag ? position + (fkq)num : position - (fkq)num) : position + (fkq)num - vbi.fgtg().dtgb();
                vbi.fgtr(start);
                if (!flag)
                    position += vbi.fgtg().dtgb();
            }
            this.gchc((rye[])null);
        }

        /// <summary>
        /// Divides the space left after the non-flexible tracks' dtgj by the flexible factors' sum,
        /// raised to 1 when below it. If any flexible track would get less than its dtgj from unit
        /// times factor, it is replaced by a new track built from that dtgj and the unit is
        /// computed again over the flexible set. With nothing used, 300 available and two factor-1
        /// tracks, the unit is 150, and a track whose dtgj is 200 triggers the recomputation.
        /// </summary>
        private fkq GetFlexUnit(List<vbi> tracks, ushort axis, fkq available)
        {
            fkq used = fkq.bnku;
            fkq factors = fkq.bnku;
            foreach (vbi vbi in tracks)
            {
                if (vbi.fgtg().dtgn())
                    factors += (fkq)(float)vbi.fgtg().dtgo();
                else
                    used += (fkq)(float)vbi.fgtg().dtgj();
            }
            if (factors < (fkq)1)
                factors = (fkq)1;
            fkq unit = (available - used) / factors;
            bool flag = false;
            List<vbi> target = new List<vbi>();
            foreach (vbi vbi in tracks.Where<vbi>((Func<vbi, bool>)(p => p.fgtg().dtgn())))
            {
                if (unit * vbi.fgtg().dtgo() < vbi.fgtg().dtgj())
                {
                    flag = true;
                    vbi vbi1 = new vbi(vbi.fgtg().dtgj(), axis, false);
                    vbi1.fgtg().dtgk(vbi.fgtg().dtgj());
                    target.Add(vbi1);
                }
                else
                    target.Add(vbi);
            }
            if (flag)
                unit = this.GetFlexUnit(target, axis, available);
            return unit;
        }

        /// <summary>
        /// Closure state for CreateLayoutItems: an area matches only when all four of its lines
        /// equal the item's row and column lines.
        /// </summary>
        internal sealed class AreaMatcher
        {
            public xmy item;

            internal bool MatchesArea(aahm area) => area.grgw() == this.item.fujl().cxst() && area.grha() == this.item.fujn().cxst() && area.grgy() == this.item.fujl().cxsv() && area.grhc() == this.item.fujn().cxsv();
        }

        /// <summary>
        /// Per-call state for Distribute: GetBaseSize reads dtgj when the base is affected, else
        /// dtgl unless it tests bnln, and IsNotCandidate picks the item's tracks outside the
        /// candidates.
        /// </summary>
        internal sealed class DistributionContext
        {
            public Func<vbi, bool> filter;
            public bool affectsBase;
            public List<vbi> candidates;
            public Func<vbi, float> sizeSelector;
            public Func<vbi, bool> unfrozenFilter;

            internal bool PassesFilter(vbi track) => this.filter(track);

            internal float GetBaseSize(vbi track) => this.affectsBase ? (float)track.fgtg().dtgj() : (track.fgtg().dtgl().bnln() ? (float)track.fgtg().dtgj() : (float)track.fgtg().dtgl());

            internal bool IsNotCandidate(vbi track) => !this.candidates.Contains(track);
        }

        /// <summary>
        /// Closure state for SizeTracksForItems: axis 0 reads row spans, any other value column
        /// spans, and the selectors measure items with the owner's context, grid, settings and
        /// container size.
        /// </summary>
        internal sealed class CellSizeContext
        {
            public ushort axis;
            public TableLayout.TrackSizer owner;
            public zmo direction;
            public Func<xmy, bool> spanFilter;
            public Func<xmy, fkq> maxSelector;
            public Func<xmy, fkq> minSelector;
            public Func<xmy, int> orderSelector;

            internal bool SpansOneLine(xmy item) => (this.axis == (ushort)0 ? item.fujl().cxsx() : item.fujn().cxsx()) == 1;

            internal fkq GetMaxPrimary(xmy item) => xmy.fujv(this.owner.context, item, this.direction, this.owner.grid, this.owner.settings, this.owner.containerSize, this.axis);

            internal fkq GetMinPrimary(xmy item) => xmy.fujx(this.owner.context, item, this.direction, this.owner.grid, this.owner.settings, this.owner.containerSize);

            /// <summary>
            /// Returns the item's span on the axis despite its name; SizeTracksForItems uses it to
            /// find the largest span.
            /// </summary>
            internal int GetStartOrder(xmy item) => this.axis == (ushort)0 ? item.fujl().cxsx() : item.fujn().cxsx();
        }

        /// <summary>
        /// Delegate caches for TrackSizer, filled on first use and shared by all instances.
        /// </summary>
        [Serializable]
        internal sealed class SizingRules
        {
            public static Func<Tuple<fey, vbi>, vbi> pairItemSelector;
            public static Func<vbi, bool> trackFilter;
            public static Func<vbi, float> trackSizeSelector;
            public static Func<bay, bool> layoutFilter;
            public static Func<bay, bool> layoutFilterB;
            public static Func<vbi, IEnumerable<xmy>> childrenOfItems;
            public static Func<vbi, bool> fixedItemFilter;
            public static Func<vbi, bool> flowItemFilter;
            public static Func<vbi, bool> rowFlowFilter;
            public static Func<vbi, bool> itemFilterC;
            public static Func<vbi, bool> distributeFilterA;
            public static Func<vbi, bool> shrinkFilter;
            public static Func<vbi, bool> growFilter;
            public static Func<vbi, bool> shrinkFilterB;
            public static Func<vbi, bool> spacingFilter;
            public static Func<vbi, float> sizeSumSelector;
            public static Func<vbi, float> sizeSumSelectorB;
            public static Func<vbi, IEnumerable<xmy>> childrenSelector;
            public static Func<vbi, bool> unsizedFilter;
            public static Func<xmy, fkq> maxSelectorA;
            public static Func<xmy, fkq> maxSelectorB;
            public static Func<xmy, fkq> maxSelectorC;
            public static Func<xmy, fkq> maxSelectorD;
            public static Func<xmy, fkq> maxSelectorE;
            public static Func<xmy, fkq> maxSelectorF;
            public static Func<vbi, bool> fixedFilterB;
            public static Func<vbi, bool> flowFilterB;
            public static Func<vbi, IEnumerable<xmy>> childrenSelectorB;
            public static Func<vbi, bool> flowFilterC;
            public static Func<vbi, bool> visibleFilter;
            public static Func<vbi, bool> positiveFilter;
            public static Func<vbi, bool> nonFixedFilter;
            public static Func<vbi, bool> filterX;
            public static Func<vbi, bool> flowFilterD;
            public static Func<vbi, bool> filterZ;
            public static Func<vbi, bool> spannedFilterB;
            public static Func<vbi, bool> floatFilter;
            public static Func<vbi, bool> filterC;
            public static readonly TableLayout.TrackSizer.SizingRules Instance = new TableLayout.TrackSizer.SizingRules();

            internal vbi GetTupleItem(Tuple<fey, vbi> pair) => pair.Item2;

            internal bool HasLayoutItem(bay entry) => entry.aphd() != null;

            internal IEnumerable<xmy> GetItemsOf(vbi track) => (IEnumerable<xmy>)track.fgub();

            internal bool IsRowFlow(vbi track) => track.fgtg().dtgd().bnlv();

            internal bool IsRowFlowAlt(vbi track) => track.fgtg().dtgd().bnlv();

            internal bool IsStartFlow(vbi track) => track.fgtg().dtgd().bnlp() || track.fgtg().dtgd().bnlq();

            internal bool IsEndFlow(vbi track) => track.fgtg().dtgd().bnlq() || track.fgtg().dtgd().bnlh();

            internal bool IsColumnFlow(vbi track) => track.fgtg().dtgd().bnlq();

            internal bool IsBelowBase(vbi track) => track.fgtg().dtgl() < track.fgtg().dtgj();

            internal bool IsRowSpanned(vbi track) => track.fgtg().dtgf().bnlv();

            internal bool IsColumnSpanned(vbi track) => track.fgtg().dtgf().bnlq();

            internal float GetItemBase(vbi track) => (float)track.fgtg().dtgj();

            internal float GetItemGrow(vbi track) => (float)track.fgtg().dtgo();

            internal IEnumerable<xmy> GetItemsAlt(vbi track) => (IEnumerable<xmy>)track.fgub();

            internal bool IsDistributable(vbi track) => track.fgtg().dtgb().bnlv() && !track.fgtg().dtgn();

            internal fkq GetFlowSize(xmy item) => item.fujf();

            internal fkq GetFlowLimit(xmy item) => item.fujh();

            internal fkq GetFlowSizeAlt(xmy item) => item.fujf();

            internal fkq GetFlowLimitAlt(xmy item) => item.fujh();

            internal fkq GetFlowSizeB(xmy item) => item.fujf();

            internal fkq GetFlowLimitB(xmy item) => item.fujh();

            internal bool IsNotFrozen(vbi track) => !track.fgtg().dtgn();

            internal bool IsFrozen(vbi track) => track.fgtg().dtgn();

            internal IEnumerable<xmy> GetItemsAltB(vbi track) => (IEnumerable<xmy>)track.fgub();

            internal bool HasLeftover(vbi track) => track.fgtg().dtgl().bnln();

            internal bool IsFrozenAlt(vbi track) => track.fgtg().dtgn();

            internal bool ExceedsGrow(vbi track) => track.fgtk() > track.fgti();

            internal bool IsFrozenFlag(vbi track) => track.fgtg().dtgn();
        }

        /// <summary>
        /// Selects the item measure Distribute compares with the tracks: fujx for Minimum, fujf for
        /// MinContent, fujh for MaxContent, fujw for LimitedContribution and fujv with the
        /// candidate's fgte for TrackContribution.
        /// </summary>
        private enum ContributionKind
        {
            Minimum = 0,
            MinContent = 1,
            MaxContent = 2,
            LimitedContribution = 3,
            TrackContribution = 4,
        }

        /// <summary>
        /// Admits items whose span on the context axis equals lineIndex and none of whose tracks on
        /// that axis is flexible (dtgn).
        /// </summary>
        internal sealed class LineRule
        {
            public int lineIndex;
            public TableLayout.TrackSizer.CellSizeContext context;

            internal bool MatchesLineIndex(xmy item)
            {
                if ((this.context.axis == (ushort)0 ? item.fujl().cxsx() : item.fujn().cxsx()) == this.lineIndex)
                {
                    vbi[] vbiArray = item.fujr(this.context.axis);
                    Func<vbi, bool> predicate;
                    if ((predicate = TableLayout.TrackSizer.SizingRules.fixedFilterB) == null)
                        predicate = TableLayout.TrackSizer.SizingRules.fixedFilterB = new Func<vbi, bool>(TableLayout.TrackSizer.SizingRules.Instance.IsNotFrozen);
                    return ((IEnumerable<vbi>)vbiArray).All<vbi>(predicate);
                }
                return false;
            }
        }
    }

    private sealed class SizeHolder
    {
        public fkq size;
    }
}
