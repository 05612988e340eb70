/*
 * Formula token visitor that shifts references by a fixed row and column offset. RefN and 3dRef
 * tokens get the offsets added, and AreaN and Area3d tokens get them subtracted. Before that,
 * inner is advanced by 1 for the N forms and by 3 for the 3d forms.
 */
namespace Aspose.Cells
{
	internal sealed class RangeOperation : FormulaTokenVisitor
	{
		internal RangeOperation(FormulaTokenReader reader, int rowOffset, int columnOffset) : base(reader)
		{
			this.rowOffset = rowOffset;
			this.columnOffset = columnOffset;
		}

		public override bool OnRefN()
		{
			this.inner.AdvanceTokenBy(1);
			this.inner.AddOffset(this.rowOffset, this.columnOffset);
			return false;
		}

		public override bool OnAreaN()
		{
			this.inner.AdvanceTokenBy(1);
			this.inner.SubtractOffset(this.rowOffset, this.columnOffset);
			return false;
		}

		public override bool On3dRef()
		{
			this.inner.AdvanceTokenBy(3);
			this.inner.AddOffset(this.rowOffset, this.columnOffset);
			return false;
		}

		public override bool OnArea3d()
		{
			this.inner.AdvanceTokenBy(3);
			this.inner.SubtractOffset(this.rowOffset, this.columnOffset);
			return false;
		}

		private readonly int rowOffset;

		private readonly int columnOffset;
	}
}
