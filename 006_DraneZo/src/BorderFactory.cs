using System;
using System.Collections.Generic;
using DraneZo;
using AbsorbedTable = DraneZo.Text.AbsorbedTable;
using AbsorbedRow = DraneZo.Text.AbsorbedRow;
using AbsorbedCell = DraneZo.Text.AbsorbedCell;
using TextFragment = DraneZo.Text.TextFragment;

/// <summary>
/// Turns detected table layouts into AbsorbedTable, AbsorbedRow, AbsorbedCell and TextFragment
/// objects, including cell borders.
/// </summary>
internal sealed class BorderFactory
{
    #region Methods

    /// <summary>
    /// Converts internal table layout to public AbsorbedTable.
    /// </summary>
    /// <param name="tableInternal">Internal table object.</param>
    /// <returns>Converted AbsorbedTable object.</returns>
    private static AbsorbedTable Convert(Command tableInternal)
    {
        AbsorbedTable table = new AbsorbedTable(new List<AbsorbedRow>());

        // The rectangle is built from the max corner first and the min corner second, with the
        // final flag set.
        table.BBox = new Rectangle(tableInternal.XMax, tableInternal.YMax, tableInternal.XMin, tableInternal.YMin, true);
        table.PageNumber = tableInternal.Grid.Owner.GetPageNumber();

        for (int j = 0; j < tableInternal.Groups.Count; ++j)
        {
            RouteGroup table_row = (RouteGroup)tableInternal.Groups.Get(j);
            // An anchored group is skipped only while the table has no rows, so leading anchored
            // groups are dropped and later ones kept.
            if (!table_row.IsAnchored || table.RowList.Count != 0)
            {
                table.AddRow(Convert(table_row));
            }
        }

        return table;
    }

    /// <summary>
    /// Converts internal row type to public AbsorbedRow.
    /// </summary>
    /// <param name="rowInternal">Internal row object.</param>
    /// <returns>Converted AbsorbedRow object.</returns>
    private static AbsorbedRow Convert(RouteGroup rowInternal)
    {
        AbsorbedRow row = new AbsorbedRow(new List<AbsorbedCell>());
        row.BBox = new Rectangle(rowInternal.XMax, rowInternal.YMax, rowInternal.XMin, rowInternal.YMin, true);

        for (int j = 0; j < rowInternal.Stops.Count; ++j)
        {
            ChartNode cell = (ChartNode)rowInternal.Stops.Get(j);

            // Fixed stops are not turned into cells, so a row's cell count can be lower than its
            // stop count.
            if (!cell.IsFixed)
            {
                row.AddCell(Convert(cell));
            }
        }

        return row;
    }

    /// <summary>
    /// Converts internal cell type to public AbsorbedCell.
    /// </summary>
    /// <param name="cellInternal">Internal cell object.</param>
    /// <returns>Converted AbsorbedCell object.</returns>
    /// <remarks>
    /// Rectangle location for diff in this cell literals is incorrect because it should 
    /// be calculated in full markup coordinate space.
    /// </remarks>
    private static AbsorbedCell Convert(ChartNode cellInternal)
    {
        int i, j, k;

        AbsorbedCell cell = new AbsorbedCell(
            new Rectangle(cellInternal.XMax, cellInternal.YMax, cellInternal.XMin, cellInternal.YMin, true),
            cellInternal.Weight, GetBorderInfo(cellInternal));

        // Words are added in entry, then label, then word order, so the fragment order follows the
        // layout order.
        for (i = 0; i < cellInternal.Entries.Count; i++)
        {
            Cluster par = (Cluster)cellInternal.Entries.Get(i);
            for (j = 0; j < par.Labels.Count; j++)
            {
                LabelGroup line = (LabelGroup)par.Labels.Get(j);
                for (k = 0; k < line.Words.Count; k++)
                {
                    WordBox tf = (WordBox)line.Words.Get(k);

                    cell.AddTextFragment(Convert(tf));
                }
            }
        }

        return cell;
    }

    /// <summary>
    /// Converts internal word type to public TextFragment.
    /// </summary>
    /// <param name="tfInternal">Internal word object.</param>
    /// <returns>Converted TextFragment object.</returns>
    private static TextFragment Convert(WordBox tfInternal)
    {
        TextFragment tf = new TextFragment(tfInternal.Text);
        tf.Rectangle = new Rectangle(tfInternal.XMax, tfInternal.YMax, tfInternal.XMin, tfInternal.YMin, true);

        // Blank words keep the default text state; synthetic or subscript words keep their text
        // but get no font size or underline.
        if (!tfInternal.IsBlank())
        {
            if (!(tfInternal.IsSynthetic || tfInternal.IsSubscript))
            {
                tf.TextState.FontSize = (float)tfInternal.GetFontSize();
                tf.TextState.Underline = FlagChecker.IsThirdGroup(tfInternal.GetPayloadLength());
            }
        }

        return tf;
    }

    /// <summary>
    /// Gets a collection of AbsorbedTables that contain all markup
    /// bounding boxes not including whitespaces.
    /// </summary>
    /// <param name="doc">Internal document exporter.</param>
    /// <returns>Absorbed tables for the whole document.</returns>
    public static System.Collections.Generic.List<AbsorbedTable> ProduceMarkupBounds(ExcelPageExporter doc)
    {
        int i, j;

        SlideShowHost dt = doc.GetWorkbook();

        System.Collections.Generic.List<AbsorbedTable> tables = new System.Collections.Generic.List<AbsorbedTable>();

        for (i = 0; i < dt.Session.Grids.Count; i++)
        {
            GridLayout3 artefact = (GridLayout3)dt.Session.Grids.Get(i);

            for (j = 0; j < artefact.Rows.Count; j++)
            {
                // Tables whose rows were all skipped are dropped, so the result holds only tables
                // with at least one row.
                AbsorbedTable table = Convert((Command)artefact.Rows.Get(j));
                if (table.RowList.Count != 0)
                {
                    tables.Add(table);
                }
            }
        }

        return tables;
    }

    private static GraphInfo ConvertGraphInfo(DisplaySettings gInternal)
    {
        // A missing side gives a null border for that side, not a default one.
        if (gInternal != null)
        {
            GraphInfo g = new GraphInfo();

            // The first two label characters are moved to the end before parsing, e.g. "AABBCCDD"
            // becomes "#BBCCDDAA".
            g.Color = Color.Parse("#" + gInternal.Label.Substring(2) + gInternal.Label.Substring(0, 2));
            g.LineWidth = (float)gInternal.Threshold;
            g.IsDoubled = gInternal.IsVisible;
            g.IsPageLevel = gInternal.MinValue;
            g.IsCurve = gInternal.MaxValue;

            return g;
        }

        return null;
    }

    public static BorderInfo GetBorderInfo(ChartNode cell)
    {
        BorderInfo info = new BorderInfo();

        info.Top = ConvertGraphInfo(cell.TopBorder);
        info.Right = ConvertGraphInfo(cell.RightBorder);
        info.Bottom = ConvertGraphInfo(cell.BottomBorder);
        info.Left = ConvertGraphInfo(cell.LeftBorder);

        return info;
    }

    #endregion Methods
}
