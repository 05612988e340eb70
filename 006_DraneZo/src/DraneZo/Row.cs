/*
 * Keeps one table row's cells and row-level defaults, and turns them into measured heights and
 * drawing operators for a page. ApplyTableDefaults layers table, column, row and cell settings
 * onto each cell. MeasureCells lays out every cell to fill contentHeight and totalHeight, and it
 * can raise MinRowHeight on rows that a cell spans. RenderOnPage measures the row first and then
 * decides whether the row fits or must move to a new page. When the row is drawn, it appends
 * background and cell operators to the shared operators list and moves the caller's Y position
 * down by the measured height. WriteXml and ReadXml store the row settings and cells as a Row
 * element.
 */
using DraneZo.Operators;
using DraneZo.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
  /// <summary>
  /// Represents a row in the <see cref="T:DraneZo.Table">Table.</see>
  /// </summary>
  /// <remarks>
  /// A row consists of up to the maximum number of cells in the table, <see cref="P:DraneZo.Row.Cells" /> and
  /// other row settings such as <see cref="P:DraneZo.Row.BackgroundColor" />,
  /// <see cref="P:DraneZo.Row.MinRowHeight" />,
  /// <see cref="P:DraneZo.Row.FixedRowHeight" />,
  /// <see cref="P:DraneZo.Row.DefaultCellPadding" />.
  /// </remarks>
  public sealed class Row : ICloneable
  {
    /// <summary>
    /// Null until RenderOnPage finishes with this row; then it holds the Y position just below the
    /// row.
    /// </summary>
    internal double? RemainingHeight;
    /// <summary>
    /// Read directly where a test is needed, because the property getter creates an empty state on
    /// every read.
    /// </summary>
    private TextState defaultCellTextState;
    /// <summary>
    /// Tallest cell content from the last MeasureCells call, without the border width; RenderOnPage
    /// passes it to every cell it draws.
    /// </summary>
    private double contentHeight;
    private Color backgroundColor;
    private BorderInfo border;
    /// <summary>
    /// Number of leading cells that RenderOnPage draws. It is reset to Cells.Count before each
    /// render, and BreakVertically may lower it.
    /// </summary>
    private int cellCount;
    private Cells cells;
    private BorderInfo defaultCellBorder;
    private double minRowHeight;
    private double fixedRowHeight;
    /// <summary>
    /// contentHeight plus the vertical border width of the last cell that MeasureCells laid out.
    /// </summary>
    private double totalHeight;
    private bool isInNewPage;
    private bool isRowBroken;
    private bool needsPageBreak;
    /// <summary>
    /// Sum of the drawn cells' widths, reset to zero at the start of each non-cloned render.
    /// </summary>
    private double cumulativeWidth;
    private MarginInfo defaultCellPadding;
    private VerticalAlignment verticalAlignment;
    /// <summary>
    /// Drawing operators collected for this row. RenderOnPage appends to it, and rows that a
    /// spanning cell forces to be redrawn have it cleared.
    /// </summary>
    private List<Operator> operators;

    /// <summary>
    /// Initializes row with empty cells collection.
    /// </summary>
    public Row()
    {
      // Color.Empty means no row background is drawn and no BackgroundColor attribute is written.
      this.BackgroundColor = Color.Empty;
      this.Cells = new Cells();
      this.SetOperators(new List<Operator>());
    }

    internal void ApplyTableDefaults(Table table)
    {
      // Text states are applied from the table default, then the column, then the row, and finally
      // the cell's own state, so the cell's own settings are applied last.
      for (int index = 0; index < this.Cells.Count; ++index)
      {
        Cell cell = this.Cells[index];
        cell.ApplyTextState(table.DefaultCellTextState);
        // A column text state is skipped for cells marked as overridden by a fragment.
        if (table.GetColumnTextStates() != null && table.GetColumnTextStates()[index] != null && !cell.IsOverrideByFragment)
          cell.ApplyTextState(table.GetColumnTextStates()[index]);
        if (this.defaultCellTextState != null)
          cell.ApplyTextState(this.DefaultCellTextState);
        cell.ApplyTextState(cell.DefaultCellTextState);
        // An inherited border is used only when the cell has none, and the row default comes
        // before the table default.
        if (cell.Border == null)
        {
          if (this.DefaultCellBorder != null)
            cell.Border = this.DefaultCellBorder;
          else if (table.DefaultCellBorder != null)
            cell.Border = table.DefaultCellBorder;
        }
        if (this.Border != null)
        {
          // Cloning first matters because the cell may now share the default border object.
          // Without the clone, writing row sides into it would also change every other cell using
          // that default.
          cell.Border = cell.Border != null ? cell.Border.Clone() as BorderInfo : new BorderInfo();
          // The row's top and bottom go to every cell, while its left side goes only to the first
          // cell and its right side only to the last.
          if (index == 0 && this.Border.Left != null)
            cell.Border.Left = this.Border.Left;
          cell.Border.Top = this.Border.Top;
          cell.Border.Bottom = this.Border.Bottom;
          if (index == this.Cells.Count - 1 && this.Border.Right != null)
            cell.Border.Right = this.Border.Right;
        }
        // Row padding takes precedence over table padding, and neither replaces a margin the cell
        // already has.
        if (this.DefaultCellPadding != null && cell.Margin == null)
          cell.Margin = this.DefaultCellPadding;
        if (table.DefaultCellPadding != null && cell.Margin == null)
          cell.Margin = table.DefaultCellPadding;
      }
    }

    /// <summary>
    /// Returns cell i-1 and, if that cell is anchored, sets its ColSpan to the count of anchored
    /// cells walking left plus the first non-anchored one. For example, with i=4, cells 3 and 2
    /// anchored and cell 1 not, the count reaches 3. Requires i of at least 1.
    /// </summary>
    private Cell GetSpanningCell(int i)
    {
      int num = 0;
      Cell index = this.Cells[i - 1];
      if (index.IsAnchored())
      {
        for (int index1 = i - 1; index1 >= 0; --index1)
        {
          ++num;
          if (!this.Cells[index1].IsAnchored())
            break;
        }
        index.ColSpan = num;
      }
      return index;
    }

    /// <summary>
    /// Adjusts edge and repeated flags at a column break. A repeated, unanchored, single-column
    /// first cell not yet marked as a left edge gets left-edge marks on itself and on the spanning
    /// cell. The spanning cell then loses its repeated flag and, if it spans more than one column,
    /// is marked as a right edge.
    /// </summary>
    private void MarkBreakBoundary(int i)
    {
      Cell cell1 = this.Cells[0];
      Cell cell2 = this.GetSpanningCell(i);
      if (!cell1.IsLeftEdge() && cell1.IsRepeated() && (!cell1.IsAnchored() && cell1.ColSpan == 1))
      {
        cell1.SetLeftEdge(true);
        cell2.SetLeftEdge(true);
      }
      if (!cell2.IsRepeated())
        return;
      cell2.SetRepeated(false);
      if (cell2.ColSpan <= 1)
        return;
      cell2.SetRightEdge(true);
    }

    /// <summary>
    /// Only for vertically broken tables. Column widths are summed against the height argument, and
    /// cellCount is cut at the first column that would pass it. For example, with a limit of 300,
    /// no repeating columns and widths 100, 150 and 120, the sum reaches 370 at index 2, so only
    /// two cells are drawn.
    /// </summary>
    private void BreakVertically(Table table, double height)
    {
      if (table.Broken != TableBroken.Vertical && table.Broken != TableBroken.VerticalInSamePage)
        return;
      // Columns that the row has fewer cells than the table for are skipped after the repeating
      // columns, so the cell index maps onto the right table column.
      int columnOffset = table.GetColumnCount() - this.GetCellCount();
      double num2 = 0.0;
      for (int index1 = 0; index1 <= this.Cells.Count; ++index1)
      {
        int index2 = index1 >= table.RepeatingColumnsCount ? index1 + columnOffset : index1;
        double height1 = table.GetColumnWidth(index2);
        if (num2 + height1 > height && index1 > 0)
        {
          double height2 = table.GetRepeatingColumnsWidth();
          // If the first non-repeating column alone cannot fit beside the repeating columns, it is
          // shrunk to the space left instead of cutting the row there.
          if (height1 > height - height2 && index1 == table.RepeatingColumnsCount)
          {
            table.GetColumnWidthValues()[index2] = height - height2;
            this.Cells[index1].SetWidth(table.GetColumnWidthValues()[index2]);
            num2 += table.GetColumnWidthValues()[index2];
          }
          else
          {
            this.SetCellCount(index1);
            this.MarkBreakBoundary(index1);
            // When the cut falls inside a colspan, the anchored cells after it are blanked to a
            // single space, and the cell before the next unanchored one gets the part of the span
            // that remains.
            if (index1 >= this.Cells.Count || !this.Cells[index1].IsAnchored())
              break;
            for (int index3 = index1; index3 < this.Cells.Count; ++index3)
            {
              if (this.Cells[index3].IsAnchored())
              {
                this.Cells[index3].Paragraphs.Clear();
                this.Cells[index3].Paragraphs.Add(new DraneZo.Text.TextFragment(' '.ToString()));
              }
              else
              {
                this.Cells[index3 - 1].ColSpan = index3 - index1;
                if (this.Cells[index1].ColSpan == 1 && index3 - 1 == index1)
                {
                  this.Cells[index1].SetLeftEdge(true);
                  break;
                }
                break;
              }
            }
            // The cell at the cut is unanchored so that it starts its own span on the next
            // horizontal section.
            this.Cells[index1].SetAnchored(false);
            return;
          }
        }
        else
        {
          // The first unanchored cell after an anchored run closes a span, so the boundary flags
          // are set there as well.
          if (index1 != this.Cells.Count && !this.Cells[index1].IsAnchored() && (index1 > 0 && this.Cells[index1 - 1].IsAnchored()))
            this.MarkBreakBoundary(index1);
          num2 += height1;
        }
      }
    }

    /// <summary>
    /// Returns true for a row with no cells.
    /// </summary>
    private bool AreAllCellsContinued()
    {
      bool flag = true;
      foreach (Cell cell in this.Cells)
      {
        if (!cell.IsContinued())
          flag &= false;
      }
      return flag;
    }

    /// <summary>
    /// Clears keep-with-next on HTML fragments in the cell and, by recursion, in every cell of
    /// nested tables; other paragraph types are left unchanged.
    /// </summary>
    private void ResetKeepWithNext(Cell pCell)
    {
      foreach (BaseParagraph paragraph in pCell.Paragraphs)
      {
        BaseParagraph baseParagraph = paragraph;
        if (baseParagraph is HtmlFragment)
        {
          (baseParagraph as HtmlFragment).SetKeptWithNext(false);
          continue;
        }
        if (baseParagraph is Table)
        {
          foreach (Row row in (baseParagraph as Table).Rows)
          {
            foreach (Cell cell in row.Cells)
              this.ResetKeepWithNext(cell);
          }
        }
      }
    }

    /// <summary>
    /// Returns true when the row fitted. A false result with newRowPos changed tells the caller to
    /// restart at an earlier row. cloned=true skips emitting operators but still advances
    /// pRowPositionY.
    /// </summary>
    internal bool RenderOnPage(
      Table pTable,
      ref double pRowPositionY,
      ref double pCellXPosition,
      bool cloned,
      double pMaximalYPosition,
      double pMarginBottom,
      Page pPage,
      ref int newRowPos)
    {
      // The page start position is given relative to the bottom margin, the same frame
      // MeasureCells uses.
      pPage.SetStartPositionY(pRowPositionY - pMarginBottom);
      bool isOverflowing = this.MeasureCells(pTable, pPage, pRowPositionY, pMarginBottom, pTable.Rows.IndexOf(this));
      // In landscape the page width serves as the vertical extent.
      double num1 = pPage.PageInfo.IsLandscape ? pPage.PageInfo.Width : pPage.PageInfo.Height;
      // True only when the row starts exactly at the top of the content area. An overflowing row
      // there is drawn anyway, because moving it to a fresh page could not help.
      this.SetNeedsPageBreak(pRowPositionY == num1 - pPage.PageInfo.Margin.Top - pTable.Margin.Top);
      if (isOverflowing && !this.NeedsPageBreak())
      {
        if (this.IsRowBroken)
        {
          // A breakable row whose cells are all continuations returns false without drawing
          // anything.
          if (this.AreAllCellsContinued())
            return false;
        }
        else
        {
          // Space left on a fresh page after the table's border width, absolute top and bottom
          // margin; a negative value means no row could ever fit.
          double pMarginBottom1 = Table.GetVerticalBorderWidth(pTable.Border) + pTable.GetAbsoluteTop() + pTable.Margin.Bottom;
          double num2 = pPage.PageInfo.PureHeight - pMarginBottom1;
          if (num2 < 0.0)
            throw new Exception("Not enough space to print rows");
          // A clone is measured so that this row's cell layouts from the current page stay intact.
          // Repeating header rows are counted in its bottom margin.
          Row row2 = this.Clone() as Row;
          pPage.SetMeasuringOnNewPage(true);
          pPage.SetStartPositionY(num2);
          this.SetNeedsPageBreak(row2.MeasureCells(pTable, pPage, num1 - pPage.PageInfo.Margin.Top - pMarginBottom1 - pTable.Margin.Top, pPage.PageInfo.Margin.Bottom + pTable.GetRepeatingRowsHeight(), pTable.Rows.IndexOf(this)));
          pPage.SetMeasuringOnNewPage(false);
          if (this.NeedsPageBreak())
          {
            // Even on a new page the row overflows. If any continued cell still has content, the
            // row returns true early without emitting operators.
            foreach (Cell cell in row2.Cells)
            {
              if (cell.IsContinued() && cell.Paragraphs.Count > 0)
                return true;
            }
          }
          else
          {
            // The row will fit on the next page, so keep-with-next is cleared in its overflowing
            // cells.
            foreach (Cell pCell in this.Cells)
            {
              if (pCell.IsOverflowing())
                this.ResetKeepWithNext(pCell);
            }
          }
          int num4 = pTable.Rows.IndexOf(this);
          int? nullable = new int?();
          foreach (Cell cell in this.Cells)
          {
            // Finds the earliest row where an overflowing, anchored, row-spanning cell begins. For
            // example, at row index 5 a RowSpan of 3 gives row 3, and the smallest such value is
            // kept.
            if (cell.IsOverflowing() && cell.RowSpan > 1 && cell.IsAnchored())
            {
              int num3 = num4 - cell.RowSpan + 1;
              if (nullable.HasValue)
              {
                int num5 = num3;
                int? num6 = nullable;
                if (!(num5 < num6.GetValueOrDefault() & num6.HasValue))
                  continue;
              }
              nullable = new int?(num3);
            }
          }
          if (nullable.HasValue)
          {
            // Operators already built for those earlier rows are dropped so that they can be
            // redrawn together with this row.
            for (int index = nullable.Value; index < num4; ++index)
              pTable.Rows[index].GetOperators().Clear();
            newRowPos = nullable.Value;
          }
          if (!this.NeedsPageBreak())
            return false;
        }
      }
      if (!cloned)
      {
        // BreakVertically may then lower the count, so only the cells before the cut get
        // rectangles and operators.
        this.SetCellCount(this.Cells.Count);
        this.BreakVertically(pTable, pMaximalYPosition);
        List<Operator> rowOperators = new List<Operator>();
        this.SetCumulativeWidth(0.0);
        for (int index = 0; index < this.GetCellCount(); ++index)
        {
          Cell cell = this.Cells[index];
          // Each cell's rectangle starts where the previous one ended, and pCellXPosition is
          // advanced for the caller.
          cell.ComputeRectangle(pCellXPosition, pRowPositionY, this, pTable, index, this.contentHeight);
          pCellXPosition = pCellXPosition + cell.Width;
          this.SetCumulativeWidth(this.GetCumulativeWidth() + cell.Width);
          List<Operator> cellOperators = new List<Operator>();
          double radius = 0.0;
          if (pTable.Border != null)
            radius = pTable.Border.RoundedBorderRadius;
          // Cell backgrounds go into rowOperators ahead of all cell content, while repeated cells
          // get a background only.
          cell.DrawBackground(rowOperators, radius);
          if (!cell.IsRepeated())
          {
            cellOperators.AddRange((IEnumerable<Operator>) cell.BuildOperators(pTable, pPage, this.contentHeight, this.IsRowBroken || cell.IsOverflowing()));
            rowOperators.AddRange((IEnumerable<Operator>) cellOperators);
          }
        }
        if (this.BackgroundColor != Color.Empty && this.Cells.Count > 0)
        {
          Cell firstCell = this.Cells[0];
          Cell lastCell = this.Cells[this.GetCellCount() - 1];
          // The row background spans from the first cell's left edge to the last drawn cell's
          // right edge. It goes into the row's list before rowOperators is appended, so cell
          // backgrounds and content paint over it.
          Table.DrawBackground(new Point(firstCell.GetRectangle().LLX, firstCell.GetRectangle().URY), lastCell.GetRectangle().URX - firstCell.GetRectangle().LLX, firstCell.GetRectangle().LLY - firstCell.GetRectangle().URY, this.BackgroundColor, this.GetOperators(), CornerPosition.None, 0.0);
        }
        this.GetOperators().AddRange((IEnumerable<Operator>) rowOperators);
      }
      // Advances by totalHeight from MeasureCells, or from the clone's measurement when this row
      // was cloned.
      pRowPositionY = pRowPositionY - this.GetTotalHeight();
      this.RemainingHeight = new double?(pRowPositionY);
      return !isOverflowing;
    }

    /// <summary>
    /// Used when a fixed row height is smaller than the cell content. For a cell whose only
    /// paragraph is a table, every nested row's FixedRowHeight is multiplied by FixedRowHeight
    /// divided by the content height. For example, 40 over 80 halves them, while nested rows with a
    /// FixedRowHeight of 0 stay 0.
    /// </summary>
    private void ScaleNestedTable(Cell cell)
    {
      if (cell.Paragraphs.Count == 1 && cell.Paragraphs[0] is Table)
      {
        double num = this.FixedRowHeight / cell.GetContentHeight();
        foreach (Row row in (cell.Paragraphs[0] as Table).Rows)
          row.FixedRowHeight *= num;
      }
    }

    /// <summary>
    /// Measuring updates the cell layouts and contentHeight, and it may raise MinRowHeight on rows
    /// covered by spanning cells.
    /// </summary>
    internal double CalculateHeight(
      Table pTable,
      Page pPage,
      double pMargin,
      double pMarginBottom)
    {
      this.MeasureCells(pTable, pPage, pMargin, pMarginBottom, pTable.Rows.IndexOf(this));
      return this.GetTotalHeight();
    }

    /// <summary>
    /// Lays out every cell between pMargin (top Y) and pMarginBottom, where num is the row's index
    /// in the table. Returns true when any cell overflowed or a fixed height does not fit above the
    /// bottom.
    /// </summary>
    private bool MeasureCells(Table pTable, Page pPage, double pMargin, double pMarginBottom, int num)
    {
      double num1 = 0.0;
      this.contentHeight = 0.0;
      bool flag = false;
      for (int index1 = 0; index1 < this.Cells.Count; ++index1)
      {
        Cell cell = this.Cells[index1];
        if (cell != null && cell.Margin != null)
        {
          // Cell margins at least as large as the page's usable height are reset to zero in place.
          if (cell.Margin.Top >= pPage.PageInfo.PureHeight)
            cell.Margin.Top = 0.0;
          if (cell.Margin.Bottom >= pPage.PageInfo.PureHeight)
            cell.Margin.Bottom = 0.0;
        }
        if (cell.IsRepeated())
        {
          // Repeated cells are not laid out. A single-row or anchored one takes the largest
          // content height among itself and the cells to its left.
          if (cell.RowSpan == 1 || cell.IsAnchored())
          {
            for (int index2 = index1; index2 >= 0; --index2)
            {
              if (this.Cells[index2].GetContentHeight() > cell.GetContentHeight())
                cell.SetContentHeight(this.Cells[index2].GetContentHeight());
            }
            continue;
          }
        }
        // Cells are laid out unless they are anchored, span more than one row with RowSpan equal
        // to num+1, and span more than one column with ColSpan-1 equal to their index.
        if (cell.RowSpan <= 1 || cell.RowSpan != num + 1 || (cell.ColSpan <= 1 || cell.ColSpan - 1 != index1) || !cell.IsAnchored())
        {
          // Overwritten for each measured cell, so totalHeight uses the border width of the last
          // cell laid out.
          num1 = Table.GetVerticalBorderWidth(cell.Border);
          double num2;
          double num3 = 0.0;
          double num4 = 0.0;
          if (cell.Border != null)
          {
            num3 = Table.GetBorderSideWidth(cell.Border.Left);
            num4 = Table.GetBorderSideWidth(cell.Border.Right);
          }
          num2 = cell.Width;
          if (cell.ColSpan > 1)
          {
            // A spanning cell sits at the end of its span, so the widths of the ColSpan-1 cells to
            // its left are added. For example, a cell at index 3 with ColSpan 3 adds cells 2 and
            // 1.
            for (int index2 = index1 - 1; index2 > index1 - cell.ColSpan; --index2)
            {
              if (index2 >= 0)
                num2 += this.Cells[index2].Width;
            }
          }
          cell.SetRectangle(new Rectangle(num3, pMarginBottom, num2 - num4, pMargin, true));
          flag |= cell.TryLayout(pTable, pPage, pMarginBottom, pMargin, this.FixedRowHeight != 0.0);
          if (this.FixedRowHeight != 0.0)
          {
            // With a fixed height, the content height ignores the cells' measured heights, and
            // taller cells are clamped to it.
            this.contentHeight = this.FixedRowHeight - num1;
            if (pMargin - this.FixedRowHeight < pMarginBottom)
              flag = true;
            if (cell.GetContentHeight() > this.FixedRowHeight)
            {
              this.ScaleNestedTable(cell);
              cell.SetContentHeight(this.contentHeight);
            }
          }
          else
          {
            if (cell.RowSpan > 1 && !cell.IsAnchored())
            {
              // An unanchored multi-row cell spreads its height evenly as a minimum over the rows
              // it covers. For example, a content height of 90 with RowSpan 3 raises each of those
              // rows to at least 30.
              for (int index2 = num; index2 < num + cell.RowSpan; ++index2)
              {
                if (index2 >= 0 && index2 < pTable.Rows.Count && cell.GetContentHeight() / (double) cell.RowSpan > pTable.Rows[index2].MinRowHeight)
                  pTable.Rows[index2].MinRowHeight = cell.GetContentHeight() / (double) cell.RowSpan;
              }
            }
            if (cell.GetContentHeight() > this.contentHeight)
            {
              if (cell.RowSpan == 1)
              {
                this.contentHeight = cell.GetContentHeight();
              }
              else
              {
                // A multi-row cell does not raise this row's content directly; it raises
                // MinRowHeight on the row at index num.
                double num5 = cell.GetContentHeight() / (double) cell.RowSpan;
                pTable.Rows[num].MinRowHeight = num5 > this.MinRowHeight ? num5 : this.MinRowHeight;
              }
            }
            // MinRowHeight is the lower bound on the content height.
            this.contentHeight = this.MinRowHeight > this.contentHeight ? this.MinRowHeight : this.contentHeight;
          }
        }
      }
      this.SetTotalHeight(this.contentHeight + num1);
      return flag;
    }

    /// <summary>Creates a new object that is a copy of the current instance.</summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public object Clone()
    {
      // Cells, borders and padding are cloned. The text state and the existing Operator objects
      // are shared by reference. Heights and other layout results are not copied, so the clone has
      // to be measured on its own.
      Row row = new Row();
      foreach (Cell cell in this.Cells)
        row.Cells.Add(cell.Clone() as Cell);
      if (this.DefaultCellBorder != null)
        row.DefaultCellBorder = this.DefaultCellBorder.Clone() as BorderInfo;
      row.BackgroundColor = this.BackgroundColor;
      if (this.Border != null)
        row.Border = this.Border.Clone() as BorderInfo;
      row.SetCellCount(this.GetCellCount());
      row.MinRowHeight = this.MinRowHeight;
      row.FixedRowHeight = this.FixedRowHeight;
      row.IsInNewPage = this.IsInNewPage;
      row.IsRowBroken = this.IsRowBroken;
      // Reading the property here creates an empty state on the source row when none was set.
      row.DefaultCellTextState = this.DefaultCellTextState;
      row.SetOperators(new List<Operator>());
      row.GetOperators().AddRange((IEnumerable<Operator>) this.GetOperators());
      if (this.DefaultCellPadding != null)
        row.DefaultCellPadding = this.DefaultCellPadding.Clone() as MarginInfo;
      return (object) row;
    }

    /// <summary>
    /// Attributes are written only when they differ from their defaults. Numbers and booleans are
    /// formatted with the current culture, which ReadXml's Convert calls also use.
    /// </summary>
    internal void WriteXml(XmlTextWriter writer)
    {
      writer.WriteStartElement("Row");
      if (this.BackgroundColor != Color.Empty)
        writer.WriteAttributeString("BackgroundColor", this.BackgroundColor.ToString());
      if (this.MinRowHeight != 0.0)
        writer.WriteAttributeString("MinRowHeight", this.MinRowHeight.ToString());
      if (this.IsInNewPage)
        writer.WriteAttributeString("IsInNewPage", this.IsInNewPage.ToString());
      if (this.IsRowBroken)
        writer.WriteAttributeString("IsRowBroken", this.IsRowBroken.ToString());
      if (this.FixedRowHeight != 0.0)
        writer.WriteAttributeString("FixedRowHeight", this.FixedRowHeight.ToString());
      if (this.DefaultCellPadding != null && !this.DefaultCellPadding.IsEmpty())
      {
        writer.WriteStartElement("DefaultCellPadding");
        this.DefaultCellPadding.WriteNonZeroAttributes(writer);
        writer.WriteEndElement();
      }
      if (this.DefaultCellBorder != null)
      {
        writer.WriteStartElement("DefaultCellBorder");
        this.DefaultCellBorder.WriteXml(writer);
        writer.WriteEndElement();
      }
      if (this.Border != null)
      {
        writer.WriteStartElement("Border");
        this.Border.WriteXml(writer);
        writer.WriteEndElement();
      }
      // The getter never returns null, so this element is written for every row.
      if (this.DefaultCellTextState != null)
        this.DefaultCellTextState.WriteXml(writer, "DefaultCellTextState");
      foreach (Cell cell in this.Cells)
        cell.WriteXml(writer);
      writer.WriteEndElement();
    }

    /// <summary>
    /// Reads the Row element's attributes, then child elements until the Row end tag. Unknown
    /// attributes and elements are ignored.
    /// </summary>
    internal void ReadXml(XmlReader reader)
    {
      for (int attributeIndex = 0; attributeIndex < reader.AttributeCount; ++attributeIndex)
      {
        reader.MoveToAttribute(attributeIndex);
        string name = reader.Name;
        // The nested tests match one attribute name each.
        if (!(name == "BackgroundColor"))
        {
          if (!(name == "MinRowHeight"))
          {
            if (!(name == "IsInNewPage"))
            {
              if (!(name == "IsRowBroken"))
              {
                if (name == "FixedRowHeight")
                  this.FixedRowHeight = Convert.ToDouble(reader.Value);
              }
              else
                this.IsRowBroken = Convert.ToBoolean(reader.Value);
            }
            else
              this.IsInNewPage = Convert.ToBoolean(reader.Value);
          }
          else
            this.MinRowHeight = Convert.ToDouble(reader.Value);
        }
        else
          this.BackgroundColor = Color.Parse(reader.Value);
      }
      // After a nested reader has moved the reader forward, skipRead makes the loop look at the
      // current node again instead of calling Read and passing over it.
      bool skipRead = false;
      while (skipRead || reader.Read())
      {
        skipRead = false;
        switch (reader.NodeType)
        {
          case XmlNodeType.Element:
            string name = reader.Name;
            if (!(name == "Cell"))
            {
              if (!(name == "Border"))
              {
                if (!(name == "DefaultCellBorder"))
                {
                  if (!(name == "DefaultCellPadding"))
                  {
                    if (name == "DefaultCellTextState")
                    {
                      this.DefaultCellTextState = new TextState();
                      this.DefaultCellTextState.ReadXml(reader);
                      skipRead = true;
                      continue;
                    }
                    continue;
                  }
                  this.DefaultCellPadding = new MarginInfo();
                  this.DefaultCellPadding.ReadAttributes(reader);
                  skipRead = true;
                  continue;
                }
                this.DefaultCellBorder = new BorderInfo();
                this.DefaultCellBorder.ReadXml(reader);
                skipRead = true;
                continue;
              }
              this.Border = new BorderInfo();
              this.Border.ReadXml(reader);
              skipRead = true;
              continue;
            }
            // Cells are appended in document order, which sets their column index.
            Cell cell = new Cell();
            cell.ReadXml(reader);
            this.Cells.Add(cell);
            skipRead = true;
            continue;
          case XmlNodeType.EndElement:
            // Only the Row end tag stops reading; other end tags, such as those of child elements,
            // are passed over.
            if (reader.Name == "Row")
              return;
            continue;
          default:
            continue;
        }
      }
    }

    /// <summary>Background color of the table row</summary>
    /// <value>The color.</value>
    /// <remarks>To make Row's background visible, you should set BackgroundColor for <see cref="T:DraneZo.Row" />.</remarks>
    public Color BackgroundColor
    {
      get => this.backgroundColor;
      set => this.backgroundColor = value;
    }

    /// <summary>Border of Row</summary>
    /// <value>The border.</value>
    /// <remarks>To make <see cref="T:DraneZo.Cell">Row's</see> border visible, you should set
    /// <see cref="P:DraneZo.Row.Border" /> for
    /// <see cref="T:DraneZo.BorderInfo">Table's</see> border.</remarks>
    public BorderInfo Border
    {
      get => this.border;
      set => this.border = value;
    }

    /// <summary>
    /// Number of leading cells drawn by RenderOnPage; it may be smaller than Cells.Count after a
    /// vertical break.
    /// </summary>
    internal int GetCellCount() => this.cellCount;

    internal void SetCellCount(int value) => this.cellCount = value;

    /// <summary>Cells that make up the current row</summary>
    /// <value><see cref="P:DraneZo.Row.Cells" /> collection.</value>
    public Cells Cells
    {
      get => this.cells;
      set => this.cells = value;
    }

    /// <summary>Represents <see cref="P:DraneZo.Row.Border">Border</see> for all
    /// <see cref="P:DraneZo.Row.Cells">Cells</see> in row</summary>
    /// <value>The border.</value>
    public BorderInfo DefaultCellBorder
    {
      get => this.defaultCellBorder;
      set => this.defaultCellBorder = value;
    }

    /// <summary>
    /// Represents the <see cref="P:DraneZo.Table.MinRowHeight">MinRowHeight</see> for current row
    /// </summary>
    /// <value>MinRow Height</value>
    public double MinRowHeight
    {
      get => this.minRowHeight;
      set => this.minRowHeight = value;
    }

    /// <summary>
    /// Gets or sets the fixed height of the <see cref="T:DraneZo.Row" />. Value of property is height
    /// </summary>
    public double FixedRowHeight
    {
      get => this.fixedRowHeight;
      set => this.fixedRowHeight = value;
    }

    internal double GetTotalHeight() => this.totalHeight;

    internal void SetTotalHeight(double value) => this.totalHeight = value;

    /// <summary>Indicates whether current row will be on new page</summary>
    /// <value><c>true</c> if [new page]; otherwise, <c>false</c>.</value>
    public bool IsInNewPage
    {
      get => this.isInNewPage;
      set => this.isInNewPage = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether <see cref="T:DraneZo.Row" /> is can be broken. Default is  <c>false</c>.
    /// </summary>
    /// <remarks>
    /// This property being set to true allows to avoid special errors that may occur while printing big tables with big cell fonts.
    /// </remarks>
    public bool IsRowBroken
    {
      get => this.isRowBroken;
      set => this.isRowBroken = value;
    }

    /// <summary>
    /// Set only inside RenderOnPage, during each call.
    /// </summary>
    internal bool NeedsPageBreak() => this.needsPageBreak;

    private void SetNeedsPageBreak(bool value) => this.needsPageBreak = value;

    internal double GetCumulativeWidth() => this.cumulativeWidth;

    internal void SetCumulativeWidth(double value) => this.cumulativeWidth = value;

    /// <summary>
    /// Represents a <see cref="T:DraneZo.Text.TextState">TextState</see> for
    /// <see cref="T:DraneZo.Font">Font</see> and other text properties.
    /// </summary>
    /// <value>The default state of the cell text.</value>
    /// <remarks>Use DefaultCellTextState to specify font of the text in Row's cells. The text state will be
    /// inherited by all cells in the row, but won't override text state already specified in the cell or
    /// <see cref="T:DraneZo.Table">Table</see>
    /// .</remarks>
    public TextState DefaultCellTextState
    {
      // Creates and keeps an empty state on first read, so this getter never returns null.
      get
      {
        if (this.defaultCellTextState == null)
          this.defaultCellTextState = new TextState();
        return this.defaultCellTextState;
      }
      set => this.defaultCellTextState = value;
    }

    /// <summary>
    /// Represents the <see cref="P:DraneZo.MarginInfo.Bottom">Bottom</see> and
    /// <see cref="P:DraneZo.MarginInfo.Top">Top</see> that define margins for all cells in row
    /// </summary>
    /// <value>Margin</value>
    public MarginInfo DefaultCellPadding
    {
      get => this.defaultCellPadding;
      set => this.defaultCellPadding = value;
    }

    /// <summary>
    /// Gets or sets the vertical alignment of the content in the cell.
    /// If element has lower VerticalAlignment than its cell, then the cell setting is used for element</summary>
    /// <value><see cref="T:DraneZo.VerticalAlignment">VerticalAlignment</see>.</value>
    public VerticalAlignment VerticalAlignment
    {
      get => this.verticalAlignment;
      set => this.verticalAlignment = value;
    }

    internal List<Operator> GetOperators() => this.operators;

    private void SetOperators(List<Operator> value) => this.operators = value;
  }
}
