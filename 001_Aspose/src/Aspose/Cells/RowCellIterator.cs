/*
 * Walks the cells of one Row through a CellCursor built over the row's chnu, and exposes the row
 * and its collections to RowCursorBase callers. The Cell at the current position is built on first
 * request and cached until the next MoveNext.
 */
using System;


namespace Aspose.Cells
{
	internal sealed class RowCellIterator : Aspose.Cells.RowCursorBase
	{
		[Aspose.Cells.FieldFlag]
		private readonly Aspose.Cells.Row row;

		private Aspose.Cells.CellCursor cursor;

		private Aspose.Cells.Cell currentCell;

		/// <summary>
		/// Passes -1 for both bounds and mode 7 to the cursor.
		/// </summary>
		public RowCellIterator(Aspose.Cells.Row row) : this(row, -1, -1, false, 7, true, false)
		{
		}

		/// <summary>
		/// -1 marks the count as not yet computed; GetRowCount fills it from LocateIndex on first
		/// use.
		/// </summary>
		private int rowCount = - 1;

		public RowCellIterator(Aspose.Cells.Row row, int first, int last, bool flagA, int mode, bool flagB, bool flagC)
		{
			this.row = row;
			this.cursor = new CellCursor(row.chnu, first, last, flagA, mode, flagB, flagC);
		}

		public override bool MoveNext()
		{
			this.currentCell = null;
			return this.cursor.MoveNext();
		}

		public override object Current()
		{
			return this.GetCurrentCell();
		}

		public override Aspose.Cells.Cell GetCurrentCell()
		{
			if (this.currentCell == null)
			{
				// Built from the row and the cursor's GetSecondMetric, GetDefaultStyle and syc at
				// this moment.
				this.currentCell = new Aspose.Cells.Cell(this.row, this.cursor.GetSecondMetric(), this.cursor.GetDefaultStyle(), this.cursor.syc());
			}
			return this.currentCell;
		}

		public override void Reset()
		{
			this.cursor.Reset();
		}

		public override int GetFirstMetric()
		{
			return this.row.Index;
		}

		public override Aspose.Cells.CellRecord4 GetDefaultStyle()
		{
			return this.cursor.GetDefaultStyle();
		}

		public override Aspose.Cells.CellCollection GetOwner()
		{
			return this.row.chnr.choo;
		}

		public override Aspose.Cells.RowCollection GetRows()
		{
			return this.row.chnr;
		}

		public override int GetRowCount()
		{
			if (this.rowCount < 0)
			{
				this.rowCount = this.row.chnr.choo.LocateIndex(this.row.Index);
			}
			return this.rowCount;
		}

		public override Aspose.Cells.TreeNode GetContext()
		{
			return this.row.chnu;
		}

		public override Aspose.Cells.Row GetCurrentRow()
		{
			return this.row;
		}

		public override int GetSecondMetric()
		{
			return this.cursor.GetSecondMetric();
		}
	}
}
