/*
 * Base for ranges padded along one axis to _dimNATotal. When vertical it pads rows, otherwise
 * columns, and _dimNormal keeps the other axis: a 3x4 wrapper padded vertically to 5 holds 20
 * items.
 */
namespace Aspose.Cells.FormulaModel
{
	internal abstract class RangeDataWrapperNA2D1Base : RangeDataWrapperNA2DBase
	{
		protected new const int MASK_LASTDEFINED4 = 256;

		protected readonly int _dimNATotal;
		protected readonly int _dimNAWrapper;
		protected readonly int _dimNormal;

		public RangeDataWrapperNA2D1Base(RefMode refMode, FormulaNodeType baseType,
			IRangeDataWrapperFormulaNode wrapper, int dimNATotal,
			bool vertical) :
			base(refMode, baseType, wrapper)
		{
			_dimNATotal = dimNATotal;
			if (vertical)
			{
				_dimNAWrapper = wrapper.RowCount;
				_dimNormal = wrapper.ColumnCount;
			}
			else
			{
				_dimNAWrapper = wrapper.ColumnCount;
				_dimNormal = wrapper.RowCount;
			}
		}

		public override void ResetIterator()
		{
			_wrapper.ResetIterator();
			_iterRow = 0;
			// The column starts at -1, before the first cell of row 0.
			_iterCol = -1;
			_options |= MASK_NEXT | MASK_EQUALITY;
		}

		public override int DataCount
		{
			get
			{
				return _dimNATotal * _dimNormal;
			}
		}
	}
}
