/*
 * Holds one table row: its cells, row-level defaults and the layout state produced while placing
 * the row on a page. ApplyTableDefaults pushes text state, borders and padding down into the
 * cells. IsBreakNeeded, reached through MeasureHeight or LayoutRow, sizes every cell and stores
 * the tallest height in _calculatedHeight and the layout height. LayoutRow then uses those values
 * to decide on a page break, may trim the row to fewer columns for vertical breaking, and appends
 * the drawing operators to the row's shared operator list. WriteXml and ReadXml store and restore
 * the row's settings and cells.
 */
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Xml;
namespace DraneZo
{
	/// <summary>
	/// A row in the PDF Table.
	/// </summary>
	public sealed class Row : ICloneable
	{
		/// <summary>
		/// Set at the end of LayoutRow to the y position just below this row, which is yIndent
		/// minus the layout height.
		/// </summary>
		internal double? CurrentY;

		private TextState _defaultCellTextState;

		/// <summary>
		/// Tallest cell content height found by the last IsBreakNeeded call, not counting vertical
		/// border width; LayoutRow passes it to each cell when positioning.
		/// </summary>
		private double _calculatedHeight;

		private Color _backgroundColor;

		private BorderInfo _border;

		/// <summary>
		/// Number of cells actually laid out; ReduceColumns can lower it below _cells.Count when
		/// the table breaks vertically.
		/// </summary>
		private int _cellCount;

		private Cells _cells;

		private BorderInfo _defaultCellBorder;

		private double _minRowHeight;

		private double _fixedRowHeight;

		/// <summary>
		/// Content height plus the vertical border width of the last cell measured; this is the
		/// amount LayoutRow moves yIndent down.
		/// </summary>
		private double _layoutHeight;

		private bool _inNewPage;

		private bool _rowBroken;

		private bool _atPageTop;

		private double _currentWidth;

		private MarginInfo _defaultCellPadding;

		private VerticalAlignment _verticalAlignment;

		/// <summary>
		/// Drawing operators for this row; LayoutRow appends to it, and LayoutRow clears it on
		/// earlier rows that must be laid out again.
		/// </summary>
		private List<Operator> _operators;

		/// <summary>
		/// Instantiates the empty row.
		/// </summary>
		public Row()
		{
			BackgroundColor = Color.Empty;
			_cells = new Cells();
			SetOperators(new List<Operator>());
		}

		/// <summary>
		/// Later steps win: the text state comes from the table default, then the column state
		/// (unless a fragment overrides the cell), then the row default. Borders and padding use
		/// the row default first and fall back to the table default only while the cell has none.
		/// </summary>
		internal void ApplyTableDefaults(Table table)
		{
			for (int i = 0; i < _cells.Count; i++)
			{
				Cell cell = _cells[i];
				cell.SetDefaultTextState(table.DefaultCellTextState);
				if (table.GetColumnTextStates() != null)
				{
					if (table.GetColumnTextStates()[i] != null && !cell.IsOverrideByFragment)
					{
						cell.SetDefaultTextState(table.GetColumnTextStates()[i]);
					}
				}
				// Checks the field, not the property, because the property getter would create an
				// empty TextState and apply it.
				if (_defaultCellTextState != null)
				{
					cell.SetDefaultTextState(DefaultCellTextState);
				}
				cell.SetDefaultTextState(cell.DefaultCellTextState);
				if (cell.Border == null)
				{
					if (DefaultCellBorder != null)
					{
						cell.Border = DefaultCellBorder;
					}
					else if (table.DefaultCellBorder != null)
					{
						cell.Border = table.DefaultCellBorder;
					}
				}
				// A row border replaces the top and bottom of every cell, the left of the first
				// cell only and the right of the last cell only; the cell's border is swapped for
				// a clone or a new BorderInfo before these sides are set.
				if (Border != null)
				{
					if (cell.Border == null)
					{
						cell.Border = new BorderInfo();
					}
					else
					{
						cell.Border = (cell.Border.Clone() as BorderInfo);
					}
					if (i == 0 && Border.Left != null)
					{
						cell.Border.Left = Border.Left;
					}
					cell.Border.Top = Border.Top;
					cell.Border.Bottom = Border.Bottom;
					if (i == _cells.Count - 1 && Border.Right != null)
					{
						cell.Border.Right = Border.Right;
					}
				}
				if (DefaultCellPadding != null && cell.Margin == null)
				{
					cell.Margin = DefaultCellPadding;
				}
				if (table.DefaultCellPadding != null && cell.Margin == null)
				{
					cell.Margin = table.DefaultCellPadding;
				}
			}
		}

		/// <summary>
		/// Starts from the cell just before the cut and, if that cell is seen, counts back through
		/// the seen cells and includes the first unseen one. Example: col 3 with cells 2 and 1 seen
		/// and cell 0 unseen gives ColSpan 3; if all are seen, the count equals col.
		/// </summary>
		private Cell GetLastSeenCell(int col)
		{
			int num = 0;
			Cell cell = _cells[col - 1];
			if (cell.IsSeen())
			{
				for (int num2 = col - 1; num2 >= 0; num2--)
				{
					num++;
					if (!_cells[num2].IsSeen())
					{
						break;
					}
				}
				cell.ColSpan = num;
			}
			return cell;
		}

		/// <summary>
		/// Marks the first cell and the cell before the cut as part starts when the first cell is
		/// an unspanned merged cell that is not yet seen. It then unmerges the cell before the cut
		/// so it draws on its own.
		/// </summary>
		private void ProcessBrokenRow(int col)
		{
			Cell cell = _cells[0];
			Cell lastSeenCell = GetLastSeenCell(col);
			if (!cell.IsPartStart() && cell.IsMerged() && !cell.IsSeen() && cell.ColSpan == 1)
			{
				cell.SetPartStart(true);
				lastSeenCell.SetPartStart(true);
			}
			if (lastSeenCell.IsMerged())
			{
				lastSeenCell.SetMerged(false);
				if (lastSeenCell.ColSpan > 1)
				{
					lastSeenCell.SetBordersDrawn(true);
				}
			}
		}

		/// <summary>
		/// Cuts the row at the first column that would overflow the available width. Only the two
		/// vertical break modes do this; every other mode keeps all cells.
		/// </summary>
		private void ReduceColumns(Table table, double width)
		{
			if (table.Broken != TableBroken.Vertical && table.Broken != TableBroken.VerticalInSamePage)
			{
				return;
			}
			// Offset that shifts non-repeating cells onto the table's columns. Example: max 5
			// cells, 3 in this row and 1 repeating column means cell 1 reads column 3.
			int num = table.GetMaxCellCount() - GetCellCount();
			double num2 = 0.0;
			int i;
			for (i = 0; i <= _cells.Count; i++)
			{
				int num3 = (i < table.RepeatingColumnsCount) ? i : (i + num);
				double num4 = table.GetColumnWidth(num3);
				// The first column is never cut, so at least one cell always stays.
				if (num2 + num4 > width && i > 0)
				{
					double num5 = table.GetRepeatingColumnsWidth();
					// If the first column after the repeating ones is too wide even on its own, it
					// is narrowed to the space left beside the repeating columns and kept instead
					// of cutting the row there.
					if (num4 > width - num5 && i == table.RepeatingColumnsCount)
					{
						table.GetColumnWidths()[num3] = width - num5;
						_cells[i].SetWidth(table.GetColumnWidths()[num3]);
						num2 += table.GetColumnWidths()[num3];
						continue;
					}
					SetCellCount(i);
					ProcessBrokenRow(i);
					// When the cut falls inside a span, the following seen cells get a single
					// space, and the last of them gets a ColSpan covering the run.
					if (i >= _cells.Count || !_cells[i].IsSeen())
					{
						break;
					}
					for (int j = i; j < _cells.Count; j++)
					{
						if (!_cells[j].IsSeen())
						{
							_cells[j - 1].ColSpan = j - i;
							if (_cells[i].ColSpan == 1 && j - 1 == i)
							{
								_cells[i].SetPartStart(true);
							}
							break;
						}
						_cells[j].Paragraphs.Clear();
						_cells[j].Paragraphs.Add(new TextFragment(' '.ToString()));
					}
					_cells[i].SetOverrideByFragment(false);
					break;
				}
				// An unseen cell that follows a seen one before the cut is also handled as a span
				// boundary.
				if (i != _cells.Count && !_cells[i].IsSeen() && i > 0 && _cells[i - 1].IsSeen())
				{
					ProcessBrokenRow(i);
				}
				num2 += num4;
			}
		}

		/// <summary>
		/// Returns true for a row with no cells.
		/// </summary>
		private bool AreAllCellsProcessed()
		{
			bool result = true;
			foreach (Cell cell in _cells)
			{
				if (!cell.IsProcessed())
				{
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// Turns off attachment display on HTML fragments, going into the cells of nested tables at
		/// any depth.
		/// </summary>
		private void HideAttachments(Cell cell)
		{
			foreach (BaseParagraph paragraph in cell.Paragraphs)
			{
				if (paragraph is HtmlFragment)
				{
					(paragraph as HtmlFragment).SetShowAttachments(false);
					continue;
				}
				if (paragraph is Table)
				{
					foreach (Row row in (paragraph as Table).Rows)
					{
						foreach (Cell innerCell in row.Cells)
						{
							HideAttachments(innerCell);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns false when the row should move to the next page, and otherwise lays it out here.
		/// It returns !flag after layout, so a row that is split across pages also returns false.
		/// When isSavingState is true, only yIndent and CurrentY are updated.
		/// </summary>
		internal bool LayoutRow(Table table, ref double yIndent, ref double xIndent, bool isSavingState, double width, double bottomlimit, Page page, ref int firstRow)
		{
			page.SetRoomForNote(yIndent - bottomlimit);
			int col;
			Cell cell;
			bool flag = IsBreakNeeded(table, page, yIndent, bottomlimit, table.Rows.IndexOf(this));
			// Page height in layout terms: in landscape the page width serves as the height.
			double num = page.PageInfo.IsLandscape ? page.PageInfo.Width : page.PageInfo.Height;
			// Example: height 842, top margin 72 and table top margin 0 mean the row is at the top
			// when yIndent is 770.
			SetAtPageTop(yIndent == num - page.PageInfo.Margin.Top - table.Margin.Top);
			if (flag && !IsAtPageTop())
			{
				if (IsRowBroken)
				{
					if (AreAllCellsProcessed())
					{
						return false;
					}
				}
				else
				{
					// Measures the row again as if it started on a fresh page. After this,
					// IsAtPageTop means the row still needs a break even on an empty page.
					double num2 = Table.GetVerticalBorderWidth(table.Border) + table.GetAbsoluteTop() + table.Margin.Bottom;
					double bottomlimit2 = page.PageInfo.PureHeight - num2;
					// A negative value means the table's borders and margins leave no room on any
					// page.
					if (bottomlimit2 < 0.0)
					{
						throw new Exception(StringTable5.Lookup(-844443660));
					}
					Row rowClone = Clone() as Row;
					page.SetNotesToAttachments(true);
					page.SetRoomForNote(bottomlimit2);
					SetAtPageTop(rowClone.IsBreakNeeded(table, page, num - page.PageInfo.Margin.Top - num2 - table.Margin.Top, page.PageInfo.Margin.Bottom + table.GetRepeatingRowsHeight(), table.Rows.IndexOf(this)));
					page.SetNotesToAttachments(false);
					if (IsAtPageTop())
					{
						foreach (Cell cell2 in rowClone.Cells)
						{
							if (cell2.IsProcessed())
							{
								// The row cannot fit on any page; returning true lets it be drawn
								// here if any processed cell of the clone has content.
								if (cell2.Paragraphs.Count <= 0)
								{
									continue;
								}
								return true;
							}
						}
					}
					else
					{
						foreach (Cell cell3 in _cells)
						{
							if (cell3.IsBrokenAbove())
							{
								HideAttachments(cell3);
							}
						}
					}
					// Finds the earliest row where a seen row-spanning cell that was broken above
					// begins. Those rows lose their operators, and firstRow points back to them so
					// they are laid out again on the next page.
					int num3 = table.Rows.IndexOf(this);
					int? num4 = null;
					foreach (Cell cell4 in _cells)
					{
						if (!cell4.IsBrokenAbove() || cell4.RowSpan <= 1 || !cell4.IsSeen())
						{
							continue;
						}
						// Start row of the span. Example: current row 5 with RowSpan 3 starts at
						// row 3; the smallest start is kept.
						int num5 = num3 - cell4.RowSpan + 1;
						if (num4.HasValue)
						{
							int? num6 = num4;
							if (num5 >= num6.GetValueOrDefault() && num6.HasValue)
							{
								continue;
							}
						}
						num4 = num5;
					}
					if (num4.HasValue)
					{
						for (int i = num4.Value; i < num3; i++)
						{
							table.Rows[i].GetOperators().Clear();
						}
						firstRow = num4.Value;
					}
					// The row fits on a fresh page, so it moves there.
					if (!IsAtPageTop())
					{
						return false;
					}
				}
			}
			if (!isSavingState)
			{
				// All cells are restored before ReduceColumns, which can cut the row again for
				// this page width.
				SetCellCount(_cells.Count);
				ReduceColumns(table, width);
				List<Operator> list = new List<Operator>();
				SetCurrentWidth(0.0);
				for (col = 0; col < GetCellCount(); col++)
				{
					cell = _cells[col];
					cell.Pos(xIndent, yIndent, this, table, col, _calculatedHeight);
					xIndent += cell.Width;
					SetCurrentWidth(GetCurrentWidth() + cell.Width);
					List<Operator> collection = new List<Operator>();
					double num7 = 0.0;
					if (table.Border != null)
					{
						num7 = table.Border.RoundedBorderRadius;
					}
					cell.PushFigOpersWithoutHref(list, num7);
					if (!cell.IsMerged())
					{
						// Merged cells add figure operators only; content is collected from
						// unmerged cells.
						collection.AddRange(cell.CollectOpsAndSetWidth(table, page, _calculatedHeight, IsRowBroken || cell.IsBrokenAbove()));
						list.AddRange(collection);
					}
				}
				// The background runs from the first cell's left edge to the right edge of the
				// last laid-out cell. It is added before the cell operators so the cells draw over
				// it.
				if (BackgroundColor != Color.Empty && _cells.Count > 0)
				{
					Cell cell5 = _cells[0];
					Cell cell6 = _cells[GetCellCount() - 1];
					Table.DrawBackground(new Point(cell5.GetRect().LowerLeftX, cell5.GetRect().UpperRightY), cell6.GetRect().UpperRightX - cell5.GetRect().LowerLeftX, cell5.GetRect().LowerLeftY - cell5.GetRect().UpperRightY, BackgroundColor, GetOperators(), default(FillMode3), 0.0);
				}
				GetOperators().AddRange(list);
			}
			yIndent = yIndent - GetLayoutHeight();
			CurrentY = yIndent;
			return !flag;
		}

		/// <summary>
		/// Scales every row of a nested table that is a cell's only paragraph by fixed height
		/// divided by measured height. Example: fixed 20 and measured 40 halve each nested
		/// FixedRowHeight; rows with 0 stay 0.
		/// </summary>
		private void FitFixedRowHeightTable(Cell cell)
		{
			if (cell.Paragraphs.Count != 1 || !(cell.Paragraphs[0] is Table))
			{
				return;
			}
			double num = FixedRowHeight / cell.GetCalculatedHeight();
			foreach (Row row in (cell.Paragraphs[0] as Table).Rows)
			{
				row.FixedRowHeight *= num;
			}
		}

		/// <summary>
		/// Runs IsBreakNeeded only for its side effects and drops its break result.
		/// </summary>
		internal double MeasureHeight(Table table, Page page, double height, double bottomlimit)
		{
			IsBreakNeeded(table, page, height, bottomlimit, table.Rows.IndexOf(this));
			return GetLayoutHeight();
		}

		/// <summary>
		/// Sizes each cell from bottomlimit up to height and returns true if any cell or the fixed
		/// height passes below bottomlimit. It can raise MinRowHeight on this row and on later rows
		/// spanned by a cell.
		/// </summary>
		private bool IsBreakNeeded(Table table, Page page, double height, double bottomlimit, int currentRow)
		{
			double num = 0.0;
			_calculatedHeight = 0.0;
			bool result = false;
			for (int i = 0; i < _cells.Count; i++)
			{
				Cell cell = _cells[i];
				if (cell != null && cell.Margin != null)
				{
					// Margins as tall as the printable page height are reset to 0 so the cell can
					// fit.
					if (cell.Margin.Top >= page.PageInfo.PureHeight)
					{
						cell.Margin.Top = 0.0;
					}
					if (cell.Margin.Bottom >= page.PageInfo.PureHeight)
					{
						cell.Margin.Bottom = 0.0;
					}
				}
				// Merged cells are not drawn; they take the largest calculated height among the
				// cells at or before them.
				if (cell.IsMerged() && (cell.RowSpan == 1 || cell.IsSeen()))
				{
					for (int num2 = i; num2 >= 0; num2--)
					{
						if (_cells[num2].GetCalculatedHeight() > cell.GetCalculatedHeight())
						{
							cell.SetCalculatedHeight(_cells[num2].GetCalculatedHeight());
						}
					}
					continue;
				}
				if (cell.RowSpan > 1 && cell.RowSpan == currentRow + 1 && cell.ColSpan > 1 && cell.ColSpan - 1 == i && cell.IsSeen())
				{
					continue;
				}
				num = Table.GetVerticalBorderWidth(cell.Border);
				double num3 = 0.0;
				double num4 = 0.0;
				if (cell.Border != null)
				{
					num3 = Table.GetScaledLineWidth(cell.Border.Left);
					num4 = Table.GetScaledLineWidth(cell.Border.Right);
				}
				double width = cell.Width;
				if (cell.ColSpan > 1)
				{
					// A spanning cell's width includes the cells before it that it covers.
					// Example: i 4 and ColSpan 3 add cells 3 and 2.
					for (int num6 = i - 1; num6 > i - cell.ColSpan; num6--)
					{
						if (num6 >= 0)
						{
							width += _cells[num6].Width;
						}
					}
				}
				cell.SetRect(new Rectangle(num3, bottomlimit, width - num4, height, true));
				result |= cell.Draw(table, page, bottomlimit, height, FixedRowHeight != 0.0);
				if (FixedRowHeight != 0.0)
				{
					// A fixed height overrides the measured content; the border width is taken off
					// because it is added back in the layout height.
					_calculatedHeight = FixedRowHeight - num;
					if (height - FixedRowHeight < bottomlimit)
					{
						result = true;
					}
					if (cell.GetCalculatedHeight() > FixedRowHeight)
					{
						FitFixedRowHeightTable(cell);
						cell.SetCalculatedHeight(_calculatedHeight);
					}
				}
				else
				{
					if (cell.RowSpan > 1 && !cell.IsSeen())
					{
						// The span's height is shared evenly. Example: height 60 over RowSpan 3
						// makes each of the three rows at least 20 high.
						for (int j = currentRow; j < currentRow + cell.RowSpan; j++)
						{
							if (j >= 0 && j < table.Rows.Count && cell.GetCalculatedHeight() / (double)cell.RowSpan > table.Rows[j].MinRowHeight)
							{
								table.Rows[j].MinRowHeight = cell.GetCalculatedHeight() / (double)cell.RowSpan;
							}
						}
					}
					if (cell.GetCalculatedHeight() > _calculatedHeight)
					{
						if (cell.RowSpan == 1)
						{
							_calculatedHeight = cell.GetCalculatedHeight();
						}
						else
						{
							double num7 = cell.GetCalculatedHeight() / (double)cell.RowSpan;
							table.Rows[currentRow].MinRowHeight = ((num7 > MinRowHeight) ? num7 : MinRowHeight);
						}
					}
					_calculatedHeight = ((MinRowHeight > _calculatedHeight) ? MinRowHeight : _calculatedHeight);
				}
			}
			SetLayoutHeight(_calculatedHeight + num);
			return result;
		}

		/// <summary>
		/// Clones the row.
		/// </summary>
		public object Clone()
		{
			Row row = new Row();
			foreach (Cell cell in _cells)
			{
				row._cells.Add(cell.Clone() as Cell);
			}
			if (DefaultCellBorder != null)
			{
				row.DefaultCellBorder = (DefaultCellBorder.Clone() as BorderInfo);
			}
			row.BackgroundColor = BackgroundColor;
			if (Border != null)
			{
				row.Border = (Border.Clone() as BorderInfo);
			}
			row.SetCellCount(GetCellCount());
			row.MinRowHeight = MinRowHeight;
			row.FixedRowHeight = FixedRowHeight;
			row.IsInNewPage = IsInNewPage;
			row.IsRowBroken = IsRowBroken;
			row.DefaultCellTextState = DefaultCellTextState;
			row.SetOperators(new List<Operator>());
			row.GetOperators().AddRange(GetOperators());
			if (DefaultCellPadding != null)
			{
				row.DefaultCellPadding = (DefaultCellPadding.Clone() as MarginInfo);
			}
			return row;
		}

		/// <summary>
		/// Writes attributes only for values that differ from the defaults. Child elements come in
		/// a fixed order: padding (only if not empty), cell border, row border, text state, then
		/// each cell.
		/// </summary>
		internal void WriteXml(XmlTextWriter xtr)
		{
			xtr.WriteStartElement(StringTable5.Lookup(-844767397));
			if (BackgroundColor != Color.Empty)
			{
				xtr.WriteAttributeString(StringTable5.Lookup(-845046378), BackgroundColor.ToString());
			}
			if (MinRowHeight != 0.0)
			{
				xtr.WriteAttributeString(StringTable5.Lookup(-844443736), MinRowHeight.ToString());
			}
			if (IsInNewPage)
			{
				xtr.WriteAttributeString(StringTable5.Lookup(-844175007), IsInNewPage.ToString());
			}
			if (IsRowBroken)
			{
				xtr.WriteAttributeString(StringTable5.Lookup(-844445627), IsRowBroken.ToString());
			}
			if (FixedRowHeight != 0.0)
			{
				xtr.WriteAttributeString(StringTable5.Lookup(-844445613), FixedRowHeight.ToString());
			}
			if (DefaultCellPadding != null && !DefaultCellPadding.IsEmpty())
			{
				xtr.WriteStartElement(StringTable5.Lookup(-844445586));
				DefaultCellPadding.WriteNonZeroAttributes(xtr);
				xtr.WriteEndElement();
			}
			if (DefaultCellBorder != null)
			{
				xtr.WriteStartElement(StringTable5.Lookup(-844445691));
				DefaultCellBorder.WriteXml(xtr);
				xtr.WriteEndElement();
			}
			if (Border != null)
			{
				xtr.WriteStartElement(StringTable5.Lookup(-844740035));
				Border.WriteXml(xtr);
				xtr.WriteEndElement();
			}
			if (DefaultCellTextState != null)
			{
				DefaultCellTextState.WriteXml(xtr, StringTable5.Lookup(-844174444));
			}
			foreach (Cell cell in _cells)
			{
				cell.WriteToXmlForRow(xtr);
			}
			xtr.WriteEndElement();
		}

		/// <summary>
		/// Reads the row's attributes first, then child elements until the row's end element.
		/// </summary>
		internal void ReadXml(XmlReader xtr)
		{
			for (int i = 0; i < xtr.AttributeCount; i++)
			{
				xtr.MoveToAttribute(i);
				string name = xtr.Name;
				if (name == StringTable5.Lookup(-845046378))
				{
					BackgroundColor = Color.Parse(xtr.Value);
				}
				else if (name == StringTable5.Lookup(-844443736))
				{
					MinRowHeight = Convert.ToDouble(xtr.Value);
				}
				else if (name == StringTable5.Lookup(-844175007))
				{
					IsInNewPage = Convert.ToBoolean(xtr.Value);
				}
				else if (name == StringTable5.Lookup(-844445627))
				{
					IsRowBroken = Convert.ToBoolean(xtr.Value);
				}
				else if (name == StringTable5.Lookup(-844445613))
				{
					FixedRowHeight = Convert.ToDouble(xtr.Value);
				}
			}
			bool flag = false;
			while (flag || xtr.Read())
			{
				flag = false;
				switch (xtr.NodeType)
				{
				case XmlNodeType.EndElement:
					if (xtr.Name == StringTable5.Lookup(-844767397))
					{
						return;
					}
					break;
				case XmlNodeType.Element:
				{
					string name = xtr.Name;
					if (name == StringTable5.Lookup(-844767391))
					{
						Cell item = new Cell();
						item.ReadFromXmlForRow(xtr);
						_cells.Add(item);
						// The child reader has already moved on, so the next pass inspects the
						// current node without calling Read again.
						flag = true;
					}
					else if (name == StringTable5.Lookup(-844740035))
					{
						Border = new BorderInfo();
						Border.ReadXml(xtr);
						flag = true;
					}
					else if (name == StringTable5.Lookup(-844445691))
					{
						DefaultCellBorder = new BorderInfo();
						DefaultCellBorder.ReadXml(xtr);
						flag = true;
					}
					else if (name == StringTable5.Lookup(-844445586))
					{
						DefaultCellPadding = new MarginInfo();
						DefaultCellPadding.ReadXmlAttributes(xtr);
						flag = true;
					}
					else if (name == StringTable5.Lookup(-844174444))
					{
						DefaultCellTextState = new TextState();
						DefaultCellTextState.ReadXml(xtr);
						flag = true;
					}
					break;
				}
				case XmlNodeType.Text:
					PdfUtilities.IgnoreMessage(xtr.Value);
					break;
				}
			}
		}

		/// <summary>
		/// Color for the Background
		/// </summary>
		public Color BackgroundColor
		{
			get
			{
				return _backgroundColor;
			}
			set
			{
				_backgroundColor = value;
			}
		}

		/// <summary>
		/// Border around the row
		/// </summary>
		public BorderInfo Border
		{
			get
			{
				return _border;
			}
			set
			{
				_border = value;
			}
		}

		internal int GetCellCount()
		{
			return _cellCount;
		}

		internal void SetCellCount(int value)
		{
			_cellCount = value;
		}

		/// <summary>
		/// Cell objects
		/// </summary>
		public Cells Cells
		{
			get
			{
				return _cells;
			}
			set
			{
				_cells = value;
			}
		}

		/// <summary>
		/// Cell borders of the row
		/// </summary>
		public BorderInfo DefaultCellBorder
		{
			get
			{
				return _defaultCellBorder;
			}
			set
			{
				_defaultCellBorder = value;
			}
		}

		/// <summary>
		/// Set minimal row height
		/// </summary>
		public double MinRowHeight
		{
			get
			{
				return _minRowHeight;
			}
			set
			{
				_minRowHeight = value;
			}
		}

		/// <summary>
		/// Set fixed row height
		/// </summary>
		public double FixedRowHeight
		{
			get
			{
				return _fixedRowHeight;
			}
			set
			{
				_fixedRowHeight = value;
			}
		}

		internal double GetLayoutHeight()
		{
			return _layoutHeight;
		}

		internal void SetLayoutHeight(double value)
		{
			_layoutHeight = value;
		}

		public bool IsInNewPage
		{
			get
			{
				return _inNewPage;
			}
			set
			{
				_inNewPage = value;
			}
		}

		public bool IsRowBroken
		{
			get
			{
				return _rowBroken;
			}
			set
			{
				_rowBroken = value;
			}
		}

		internal bool IsAtPageTop()
		{
			return _atPageTop;
		}

		private void SetAtPageTop(bool value)
		{
			_atPageTop = value;
		}

		internal double GetCurrentWidth()
		{
			return _currentWidth;
		}

		internal void SetCurrentWidth(double value)
		{
			_currentWidth = value;
		}

		/// <summary>
		/// Default Text properties of the cell
		/// </summary>
		public TextState DefaultCellTextState
		{
			// Lazily creates an empty TextState, so reading this property never returns null.
			get
			{
				if (_defaultCellTextState == null)
				{
					_defaultCellTextState = new TextState();
				}
				return _defaultCellTextState;
			}
			set
			{
				_defaultCellTextState = value;
			}
		}

		/// <summary>
		/// Default cell padding
		/// </summary>
		public MarginInfo DefaultCellPadding
		{
			get
			{
				return _defaultCellPadding;
			}
			set
			{
				_defaultCellPadding = value;
			}
		}

		/// <summary>
		/// Default cell vertical alignment.
		/// </summary>
		public VerticalAlignment VerticalAlignment
		{
			get
			{
				return _verticalAlignment;
			}
			set
			{
				_verticalAlignment = value;
			}
		}

		internal List<Operator> GetOperators()
		{
			return _operators;
		}

		private void SetOperators(List<Operator> operators)
		{
			_operators = operators;
		}
	}
}
