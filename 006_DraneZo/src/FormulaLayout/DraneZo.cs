/*
 * Lays out LaTeX-style matrix environments and square roots as lists of positioned boxes.
 * MatrixFormula handles a \begin command in several steps. It resolves the environment from its
 * tag, reads an array's column spec into CellInfo entries, splits the body into rows on \\ and
 * cells on &, and builds each row below the one before it, using short placeholder rules that
 * later passes stretch. Once all rows exist, it aligns columns, adds trailing rules, aligns array
 * cells, stretches horizontal rules, wraps non-array types in delimiters and recenters the block
 * vertically. SqrtFormula parses an optional degree and a braced radicand and draws a polyline
 * radical sign around them; both classes leave endIndex on the last consumed character and move
 * position.X past the result.
 */
namespace FormulaLayout
{
	using System;
	using System.Collections;
	using System.Text;

	internal sealed partial class MatrixFormula : DecoratorCommandBase
	{
		internal partial class CellInfo
		{
			/// <summary>
			/// Creates a column entry with no alignment and no vertical rules; ParseCellSpec starts
			/// each column this way and fills it in as spec characters arrive.
			/// </summary>
			internal CellInfo()
				: this(MatrixFormula.CellAlignment.None, 0)
			{
			}

			/// <summary>
			/// The rule count is the number of vertical rules LayoutRow draws before this column's
			/// cells.
			/// </summary>
			internal CellInfo(MatrixFormula.CellAlignment alignment, int verticalLineCount)
			{
				this.alignment = alignment;
				this.verticalLineCount = verticalLineCount;
			}

			/// <summary>
			/// Two entries are equal only when both the alignment and the rule count match.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (this == obj)
				{
					return true;
				}
				if (obj == null)
				{
					return false;
				}
				if (!(obj is MatrixFormula.CellInfo))
				{
					return false;
				}
				MatrixFormula.CellInfo other = (MatrixFormula.CellInfo)obj;
				if (this.alignment != other.alignment)
				{
					return false;
				}
				if (this.verticalLineCount != other.verticalLineCount)
				{
					return false;
				}
				return true;
			}

			public override int GetHashCode()
			{
				int hash = 1;
				// A None alignment contributes 0, so None with 2 rules hashes to 31 * 31 + 2 =
				// 963.
				hash = (unchecked(31 * 1) + ((this.alignment != MatrixFormula.CellAlignment.None) ? this.alignment.GetHashCode() : 0));
				return 31 * hash + this.verticalLineCount;
			}

			public override string ToString()
			{
				// Produces text such as "CellInfo [alignment=Center, vertLinesNum=1]".
				object[] parts = new object[5];
				parts[0] = "CellInfo [alignment=";
				parts[1] = this.alignment;
				parts[2] = ", vertLinesNum=";
				parts[3] = this.verticalLineCount;
				parts[4] = "]";
				return string.Concat(parts);
			}
		}

		public partial class MatrixType
		{
			/// <summary>
			/// ParseLayout adds this tag's length, minus one, to step the index onto the final
			/// character of the environment.
			/// </summary>
			public string EndTag
			{
				get
				{
					return this.endTag;
				}
			}

			/// <summary>
			/// Maps the exact begin tag, case-sensitively so vmatrix and Vmatrix differ, to its
			/// shared static instance; any other tag throws ArgumentException. Because each type
			/// exists once, ParseLayout compares types with ==.
			/// </summary>
			public static MatrixFormula.MatrixType FromTag(string startTag)
			{
				ns0.ArrayHelper.CheckNotNull(startTag, "startTag");
				MatrixFormula.MatrixType result;
				if ("\\begin{array}".Equals(startTag))
				{
					result = MatrixFormula.MatrixType.PlainArray;
				}
				else if ("\\begin{pmatrix}".Equals(startTag))
				{
					result = MatrixFormula.MatrixType.Parenthesized;
				}
				else if ("\\begin{bmatrix}".Equals(startTag))
				{
					result = MatrixFormula.MatrixType.Bracketed;
				}
				else if ("\\begin{vmatrix}".Equals(startTag))
				{
					result = MatrixFormula.MatrixType.Barred;
				}
				else
				{
					if (!"\\begin{Vmatrix}".Equals(startTag))
					{
						throw new ArgumentException("Specified matrix tag doesn't supported: " + startTag);
					}
					result = MatrixFormula.MatrixType.DoubleBarred;
				}
				return result;
			}

			/// <summary>
			/// Private, so the five instances built in the static constructor are the only ones and
			/// reference comparison between types holds.
			/// </summary>
			private MatrixType(string startTag, string endTag)
			{
				this.startTag = startTag;
				this.endTag = endTag;
			}

			static MatrixType()
			{
				MatrixFormula.MatrixType.Bracketed = new MatrixFormula.MatrixType("\\begin{bmatrix}", "\\end{bmatrix}");
				MatrixFormula.MatrixType.Parenthesized = new MatrixFormula.MatrixType("\\begin{pmatrix}", "\\end{pmatrix}");
				MatrixFormula.MatrixType.PlainArray = new MatrixFormula.MatrixType("\\begin{array}", "\\end{array}");
				MatrixFormula.MatrixType.DoubleBarred = new MatrixFormula.MatrixType("\\begin{Vmatrix}", "\\end{Vmatrix}");
				MatrixFormula.MatrixType.Barred = new MatrixFormula.MatrixType("\\begin{vmatrix}", "\\end{vmatrix}");
			}
		}

		public override bool IsBlockLevel
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Claims every \begin command; the environment name is checked later by FromTag, which
		/// throws for unknown ones.
		/// </summary>
		public override bool MatchesCommand(string command)
		{
			return "\\begin".Equals(command);
		}

		public override IList ParseLayout(string formula, ParseContext context, BoxFactory.Position position, int index)
		{
			string source = formula.Substring(index);
			string startTag = ns10.LatexTextUtils.ExtractTag(source);
			MatrixFormula.MatrixType matrixType = MatrixFormula.MatrixType.FromTag(startTag);
			// Moves index just past the first '}', the close of the \begin{...} tag.
			index += source.IndexOf('}') + 1;
			IList columns = new ArrayList();
			// Only plain arrays carry a column spec; for other types columns stays empty, so no
			// vertical rules are drawn and AlignCells is not run.
			index = this.ReadColumnSpec(index, formula, columns, matrixType);
			// The body is everything from here up to the first \end.
			string body = MatrixFormula.ExtractBody(index, formula);
			IList rows = new ArrayList();
			IDictionary cellsByRow = new Hashtable();
			IList result = new ArrayList();
			IList rowElements = new ArrayList();
			// Holds the last row or rule laid out, which the next one is placed below.
			IList previousRow = null;
			// A trailing \\ leaves an empty last segment, which adds no row because blank segments
			// only become rows when they are not last.
			string[] lines = this.SplitRows(body);
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				// Each leading \hline adds one horizontal rule and is cut off, so "\hline\hline a
				// & b" yields two rules followed by the row a & b.
				while (line.Trim().StartsWith("\\hline"))
				{
					previousRow = this.AppendHorizontalLine(position, previousRow, result);
					line = line.Substring(line.IndexOf("\\hline") + "\\hline".Length);
				}
				// A blank segment before the last becomes a placeholder row, so row indexes keep
				// matching segment indexes.
				if (line.Trim().Length == 0)
				{
					if (i < lines.Length - 1)
					{
						previousRow = this.AppendEmptyRow(rows, previousRow, i, context, position);
					}
				}
				else
				{
					this.LayoutRow(position, context, columns, rows, cellsByRow, i, rowElements, line);
				}
				// Rows are built on the baseline position.Y and only then moved so their top meets
				// the previous row's bottom.
				MatrixFormula.PlaceBelow(rowElements, previousRow);
				if (rowElements.Count != 0)
				{
					previousRow = new ArrayList(rowElements);
				}
				if (rowElements.Count != 0)
				{
					// Stretches this row's 1-unit placeholder rules to its full height.
					MatrixFormula.FitVerticalLines(rowElements);
				}
				ns10.BoxMeasure.AddAll(result, rowElements);
				rowElements.Clear();
			}
			// Column alignment must run before trailing rules and cell alignment, because both
			// read column right bounds from the rows as they then stand.
			this.AlignColumns(rows);
			bool hasTrailingLines = this.AppendTrailingVerticalLines(columns, rows, result);
			if (matrixType == MatrixFormula.MatrixType.PlainArray)
			{
				MatrixFormula.AlignCells(cellsByRow, rows, columns);
			}
			// Horizontal rules are stretched only after columns and trailing rules are placed,
			// since their length comes from the width of everything in result; delimiters come
			// after, so that width excludes them.
			bool stretched = MatrixFormula.StretchHorizontalLines(result, hasTrailingLines);
			this.AppendDelimiterRowLines(columns, rows, result);
			if (matrixType != MatrixFormula.MatrixType.PlainArray)
			{
				this.AppendMatrixDelimiters(result, position, matrixType);
			}
			// The block ends 4 units past its right edge unless a horizontal rule was stretched.
			position.X = ns10.BoxMeasure.GetBound(result, ns10.BoxMeasure.Alignment.Right) + (stretched ? 0 : 4);
			if (ns10.BoxMeasure.GetBound(result, ns10.BoxMeasure.Alignment.Baseline) != position.Y)
			{
				// A block whose baseline is off the line moves by half its height less half the
				// font size: a 40-unit block at font size 12 moves by 14.
				float offset = ns10.BoxMeasure.GetHeight(result, true) / 2f - context.GetFontSize() / 2f;
				ns10.BoxMeasure.MoveVertically(result, offset);
			}
			// Reaching \end takes the body length; adding the end tag's length minus one lands on
			// its closing brace.
			index += body.Length;
			index += matrixType.EndTag.Length - 1;
			this.endIndex = index;
			return result;
		}

		private string[] SplitRows(string body)
		{
			// Each backslash is doubled, so the two-backslash row separator becomes a pattern
			// matching two literal backslashes.
			string[] result = System.Text.RegularExpressions.Regex.Split(body, this.EscapeForRegex("\\\\"));
			return result;
		}

		private string EscapeForRegex(string text)
		{
			return text.Replace("\\", "\\\\");
		}

		/// <summary>
		/// Returns the largest cell count over all rows, or 0 when there are no rows.
		/// </summary>
		internal int MaxColumnCount(IList rows)
		{
			int max = 0;
			foreach (IList row in rows)
			{
				int count = row.Count;
				if (count > max)
				{
					max = count;
				}
			}
			return max;
		}

		/// <summary>
		/// Stores the bare cell, without its rule lines, under row then column, creating the row's
		/// table on first use; AlignCells later moves these entries.
		/// </summary>
		internal void SetCellLayout(IDictionary cellsByRow, int rowIndex, int columnIndex, IList cell)
		{
			IDictionary cells = (IDictionary)cellsByRow[rowIndex];
			if (cells == null)
			{
				cells = new Hashtable();
				cellsByRow[rowIndex] = cells;
			}
			cells[columnIndex] = cell;
		}

		/// <summary>
		/// Each of l, c and r sets the pending column's alignment and closes it; any other
		/// non-space character adds a vertical rule to the pending column. A new entry starts on
		/// the next character after a closed column, even a space. So "|c|c|" yields two centered
		/// entries with one rule each, plus a trailing None entry with one rule, which
		/// AppendTrailingVerticalLines draws as the right edge.
		/// </summary>
		internal void ParseCellSpec(string spec, IList columns)
		{
			MatrixFormula.CellInfo current = null;
			string text = spec;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (current == null)
				{
					current = new MatrixFormula.CellInfo();
					columns.Add(current);
				}
				if ('l' == c)
				{
					current.alignment = MatrixFormula.CellAlignment.Left;
					current = null;
				}
				else if ('c' == c)
				{
					current.alignment = MatrixFormula.CellAlignment.Center;
					current = null;
				}
				else if ('r' == c)
				{
					current.alignment = MatrixFormula.CellAlignment.Right;
					current = null;
				}
				else if (!char.IsWhiteSpace(c))
				{
					current.verticalLineCount++;
				}
			}
		}

		/// <summary>
		/// Reuses the row at rowIndex when it exists, otherwise inserts a new one there, then
		/// inserts the cell at columnIndex, shifting any later cells right.
		/// </summary>
		internal void InsertCell(IList rows, int rowIndex, int columnIndex, IList cell)
		{
			IList row;
			if (rowIndex < rows.Count)
			{
				row = (IList)rows[rowIndex];
			}
			else
			{
				row = new ArrayList();
				rows.Insert(rowIndex, row);
			}
			row.Insert(columnIndex, cell);
		}

		/// <summary>
		/// Both delimiters share one anchor: the block's bottom for parentheses and its top for the
		/// other types. The right one goes at the start x plus the width measured after the left
		/// one is added. PlainArray is never passed here; any type outside the four delimited ones
		/// throws.
		/// </summary>
		private void AppendMatrixDelimiters(IList elements, BoxFactory.Position position, MatrixFormula.MatrixType matrixType)
		{
			float x = position.X;
			if (matrixType == MatrixFormula.MatrixType.Parenthesized)
			{
				float bottom = ns10.BoxMeasure.GetBound(elements, ns10.BoxMeasure.Alignment.Bottom);
				DelimiterFormulaParser.AppendDelimiterByKind(elements, x, bottom, DelimiterFormulaParser.DelimiterKind.LeftParenthesis, this.boxFactory.GetFontKey());
				x += ns10.BoxMeasure.GetWidth(elements);
				DelimiterFormulaParser.AppendDelimiterByKind(elements, x, bottom, DelimiterFormulaParser.DelimiterKind.RightParenthesis, this.boxFactory.GetFontKey());
				return;
			}
			if (matrixType == MatrixFormula.MatrixType.Bracketed)
			{
				float top = ns10.BoxMeasure.GetBound(elements, ns10.BoxMeasure.Alignment.Top);
				DelimiterFormulaParser.AppendDelimiterByKind(elements, x, top, DelimiterFormulaParser.DelimiterKind.LeftBracket, this.boxFactory.GetFontKey());
				x += ns10.BoxMeasure.GetWidth(elements);
				DelimiterFormulaParser.AppendDelimiterByKind(elements, x, top, DelimiterFormulaParser.DelimiterKind.RightBracket, this.boxFactory.GetFontKey());
				return;
			}
			if (matrixType == MatrixFormula.MatrixType.Barred)
			{
				float top = ns10.BoxMeasure.GetBound(elements, ns10.BoxMeasure.Alignment.Top);
				DelimiterFormulaParser.AppendDelimiterByKind(elements, x, top, DelimiterFormulaParser.DelimiterKind.LeftBar, this.boxFactory.GetFontKey());
				x += ns10.BoxMeasure.GetWidth(elements);
				DelimiterFormulaParser.AppendDelimiterByKind(elements, x, top, DelimiterFormulaParser.DelimiterKind.RightBar, this.boxFactory.GetFontKey());
				return;
			}
			if (matrixType != MatrixFormula.MatrixType.DoubleBarred)
			{
				throw new ArgumentException("MatrixType " + matrixType + " doesn't supported");
			}
			float doubleBarTop = ns10.BoxMeasure.GetBound(elements, ns10.BoxMeasure.Alignment.Top);
			DelimiterFormulaParser.AppendDelimiterByKind(elements, x, doubleBarTop, DelimiterFormulaParser.DelimiterKind.LeftDoubleBar, this.boxFactory.GetFontKey());
			x += ns10.BoxMeasure.GetWidth(elements);
			DelimiterFormulaParser.AppendDelimiterByKind(elements, x, doubleBarTop, DelimiterFormulaParser.DelimiterKind.RightDoubleBar, this.boxFactory.GetFontKey());
		}

		/// <summary>
		/// A row made of one cell whose first element is a DelimiterSymbol gets the first column's
		/// vertical rules. They stand at column 0's smallest left bound, rise from the cell's
		/// bottom by its height, and are spaced 2 units apart.
		/// </summary>
		private void AppendDelimiterRowLines(IList columns, IList rows, IList result)
		{
			IDictionary lefts = MatrixFormula.CollectBounds(rows, ns10.BoxMeasure.Alignment.Left, MatrixFormula.BoundAxis.Column);
			IList lines = new ArrayList();
			foreach (IList row in rows)
			{
				IList firstCell = (IList)row[0];
				if (row.Count == 1 && this.elementFactory.IsOfType((ns0.FormulaElement)firstCell[0], typeof(ns0.DelimiterSymbol)))
				{
					float height = ns10.BoxMeasure.GetHeight(firstCell, true);
					float bottom = ns10.BoxMeasure.GetBound(firstCell, ns10.BoxMeasure.Alignment.Bottom);
					float x = (float)lefts[0];
					for (int i = 0; columns.Count > 0 && i < ((MatrixFormula.CellInfo)columns[0]).verticalLineCount; i++)
					{
						float[] points = new float[4];
						points[0] = x;
						points[1] = bottom;
						points[2] = x;
						points[3] = bottom + height;
						ns0.Glyph line = this.elementFactory.CreatePolyline(this.boxFactory.GetFontKey(), points);
						ns0.FormulaElement[] elements = new ns0.FormulaElement[1];
						elements[0] = line;
						lines.Add(ns10.BoxFactory.CreateBox(line.GetFontKey(), elements));
						x += 2f;
					}
				}
			}
			if (lines.Count != 0)
			{
				ns10.BoxMeasure.AddAll(result, lines);
			}
		}

		/// <summary>
		/// For each row with fewer cells than column entries, draws the rules of the entry just
		/// after its last cell. They go 10 units (8 of cell padding plus 2) right of that column's
		/// rightmost edge and span from the row's lowest bottom to its highest top. Returns whether
		/// any rule was added.
		/// </summary>
		private bool AppendTrailingVerticalLines(IList columns, IList rows, IList result)
		{
			bool appended = false;
			IDictionary bottoms = null;
			IDictionary tops = null;
			IDictionary rights = null;
			for (int i = 0; i < rows.Count; i++)
			{
				// Bounds are measured once, on the first row; the new rules go into result, not
				// rows, so the row bounds do not change.
				bottoms = ((bottoms != null) ? bottoms : MatrixFormula.CollectBounds(rows, ns10.BoxMeasure.Alignment.Bottom, MatrixFormula.BoundAxis.Row));
				tops = ((tops != null) ? tops : MatrixFormula.CollectBounds(rows, ns10.BoxMeasure.Alignment.Top, MatrixFormula.BoundAxis.Row));
				rights = ((rights != null) ? rights : MatrixFormula.CollectBounds(rows, ns10.BoxMeasure.Alignment.Right, MatrixFormula.BoundAxis.Column));
				IList row = (IList)rows[i];
				int cellCount = row.Count;
				if (cellCount < columns.Count)
				{
					float x = (float)rights[cellCount - 1] + 8f + 2f;
					float bottom = (float)bottoms[i];
					float top = (float)tops[i];
					IList lines = new ArrayList();
					for (int j = ((MatrixFormula.CellInfo)columns[cellCount]).verticalLineCount; j > 0; j--)
					{
						float[] points = new float[4];
						points[0] = x;
						points[1] = bottom;
						points[2] = x;
						points[3] = top;
						ns0.Glyph line = this.elementFactory.CreatePolyline(this.boxFactory.GetFontKey(), points);
						ns0.FormulaElement[] elements = new ns0.FormulaElement[1];
						elements[0] = line;
						lines.Add(ns10.BoxFactory.CreateBox(line.GetFontKey(), elements));
						x += 2f;
					}
					if (lines.Count != 0)
					{
						appended = true;
						ns10.BoxMeasure.AddAll(result, lines);
					}
				}
			}
			return appended;
		}

		/// <summary>
		/// Only cells recorded in cellsByRow move, according to their column's alignment; Left and
		/// None columns stay put. With a column right bound of 100 and a cell at left 60 and width
		/// 20, Right moves it by 100 + 4 - 20 - 60 = 24 and Center moves it by half that, 12.
		/// </summary>
		private static void AlignCells(IDictionary cellsByRow, IList rows, IList columns)
		{
			IDictionary rights = MatrixFormula.CollectBounds(rows, ns10.BoxMeasure.Alignment.Right, MatrixFormula.BoundAxis.Column);
			foreach (int rowIndex in cellsByRow.Keys)
			{
				IDictionary cells = (IDictionary)cellsByRow[rowIndex];
				foreach (int columnIndex in cells.Keys)
				{
					IList cell = (IList)cells[columnIndex];
					switch (((MatrixFormula.CellInfo)columns[columnIndex]).alignment)
					{
					case MatrixFormula.CellAlignment.Center:
					{
						float offset = ((float)rights[columnIndex] + 4f - ns10.BoxMeasure.GetWidth(cell) - ns10.BoxMeasure.GetBound(cell, ns10.BoxMeasure.Alignment.Left)) / 2f;
						ns10.BoxMeasure.MoveHorizontally(cell, offset);
						break;
					}
					case MatrixFormula.CellAlignment.Right:
					{
						float offset = (float)rights[columnIndex] + 4f - ns10.BoxMeasure.GetWidth(cell) - ns10.BoxMeasure.GetBound(cell, ns10.BoxMeasure.Alignment.Left);
						ns10.BoxMeasure.MoveHorizontally(cell, offset);
						break;
					}
					}
				}
			}
		}

		/// <summary>
		/// True when an element lying on the group's outer bound is a glyph whose first segment is
		/// vertical; null input gives false.
		/// </summary>
		private static bool HasVerticalLineAtBound(IList elements, ns10.BoxMeasure.Alignment bound)
		{
			if (elements != null)
			{
				float limit = ns10.BoxMeasure.GetBound(elements, bound);
				foreach (ns0.FormulaElement element in elements)
				{
					float value = ns10.BoxMeasure.GetElementBound(element, bound);
					ns0.Glyph glyph = (ns0.Glyph)ns10.BoxFactory.FindGlyph(element);
					if (limit == value && glyph != null)
					{
						IList points = glyph.GetPoints();
						if (((ns0.Anchor)points[1]).X == ((ns0.Anchor)points[0]).X)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Keys are row indexes or column indexes depending on axis, and each value is the most
		/// extreme bound found: the smallest for Bottom and Left, the largest for Top and Right.
		/// Any other bound throws.
		/// </summary>
		private static IDictionary CollectBounds(IList rows, ns10.BoxMeasure.Alignment bound, MatrixFormula.BoundAxis axis)
		{
			IDictionary bounds = new Hashtable();
			for (int i = 0; i < rows.Count; i++)
			{
				IList row = (IList)rows[i];
				for (int j = 0; j < row.Count; j++)
				{
					IList cell = (IList)row[j];
					float value = ns10.BoxMeasure.GetBound(cell, bound);
					int key = (axis == MatrixFormula.BoundAxis.Row) ? i : j;
					object existing = bounds[key];
					if (existing == null)
					{
						bounds[key] = value;
					}
					else
					{
						switch (bound)
						{
						case ns10.BoxMeasure.Alignment.Bottom:
						case ns10.BoxMeasure.Alignment.Left:
							if (value < (float)existing)
							{
								bounds[key] = value;
							}
							break;
						case ns10.BoxMeasure.Alignment.Top:
						case ns10.BoxMeasure.Alignment.Right:
							if (value > (float)existing)
							{
								bounds[key] = value;
							}
							break;
						default:
							throw new ArgumentException("Specified bound doesn't maintained.");
						}
					}
				}
			}
			return bounds;
		}

		/// <summary>
		/// A blank cell gets a single space text element so it still has a measurable box;
		/// otherwise the text is parsed as a formula at (x, y).
		/// </summary>
		private IList BuildCell(string text, float x, float y, ParseContext context)
		{
			IList result;
			if (text.Trim().Length == 0)
			{
				ns0.FormulaElement space = this.elementFactory.CreateText(" ", ns0.FontKey.Default, x, y, context.GetFontName(), context.GetFontStyle(), context.GetFontSize(), ns10.GlyphKinds.AlignmentMode.Normal);
				result = ns10.BoxMeasure.ToList(new ns0.FormulaElement[] { space });
			}
			else
			{
				result = this.boxFactory.Parse(text, context, new BoxFactory.Position(x, y));
			}
			return result;
		}

		/// <summary>
		/// Each glyph whose first two points share a y is treated as a horizontal rule, and its end
		/// is set to its start x plus the whole block's width, plus 4 when no trailing rules exist.
		/// A rule starting at 0 in a 120-wide block ends at 124. Returns whether any rule was
		/// stretched.
		/// </summary>
		private static bool StretchHorizontalLines(IList elements, bool hasTrailingLines)
		{
			bool stretched = false;
			float width = ns10.BoxMeasure.GetWidth(elements);
			foreach (ns0.FormulaElement element in elements)
			{
				ns0.Glyph glyph = (ns0.Glyph)ns10.BoxFactory.FindGlyph(element);
				if (glyph != null)
				{
					IList points = glyph.GetPoints();
					if (((ns0.Anchor)points[1]).Y == ((ns0.Anchor)points[0]).Y)
					{
						stretched = true;
						float right = ((ns0.Anchor)points[0]).X + width + (hasTrailingLines ? 0 : 4);
						points[1] = new ns0.Anchor(right, ((ns0.Anchor)points[0]).Y);
					}
				}
			}
			return stretched;
		}

		/// <summary>
		/// Each glyph with a vertical first segment is reset to run from the row's top to 2 units
		/// below its bottom; AppendHorizontalLine accounts for this overhang.
		/// </summary>
		private static void FitVerticalLines(IList rowElements)
		{
			float top = ns10.BoxMeasure.GetBound(rowElements, ns10.BoxMeasure.Alignment.Top);
			float bottom = ns10.BoxMeasure.GetBound(rowElements, ns10.BoxMeasure.Alignment.Bottom);
			foreach (ns0.FormulaElement element in rowElements)
			{
				ns0.Glyph glyph = (ns0.Glyph)ns10.BoxFactory.FindGlyph(element);
				if (glyph != null)
				{
					IList points = glyph.GetPoints();
					if (((ns0.Anchor)points[1]).X == ((ns0.Anchor)points[0]).X)
					{
						points[0] = new ns0.Anchor(((ns0.Anchor)points[0]).X, top);
						points[1] = new ns0.Anchor(((ns0.Anchor)points[0]).X, bottom - 2f);
					}
				}
			}
		}

		/// <summary>
		/// Adds a placeholder element as column 0 when row rowIndex is missing or empty, places it
		/// below previousRow and returns it as the new previousRow; otherwise returns previousRow
		/// unchanged.
		/// </summary>
		private IList AppendEmptyRow(IList rows, IList previousRow, int rowIndex, ParseContext context, BoxFactory.Position position)
		{
			IList row = (IList)((rowIndex < rows.Count) ? rows[rowIndex] : null);
			if (row == null || row.Count == 0)
			{
				ns0.FormulaElement placeholder = this.elementFactory.CreateEmptyElement(context.GetFontName(), context.GetFontStyle(), context.GetFontSize(), position.X, position.Y);
				IList cell = ns10.BoxMeasure.ToList(new ns0.FormulaElement[] { placeholder });
				this.InsertCell(rows, rowIndex, 0, cell);
				MatrixFormula.PlaceBelow(cell, previousRow);
				previousRow = cell;
			}
			return previousRow;
		}

		private static string ExtractBody(int index, string formula)
		{
			string text = formula.Substring(index);
			return text.Substring(0, text.IndexOf("\\end"));
		}

		/// <summary>
		/// Moves elements so their top meets the previous row's bottom; does nothing and returns
		/// false when either list is empty or there is no previous row.
		/// </summary>
		private static bool PlaceBelow(IList elements, IList previousRow)
		{
			if (elements.Count != 0 && previousRow != null && previousRow.Count != 0 && previousRow[0] != null)
			{
				float offset = ns10.BoxMeasure.GetBound(previousRow, ns10.BoxMeasure.Alignment.Bottom) - ns10.BoxMeasure.GetBound(elements, ns10.BoxMeasure.Alignment.Top);
				ns10.BoxMeasure.MoveVertically(elements, offset);
				return true;
			}
			return false;
		}

		/// <summary>
		/// For plain arrays the text after the tag must begin, ignoring spaces, with a braced spec
		/// such as {|c|l|}; index then advances by the count ReadBracedGroup returns.
		/// </summary>
		private int ReadColumnSpec(int index, string formula, IList columns, MatrixFormula.MatrixType matrixType)
		{
			if (matrixType != MatrixFormula.MatrixType.PlainArray)
			{
				return index;
			}
			string text = formula.Substring(index);
			if (text.Trim()[0] != '{')
			{
				throw new ArgumentException("Bad matrix alignment format: \"" + text + "\"");
			}
			StringBuilder stringBuilder = new StringBuilder();
			index += ns10.LatexTextUtils.ReadBracedGroup(text, stringBuilder, false);
			this.ParseCellSpec(stringBuilder.ToString(), columns);
			return index;
		}

		/// <summary>
		/// Cells are laid out left to right. Cell i starts with columns[i]'s rules as 1-unit
		/// placeholders 2 units apart, then 4 units of padding, then the cell, then 4 more units
		/// before the next one. Starting at x 0 with one rule, the rule sits at 0 and the cell
		/// starts at 6.
		/// </summary>
		private void LayoutRow(BoxFactory.Position position, ParseContext context, IList columns, IList rows, IDictionary cellsByRow, int rowIndex, IList rowElements, string line)
		{
			char[] separators = new char[1];
			separators[0] = '&';
			string[] cellTexts = line.Split(separators);
			cellTexts = ns10.BoxMeasure.NormalizeCells(cellTexts);
			float x = position.X;
			for (int i = 0; i < cellTexts.Length; i++)
			{
				string cellText = cellTexts[i];
				IList lines = null;
				if (columns.Count > 0)
				{
					lines = new ArrayList();
					for (int j = ((MatrixFormula.CellInfo)columns[i]).verticalLineCount; j > 0; j--)
					{
						float[] points = new float[4];
						points[0] = x;
						points[1] = position.Y;
						points[2] = x;
						points[3] = position.Y + 1f;
						ns0.Glyph verticalLine = this.elementFactory.CreatePolyline(this.boxFactory.GetFontKey(), points);
						ns0.FormulaElement[] elements = new ns0.FormulaElement[1];
						elements[0] = verticalLine;
						lines.Add(ns10.BoxFactory.CreateBox(verticalLine.GetFontKey(), elements));
						x += 2f;
					}
				}
				x += 4f;
				IList cell = this.BuildCell(cellText, x, position.Y, context);
				// The bare cell goes to cellsByRow for AlignCells, while a copy with the rules
				// appended becomes the row entry and joins the row's elements.
				this.SetCellLayout(cellsByRow, rowIndex, i, cell);
				IList cellWithLines = new ArrayList(cell);
				if (lines != null && lines.Count != 0)
				{
					ns10.BoxMeasure.AddAll(cellWithLines, lines);
				}
				this.InsertCell(rows, rowIndex, i, cellWithLines);
				x = ns10.BoxMeasure.GetBound(cellWithLines, ns10.BoxMeasure.Alignment.Right) + 4f;
				ns10.BoxMeasure.AddAll(rowElements, cellWithLines);
			}
		}

		/// <summary>
		/// Creates a 1-unit horizontal rule, places it below previousRow and moves it 2 units
		/// further away. That extra shift is undone when the previous row's bottom is set by a
		/// vertical rule, already extended 2 units by FitVerticalLines, or when the row begins with
		/// a DelimiterSymbol. The rule becomes the new previousRow.
		/// </summary>
		private IList AppendHorizontalLine(BoxFactory.Position position, IList previousRow, IList result)
		{
			ns0.Glyph line = this.elementFactory.CreatePolyline(this.boxFactory.GetFontKey(), new float[]
			{
				position.X,
				position.Y,
				position.X + 1f,
				position.Y
			});
			IList lineRow = ns10.BoxMeasure.ToList(new ns0.FormulaElement[]
			{
				line
			});
			MatrixFormula.PlaceBelow(lineRow, previousRow);
			ns10.BoxMeasure.MoveVertically(lineRow, -2f);
			if (MatrixFormula.HasVerticalLineAtBound(previousRow, ns10.BoxMeasure.Alignment.Bottom) || (previousRow != null && previousRow.Count != 0 && this.elementFactory.IsOfType((ns0.FormulaElement)previousRow[0], typeof(ns0.DelimiterSymbol))))
			{
				ns10.BoxMeasure.MoveVertically(lineRow, 2f);
			}
			previousRow = lineRow;
			result.Add(ns10.BoxFactory.CreateBox(line.GetFontKey(), new ns0.FormulaElement[]
			{
				line
			}));
			return previousRow;
		}

		/// <summary>
		/// First records the largest left bound of each column across all rows. Then, column by
		/// column from 1, each row's cell and everything right of it is shifted to reach that left;
		/// a cell already there is shifted only if needed to clear the previous column's right edge
		/// by 10 units.
		/// </summary>
		private void AlignColumns(IList rows)
		{
			int columnCount = this.MaxColumnCount(rows);
			IDictionary maxLefts = new Hashtable();
			int i = 0;
			int rowCount = rows.Count;
			while (i < rowCount)
			{
				int cellCount = ((IList)rows[i]).Count;
				for (int j = 0; j < cellCount; j++)
				{
					IList cell = (IList)((IList)rows[i])[j];
					float left = ns10.BoxMeasure.GetBound(cell, ns10.BoxMeasure.Alignment.Left);
					object known = maxLefts[j];
					if (known == null)
					{
						maxLefts[j] = left;
					}
					else
					{
						float knownLeft = (float)maxLefts[j];
						if (left > knownLeft)
						{
							maxLefts[j] = left;
						}
					}
				}
				i++;
			}
			int k = 1;
			while (k < columnCount)
			{
				int l = 0;
				int rowTotal = rows.Count;
				while (l < rowTotal)
				{
					int cellCount = ((IList)rows[l]).Count;
					if (k < cellCount)
					{
						IList cell = (IList)((IList)rows[l])[k];
						float left = ns10.BoxMeasure.GetBound(cell, ns10.BoxMeasure.Alignment.Left);
						float targetLeft = (float)maxLefts[k];
						// With lefts of 50 and 40 in column 1, the second row's cell and the cells
						// after it move right by 10.
						bool shift = left < targetLeft && cell.Count != 0;
						float offset = 0f;
						if (shift)
						{
							offset = targetLeft - left;
						}
						else
						{
							IDictionary rights = MatrixFormula.CollectBounds(rows, ns10.BoxMeasure.Alignment.Right, MatrixFormula.BoundAxis.Column);
							float minLeft = (float)rights[k - 1] + 8f + 2f;
							if (left < minLeft)
							{
								offset = minLeft - left;
								shift = true;
							}
						}
						if (shift)
						{
							int column = k;
							bool widened = false;
							while (column < cellCount)
							{
								cell = (IList)((IList)rows[l])[column];
								ns10.BoxMeasure.MoveHorizontally(cell, offset);
								left = ns10.BoxMeasure.GetBound(cell, ns10.BoxMeasure.Alignment.Left);
								if (left > (float)maxLefts[column])
								{
									widened = true;
									break;
								}
								column++;
							}
							// A moved cell that now lies beyond its column's recorded left raises
							// that left, and the row scan restarts from 0 so that earlier rows
							// catch up.
							if (widened)
							{
								maxLefts[column] = left;
								l = -1;
							}
						}
					}
					l++;
				}
				k++;
			}
		}
	}
	/// <summary>
	/// Lays out \sqrt with an optional [degree] and a braced radicand.
	/// </summary>
	internal sealed class SqrtFormula : DecoratorCommandBase
	{
		public override bool IsBlockLevel
		{
			get
			{
				return true;
			}
		}

		public override bool MatchesCommand(string command)
		{
			return "\\sqrt".Equals(command);
		}

		public override IList ParseLayout(string formula, ParseContext context, BoxFactory.Position position, int index)
		{
			// index starts on the command; the degree is consumed only when non-empty, and index
			// finally rests on the radicand group's last character.
			index += "\\sqrt".Length;
			StringBuilder stringBuilder = new StringBuilder();
			string source = formula.Substring(index);
			int consumed = ns10.LatexTextUtils.ReadOptionalArgument(source, stringBuilder, false);
			string text = stringBuilder.ToString();
			if (text.Length != 0)
			{
				index += consumed;
			}
			IList degree = null;
			if (text.Length != 0)
			{
				// The degree is parsed in the script style derived from the current style.
				ParseContext degreeContext = new ParseContext(context.GetFontName(), context.GetFontStyle(), StyleResolver.GetScriptStyle(this.boxFactory.GetCurrentStyle()));
				degree = this.boxFactory.Parse(text, degreeContext, position);
				stringBuilder.Remove(0, stringBuilder.Length);
			}
			string rest = formula.Substring(index);
			consumed = ns10.LatexTextUtils.ReadBracedGroup(rest, stringBuilder, false);
			index += consumed - 1;
			text = stringBuilder.ToString();
			IList radicand = this.boxFactory.Parse(text, context, new BoxFactory.Position(position));
			stringBuilder.Remove(0, stringBuilder.Length);
			IList result = this.AppendRadicalSign(radicand, degree, context.GetFontSize(), position.X);
			position.X = ns10.BoxMeasure.GetBound(result, ns10.BoxMeasure.Alignment.Right);
			this.endIndex = index;
			return result;
		}

		private IList AppendRadicalSign(IList radicand, IList degree, float fontSize, float x)
		{
			float height = ns10.BoxMeasure.GetHeight(radicand, true);
			float width = ns10.BoxMeasure.GetWidth(radicand);
			// Half the font size for radicands no taller than the font; otherwise log10(height) /
			// 2 times the font size, so height 100 at font 12 gives 12.
			float hookHeight = (float)((height <= fontSize) ? (fontSize / 2f) : (Math.Log10((double)height) / 2.0 * (double)fontSize));
			float hookWidth = hookHeight / 2f;
			// Twice the hook width equals the hook height, which leaves room for the sign before
			// the radicand.
			ns10.BoxMeasure.MoveHorizontally(radicand, hookWidth * 2f);
			if (degree != null)
			{
				ns10.BoxMeasure.MoveHorizontally(degree, hookWidth / 2f);
			}
			float bottom = ns10.BoxMeasure.GetBound(radicand, ns10.BoxMeasure.Alignment.Bottom);
			float tickX = x - 1f;
			float tickY = bottom + hookHeight - 1f;
			float hookX = x;
			float hookY = bottom + hookHeight;
			float valleyX = x + hookWidth;
			float valleyY = bottom;
			float peakX = x + 1.5f * hookWidth;
			float peakY = bottom + height + 1f;
			float barEndX = x + 1.5f * hookWidth + width + 4f;
			float barEndY = peakY;
			// Five points: a short tick, the hook top, the valley at the radicand's bottom, the
			// peak 1 unit above its top, and the bar end 4 units past its width. At x 0, bottom 0,
			// font 12, height 10 and width 30 they are (-1,5), (0,6), (3,0), (4.5,11) and
			// (38.5,11).
			float[] points = new float[10];
			points[0] = tickX;
			points[1] = tickY;
			points[2] = hookX;
			points[3] = hookY;
			points[4] = valleyX;
			points[5] = valleyY;
			points[6] = peakX;
			points[7] = peakY;
			points[8] = barEndX;
			points[9] = barEndY;
			ns0.Glyph sign = this.elementFactory.CreatePolyline(this.boxFactory.GetFontKey(), points);
			if (degree != null)
			{
				// The degree's bottom is raised to the hook top; its elements then join the
				// radicand list, which is returned with the sign box appended.
				float offset = hookY - ns10.BoxMeasure.GetBound(degree, ns10.BoxMeasure.Alignment.Bottom);
				ns10.BoxMeasure.MoveVertically(degree, offset);
				ns10.BoxMeasure.AddAll(radicand, degree);
			}
			radicand.Add(ns10.BoxFactory.CreateBox(sign.GetFontKey(), new ns0.FormulaElement[]
			{
				sign
			}));
			return radicand;
		}
	}
}
