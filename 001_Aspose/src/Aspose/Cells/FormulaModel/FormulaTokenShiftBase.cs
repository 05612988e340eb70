/*
 * Moves every relative (B) address and range in a formula by fixed row and column offsets, editing
 * the bytes in place through ShiftAddressB and ShiftRangeB. The jumps of 1 for RefN and AreaN and
 * 3 for the 3D forms place the cursor before each shift.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class FormulaTokenShiftBase : AbstractSkipTokenHandler
    {
        private readonly int mRowOffset;
        private readonly int mColOffset;

        internal FormulaTokenShiftBase(FormulaTokenVisitor visitor, int rowOffset, int colOffset)
            : base(visitor)
        {
            mRowOffset = rowOffset;
            mColOffset = colOffset;
        }

        public override bool ProcessRefN()
        {
            mVisitor.Jump(1);
            mVisitor.ShiftAddressB(mRowOffset, mColOffset);
            return false;
        }

        public override bool ProcessAreaN()
        {
            mVisitor.Jump(1);
            mVisitor.ShiftRangeB(mRowOffset, mColOffset);
            return false;
        }

        public override bool ProcessRef3D()
        {
            mVisitor.Jump(3);
            mVisitor.ShiftAddressB(mRowOffset, mColOffset);
            return false;
        }

        public override bool ProcessArea3D()
        {
            mVisitor.Jump(3);
            mVisitor.ShiftRangeB(mRowOffset, mColOffset);
            return false;
        }
    }
}
