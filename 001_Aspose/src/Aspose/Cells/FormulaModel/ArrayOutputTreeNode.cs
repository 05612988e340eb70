using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Array output builder for the <see cref="T:Aspose.Cells.FormulaModel.FormulaCalcNodeArray" /> as the <see cref="T:Aspose.Cells.FormulaModel.IFormulaTreeNode" /> expression.
	/// </summary>
	internal class ArrayOutputTreeNode : IArrayOutputBuilder
	{
		[CXXRawPointerMember]
		private readonly FormulaCalcNodeArray _parent;

		[CXXRawPointerMember]
		private readonly FormulaBaseRelInfo _relInfo;

		/// <summary>
		/// _res holds one node array per row and _cr is the row being filled, so InitProcess and
		/// InitRowProcess must run before any item is stored. No row or column limit applies here,
		/// so every method returns true.
		/// </summary>
		private IFormulaTreeNode[][] _res;

		private IFormulaTreeNode[] _cr;

		/// <summary>
		/// The default value node and a full default row are built lazily once. Every default cell
		/// shares the same node instance.
		/// </summary>
		private IFormulaTreeNode _dv;

		private IFormulaTreeNode[] _dr;

		/// <summary>
		/// Builds a new <see cref="T:Aspose.Cells.FormulaModel.ArrayOutputTreeNode" /> with specific formula array value and
		/// relative information for expression parsing results.
		/// </summary>
		/// <param name="p">The source value.</param>
		/// <param name="relInfo">The dependent information.</param>
		public ArrayOutputTreeNode(FormulaCalcNodeArray p, FormulaBaseRelInfo relInfo)
		{
			_parent = p;
			_relInfo = relInfo;
		}

		/// <summary>
		/// Initializes the processing.
		/// </summary>
		/// <param name="rowCount">The row count.</param>
		public void InitProcess(int rowCount)
		{
			_res = new IFormulaTreeNode[rowCount][];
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
			_cr = new IFormulaTreeNode[colCount];
			_res[row] = _cr;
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
			_cr[col] = item.ToFormulaTreeNode(_relInfo);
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
			_cr[arrCol] = _parent.ItemInSourceToTreeNode(sourceRow, sourceCol, _relInfo);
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
			if (_dv == null)
			{
				_dv = _parent.DefaultValue.ToFormulaTreeNode(_relInfo);
			}
			// Array covariance lets the node array be passed as object[]. Storing anything that is
			// not an IFormulaTreeNode through it would throw ArrayTypeMismatchException.
			object[] res = _cr;
			PalArrayUtil.Fill(res, startCol, endCol, _dv);
			return true;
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
			if (_dr == null)
			{
				if (_dv == null)
				{
					_dv = _parent.DefaultValue.ToFormulaTreeNode(_relInfo);
				}
				// The cached row's length is set by the first call's colCount. Later calls reuse
				// it whatever column count they pass.
				_dr = new IFormulaTreeNode[colCount];
				object[] dr = _dr;
				PalArrayUtil.Fill(dr, 0, _dr.Length, _dv);
			}
			// Every full default row refers to this same array instance, so changing one element
			// of it changes all those rows.
			_res[row] = _dr;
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
			if (_dr == null)
			{
				if (_dv == null)
				{
					_dv = _parent.DefaultValue.ToFormulaTreeNode(_relInfo);
				}
				_dr = new IFormulaTreeNode[colCount];
				object[] dr = _dr;
				PalArrayUtil.Fill(dr, 0, _dr.Length, _dv);
			}
			object[] res = _res;
			// Each row in the range is set to the same shared default row array.
			PalArrayUtil.Fill(res, startRow, endRow, _dr);
			return true;
		}

		/// <summary>
		/// Finishes the formula process.
		/// </summary>
		/// <returns>
		/// The output object of the process.
		/// </returns>
		public object FinishProcess()
		{
			// Returns the jagged array. Rows written by ProcessDefaultRow share one instance.
			return _res;
		}
	}
}
