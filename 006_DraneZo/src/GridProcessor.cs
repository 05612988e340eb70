/*
 * Lays out body elements in a grid of TrackNode cells and streams each finished row to a batch
 * sink. ExpandRows places an element as a CellGroup in the row at rowIndex and fills the other
 * cells it spans with placeholders. After SetContext, Commit notifies neighbours, stamps the
 * cursor on that row and writes it. After the last pending row, the whole grid goes to the target
 * and the state resets; Close throws if rows remain.
 */
using System;
using System.Collections.Generic;

internal sealed class GridProcessor : ProcessorBase
{
    private bool firstRow = true;

    private int columnCount;

    /// <summary>
    /// Set by SetContext and cleared after each WriteRow, so every Commit needs a fresh SetContext
    /// first.
    /// </summary>
    private CursorState2 cursor;

    private int rowIndex;

    private List<List<TrackNode>> rows;

    private List<TrackNode> lastRow;

    private IBatchSink sink;

    /// <summary>
    /// columnCount is fixed here and sizes every row list. When efkg() is true, a NullRenderer is
    /// used as the sink instead of a SurfaceRenderer.
    /// </summary>
    internal GridProcessor(CellValue result) : base(result)
    {
        columnCount = result.efjs();
        if (result.efkg())
        {
            sink = new NullRenderer();
        }
        else
        {
            sink = new SurfaceRenderer(result);
        }
        Reset();
    }

    private void Reset()
    {
        rows = new List<List<TrackNode>>();
        rowIndex = 0;
    }

    internal override void ExpandRows(BodyElement element)
    {
        // Adds rows until the list reaches rowIndex plus the element's row span from gotu(). Each
        // new row is padded with columnCount nulls so later indexing by column is valid.
        for (int i = rows.Count; i < rowIndex + element.gotu(); i++)
        {
            List<TrackNode> newRow = new List<TrackNode>(columnCount);
            for (int j = 0; j < columnCount; j++)
            {
                newRow.Add(null);
            }
            rows.Add(newRow);
        }
        // gotq() is one-based, so gotq() of 3 lands in column 2.
        int column = element.gotq() - 1;
        CellGroup group = new CellGroup(element, column);
        List<TrackNode> row = rows[rowIndex];
        if (row.Count > column)
        {
            row[column] = group;
        }
        // If the column span from gots() would run past the end of the row, gott is given the
        // remaining width before gots() sizes the node arrays. With 5 columns, column 3 and span
        // 4, 3 + 4 > 5, so 2 is passed.
        if (element.gots() + column > row.Count)
        {
            element.gott(row.Count - column);
        }
        TrackNode[] nodes = new TrackNode[element.gots()];
        nodes[0] = group;
        for (int k = 1; k < element.gots(); k++)
        {
            TrackNode node = new TrackNode(group, k, 0);
            row[column + k] = node;
            nodes[k] = node;
        }
        group.cqeu(nodes);
        // Each further spanned row gets a placeholder in every covered column, tagged with column
        // offset m and row offset l. The group receives one node array per row.
        for (int l = 1; l < element.gotu(); l++)
        {
            row = rows[rowIndex + l];
            nodes = new TrackNode[element.gots()];
            for (int m = 0; m < element.gots(); m++)
            {
                TrackNode spanned = new TrackNode(group, m, l);
                row[column + m] = spanned;
                nodes[m] = spanned;
            }
            group.cqeu(nodes);
        }
    }

    private static void SetFlagForAll(int flag, List<TrackNode> row)
    {
        IValueSlot<TrackNode> iterator = new ListIterator<TrackNode>(row);
        while (iterator.HasValue()) iterator.GetValue().SetFlag(flag);
    }

    internal override void SetContext(CursorState2 x) { cursor = x; }

    internal override void Commit()
    {
        if (rowIndex > 0)
        {
            if (cursor.__n00a939a232bb77249df6a129() != 9)
            {
                NotifierFactory.fxtq(cursor.bpcf().fbql()).__na8c27bb680aad5d7dd5ac091(this, cursor.bpcv(), true, cursor.bpce());
            }
        }
        if (rowIndex < rows.Count - 1)
        {
            if (cursor.__n241cb17b5fd14cff1138a314() != 9)
            {
                NotifierFactory.fxtq(cursor.bpcf().fbql()).__na8c27bb680aad5d7dd5ac091(this, cursor.bpcv(), false, cursor.bpce());
            }
        }
        if (rows.Count > 0)
        {
            IValueCell<TrackNode> iterator = new ListIterator<TrackNode>(rows[rowIndex]);
            // Cells that are still null are skipped here; WriteRow fills them with ChartLayer2
            // cells next.
            while (iterator.HasValue()) { var node = iterator.GetValue(); if (node != null) node.SetState(cursor); }
            WriteRow(cursor);
        }
    }

    internal override void Finish(RenderTarget target) { WriteRow(target); }

    private void WriteRow(ResultSink target)
    {
        List<TrackNode> row = rows[rowIndex];
        lastRow = row;
        for (int i = 0; i < columnCount; i++)
        {
            if (row[i] == null)
            {
                row[i] = new ChartLayer2(cpxw, cursor, i);
            }
        }
        sink.WriteBatch(row, target);
        if (firstRow)
        {
            SetFlagForAll(TrackNode.RowAxis, row);
            firstRow = false;
        }
        // For an element spanning two rows, the first write moves rowIndex to 1. The second write
        // is the last row, so it delivers the whole row list and resets to an empty list.
        if (rowIndex == rows.Count - 1)
        {
            target.__nb9373dbcd05598c09da692dd().cmca(rows);
            Reset();
        }
        else
        {
            rowIndex++;
        }
        cursor = null;
    }

    internal override void Begin(RenderTarget target)
    {
        firstRow = true;
        sink.__nea4ceea5a568b703c6a924e6(target);
    }

    /// <summary>
    /// Pending rows mean some spanned row was never written, so closing then throws. Otherwise the
    /// last written row, whose cells WriteRow has already filled, gets the ColumnAxis flag before
    /// the sink commits.
    /// </summary>
    internal override void Close()
    {
        if (rows.Count > 0)
        {
            throw new InvalidStateException2(StringTable5.Lookup(-843835371));
        }
        if (lastRow != null)
        {
            SetFlagForAll(TrackNode.ColumnAxis, lastRow);
        }
        sink.Commit();
    }

    internal override void Flush() { sink.Rollback(); }
}
