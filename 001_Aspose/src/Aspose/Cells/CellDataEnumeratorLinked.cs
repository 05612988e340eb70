/*
 * Yields only the cells that lie in a set of cell areas by enumerating their bounding rectangle
 * and skipping cells outside every area. mRowIndex remembers the last row seen, so ContainsRow
 * runs once per row, and per-cell Contains tests are skipped in rows that no area touches.
 */
namespace Aspose.Cells
{
	internal class CellDataEnumeratorLinked : CellDataEnumerator
	{
		private readonly Aspose.Cells.CellsSs.CellAreaCollector mAreas;

		private readonly CellDataEnumerator mEnum;

		private int mRowIndex = -1;

		public CellDataEnumeratorLinked(CellArea ca, Cells cells, bool shareBuffer)
		{
			mAreas = new Aspose.Cells.CellsSs.CellAreaCollector();
			mAreas.Add(ca);
			if (ca.IsSingleColumn)
			{
				mEnum = new Aspose.Cells.CellsSs.CellEnumeratorSingleColumn(cells, ca.StartRow, ca.EndRow, ca.StartColumn, shareBuffer, 5, acceptFilter: false);
			}
			else
			{
				mEnum = new Aspose.Cells.CellsSs.CellEnumeratorCells(cells, ca, shareBuffer, 5);
			}
		}

		/// <summary>
		/// With several areas, the bounding box may include gaps; MoveNext and ToNextData filter
		/// out the cells in those gaps.
		/// </summary>
		public CellDataEnumeratorLinked(Aspose.Cells.CellsSs.CellAreaCollector areas, Cells cells, bool shareBuffer)
		{
			mAreas = areas;
			CellArea bound = areas.GetBound();
			if (bound.IsSingleColumn)
			{
				mEnum = new Aspose.Cells.CellsSs.CellEnumeratorSingleColumn(cells, bound.StartRow, bound.EndRow, bound.StartColumn, shareBuffer, 5, acceptFilter: false);
			}
			else
			{
				mEnum = new Aspose.Cells.CellsSs.CellEnumeratorCells(cells, bound, shareBuffer, 5);
			}
		}

		public override void Reset()
		{
			base.Reset();
			mEnum.Reset();
		}

		public override int CurrentRowIndex => mEnum.CurrentRowIndex;

		public override int CurrentCellPosition => mEnum.CurrentCellPosition;

		/// <summary>
		/// Each access converts the inner enumerator's cell with ToPlainData.
		/// </summary>
		public override Aspose.Cells.CellsSs.CellData CurrentCellData => mEnum.CurrentCellData.ToPlainData();

		public override object Current => mEnum.CurrentCellData.ToPlainData();

		public override bool MoveNext()
		{
			if (!mEnum.MoveNext())
			{
				return false;
			}
			if (mRowIndex != mEnum.CurrentRowIndex)
			{
				mRowIndex = mEnum.CurrentRowIndex;
				if (!mAreas.ContainsRow(mRowIndex))
				{
					return ToNextData(containedRow: false);
				}
			}
			if (mAreas.Contains(mRowIndex, mEnum.CurrentCellData.Column))
			{
				return true;
			}
			return ToNextData(containedRow: true);
		}

		/// <summary>
		/// containedRow says whether the current row meets any area and is recomputed only when the
		/// row changes, so cells in rows outside all areas are passed over without Contains calls.
		/// Returns false once the inner enumerator runs out.
		/// </summary>
		private bool ToNextData(bool containedRow)
		{
			while (mEnum.MoveNext())
			{
				if (mRowIndex != mEnum.CurrentRowIndex)
				{
					mRowIndex = mEnum.CurrentRowIndex;
					if (mAreas.ContainsRow(mRowIndex))
					{
						containedRow = true;
						if (mAreas.Contains(mRowIndex, mEnum.CurrentCellData.Column))
						{
							return true;
						}
					}
					else
					{
						containedRow = false;
					}
				}
				else if (containedRow && mAreas.Contains(mRowIndex, mEnum.CurrentCellData.Column))
				{
					return true;
				}
			}
			return false;
		}
	}
}
