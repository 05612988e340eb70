using System.Text;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Array output builder for the <see cref="T:Aspose.Cells.FormulaModel.FormulaCalcNodeArray" /> value to
	/// append the formula expression.
	/// </summary>
	internal class ArrayOutputToString : IArrayOutputBuilder
	{
		private readonly FormulaCalcNodeArray _parent;

		private readonly FormulaBuildRelInfo _relInfo;

		private readonly char _sepRow;

		private readonly char _sepCol;

		private readonly StringBuilder _sb;

		/// <summary>
		/// Row and column limits count output items. The shorter constructor passes int.MaxValue,
		/// which means no limit. With a limit, the first item beyond it is written as "..."
		/// instead.
		/// </summary>
		private readonly int _rowLimit;

		private readonly int _colLimit;

		/// <summary>
		/// Cached text of one default cell and of one full default row, each with its trailing
		/// separator. Each is rendered once and then appended for every later default cell or row.
		/// </summary>
		private string _dv;

		private string _dr;

		private int _rowCount = 0;

		private int _colCount = 0;

		/// <summary>
		/// Builds a new <see cref="T:Aspose.Cells.FormulaModel.ArrayOutputToString" /> with specific formula array value,
		/// relative information and <see cref="T:System.Text.StringBuilder" /> as the output cache.
		/// </summary>
		/// <param name="p">The source value.</param>
		/// <param name="relInfo">The dependent information.</param>
		/// <param name="sb">The output cache.</param>
		public ArrayOutputToString(FormulaCalcNodeArray p, FormulaBuildRelInfo relInfo, StringBuilder sb):this(p, relInfo, sb, 2147483647, 2147483647)
		{
		}

		/// <summary>
		/// Builds a new <see cref="T:Aspose.Cells.FormulaModel.ArrayOutputToString" /> with specific formula array value,
		/// relative information and <see cref="T:System.Text.StringBuilder" /> as the output cache.
		/// </summary>
		/// <param name="p">The source value.</param>
		/// <param name="relInfo">The dependent information.</param>
		/// <param name="sb">The output cache.</param>
		/// <param name="rowLimit">The maximum array row count to output.</param>
		/// <param name="colLimit">The maximum array column count to output.</param>
		public ArrayOutputToString(FormulaCalcNodeArray p, FormulaBuildRelInfo relInfo, StringBuilder sb, int rowLimit, int colLimit)
		{
			_parent = p;
			_relInfo = relInfo;
			_sb = sb;
			// Without relative information the separators fall back to ';' between rows and ','
			// between columns.
			if (relInfo == null)
			{
				_sepRow = ';';
				_sepCol = ',';
			}
			else
			{
				_sepRow = relInfo.SeparatorArrayRows;
				_sepCol = relInfo.SeparatorArrayCols;
			}
			_rowLimit = rowLimit;
			_colLimit = colLimit;
		}

		/// <summary>
		/// Initializes the processing.
		/// </summary>
		/// <param name="rowCount">The row count.</param>
		public void InitProcess(int rowCount)
		{
			_rowCount = 0;
			_sb.Append('{');
		}

		/// <summary>
		/// Initializes the row processing.
		/// </summary>
		/// <param name="row">The row index.</param>
		/// <param name="colCount">The column count.</param>
		/// <returns>
		/// <c>true</c> to go on; otherwise, <c>false</c>.
		/// </returns>
		public bool InitRowProcess(int row, int colCount)
		{
			// Once the row limit has been passed, "..." has already been written, so later rows
			// return false without writing anything.
			if (_rowCount > _rowLimit)
			{
				return false;
			}
			// After a truncated row the text ends with "..." rather than a separator, so the
			// row separator is appended. Otherwise the column separator left by the last item
			// is overwritten with the row separator.
			if (_colCount > 0)
			{
				if (_colCount > _colLimit)
				{
					_sb.Append(_sepRow);
				}
				else
				{
					_sb[_sb.Length - 1] = _sepRow;
				}
				_colCount = 0;
			}
			_rowCount++;
			// Example with a row limit of 2: rows one and two are written, and the third call
			// writes "..." and returns false.
			if (_rowCount > _rowLimit)
			{
				_sb.Append("...");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Processes the formula node(s) of array value in the location of [row][col].
		/// </summary>
		/// <param name="col">The column index.</param>
		/// <param name="item">The formula node to process.</param>
		/// <returns>
		/// <c>true</c> to go on; otherwise, <c>false</c>.
		/// </returns>
		public bool ProcessItem(int col, IFormulaCalcNode item)
		{
			if (_colCount > _colLimit)
			{
				return false;
			}
			_colCount++;
			// Items are written with a trailing column separator that the next row start or
			// FinishProcess overwrites. With a column limit of 3, the fourth item writes "..."
			// instead.
			if (_colCount > _colLimit)
			{
				_sb.Append("...");
				return false;
			}
			item.ToString(_sb, _relInfo);
			_sb.Append(_sepCol);
			return true;
		}

		/// <summary>
		/// Process the item from another node.
		/// </summary>
		/// <param name="arrCol">Destination location (array  column).</param>
		/// <param name="sourceRow">The row index in source <see cref="T:Aspose.Cells.FormulaModel.IFormulaArrayValue" /></param>
		/// <param name="sourceCol">The column index in source <see cref="T:Aspose.Cells.FormulaModel.IFormulaArrayValue" /></param>
		/// <returns>
		/// <c>true</c> to go on; otherwise, <c>false</c>.
		/// </returns>
		public bool ProcessItem(int arrCol, int sourceRow, int sourceCol)
		{
			if (_colCount > _colLimit)
			{
				return false;
			}
			_colCount++;
			if (_colCount > _colLimit)
			{
				_sb.Append("...");
				return false;
			}
			_parent.ItemInSourceToString(sourceRow, sourceCol, _sb, _relInfo);
			_sb.Append(_sepCol);
			return true;
		}

		/// <summary>
		/// Processes the default item(s) from the start to the end location.
		/// <para>The locations are all in the same row of array value.</para>
		/// </summary>
		/// <param name="startCol">The start column index (include).</param>
		/// <param name="endCol">The end column index (exclude).</param>
		/// <returns>
		/// <c>true</c> to go on; otherwise, <c>false</c>.
		/// </returns>
		public bool ProcessDefault(int startCol, int endCol)
		{
			if (_colCount > _colLimit)
			{
				return false;
			}
			_colCount++;
			if (_colCount > _colLimit)
			{
				_sb.Append("...");
				return false;
			}

			// The first default cell is rendered straight into the output and its text captured
			// for reuse. When it was the only cell of the range, the call ends here.
			if (_dv == null)
			{
				int length = _sb.Length;
				_parent.DefaultValue.ToString(_sb, _relInfo);
				_sb.Append(_sepCol);
				_dv = _sb.ToString(length, _sb.Length - length);
				startCol++;
				if (startCol >= endCol)
				{
					return true;
				}

				// Counts the next cell of the range before it is written, as at the top of the
				// method.
				_colCount++;
				if (_colCount > _colLimit)
				{
					_sb.Append("...");
					return false;
				}
			}

			// num is where the column limit cuts the range. A range reaching it is written only up
			// to num, followed by "...".
			int num = startCol - _colCount + _colLimit + 1;
			if (num < endCol)
			{
				for (; startCol < num; startCol++)
				{
					_sb.Append(_dv);
				}
				// Pins the counter past the limit so later items return false at once and the next
				// row start sees a truncated row.
				_colCount = _colLimit + 1;
				_sb.Append("...");
				return false;
			}
			else
			{
				_colCount += endCol - startCol - 1;
				for (; startCol < endCol; startCol++)
				{
					_sb.Append(_dv);
				}
				return true;
			}
		}

		/// <summary>
		/// Processes a full default row with specific row index.
		/// </summary>
		/// <param name="row">The row index.</param>
		/// <param name="colCount">The column count.</param>
		/// <returns>
		/// <c>true</c> to go on; otherwise, <c>false</c>.
		/// </returns>
		public bool ProcessDefaultRow(int row, int colCount)
		{
			if (_rowCount > _rowLimit)
			{
				return false;
			}
			if (_colCount > 0)
			{
				if (_colCount > _colLimit)
				{
					_sb.Append(_sepRow);
				}
				else
				{
					_sb[_sb.Length - 1] = _sepRow;
				}
				_colCount = 0;
			}
			_rowCount++;
			if (_rowCount > _rowLimit)
			{
				_sb.Append("...");
				return false;
			}
			// The first full default row is rendered through ProcessDefault. Its trailing column
			// separator becomes the row separator, and the whole row text is cached.
			if (_dr == null)
			{
				int length = _sb.Length;
				ProcessDefault(0, colCount);
				if (_colCount > _colLimit)
				{
					_sb.Append(_sepRow);
				}
				else
				{
					_sb[_sb.Length - 1] = _sepRow;
				}
				_colCount = 0;
				_dr = _sb.ToString(length, _sb.Length - length);
			}
			else
			{
				// The cached row already ends with the row separator, so the column counter stays
				// 0 and the next row start leaves the text alone.
				_sb.Append(_dr);
			}
			return true;
		}

		/// <summary>
		/// Processes the default rows from the start to end row index.
		/// </summary>
		/// <param name="startRow">The start row index (include).</param>
		/// <param name="endRow">The end row index (exclude).</param>
		/// <param name="colCount">The column count in each row.</param>
		/// <returns>
		/// <c>true</c> to go on; otherwise, <c>false</c>.
		/// </returns>
		public bool ProcessDefaultRow(int startRow, int endRow, int colCount)
		{
			if (startRow >= endRow || _rowCount > _rowLimit)
			{
				return false;
			}
			// Writes the first row and fills _dr. Its result is ignored because the row counter
			// shows whether the limit was hit.
			ProcessDefaultRow(startRow, colCount);
			if (_rowCount > _rowLimit)
			{
				return false;
			}
			startRow++;
			if (startRow >= endRow)
			{
				return true;
			}

			// The second row of the range is counted before the bulk copy, the same way
			// ProcessDefault counts columns.
			_rowCount++;
			if (_rowCount > _rowLimit)
			{
				_sb.Append("...");
				return false;
			}

			int num = startRow - _rowCount + _rowLimit + 1;
			if (num < endRow)
			{
				for (; startRow < num; startRow++)
				{
					_sb.Append(_dr);
				}
				_rowCount = _rowLimit + 1;
				_sb.Append("...");
				return false;
			}
			else
			{
				_rowCount += endRow - startRow - 1;
				for (; startRow < endRow; startRow++)
				{
					_sb.Append(_dr);
				}
				return true;
			}
		}

		/// <summary>
		/// Finishes the formula process.
		/// </summary>
		/// <returns>
		/// The output object of the process.
		/// </returns>
		public object FinishProcess()
		{
			// Replaces the last character with the closing brace. After a normal item that
			// character is the trailing separator.
			if (_rowCount == 0 || _rowCount > _rowLimit || _colCount > _colLimit)
			{
				_sb.Append('}');
			}
			else
			{
				_sb[_sb.Length - 1] = '}';
			}
			return null;
		}
	}
}
