/*
 * Rewrites a shared formula's relative references for the cell at the given base row and column,
 * editing the formula bytes in place. Each RefN or AreaN token has bit 0x08 of its token byte
 * cleared. Its address is then rewritten in A form only when a relative flag bit is set. 3D
 * references and areas are always rewritten.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class FormulaTokenSharedToNormal : AbstractSkipTokenHandler
    {
        private readonly int mBaseRow;
        private readonly int mBaseCol;

        public FormulaTokenSharedToNormal(FormulaTokenVisitor visitor, int row, int col) : base(visitor)
        {
            mBaseRow = row;
            mBaseCol = col;
        }

        public override bool ProcessRefN()
        {
            FormulaTokenVisitor visitor = mVisitor;
            visitor.FormulaData[visitor.TokenPosition] &= 0xF7;
            visitor.Jump();
            if ((visitor.AddressRelativeFlag & 0xC0) != 0)
            {
                visitor.Jump(-1);
                RangeReference rr = visitor.ReadAddressB(mBaseRow, mBaseCol);
                // Steps back over the address data just read so WriteAddressA overwrites the same
                // bytes with the resolved address.
                visitor.Jump(-visitor.AddressDataSize);
                visitor.WriteAddressA(rr);
            }
            else visitor.Jump(visitor.AddressDataSize);
            return false;
        }

        public override bool ProcessAreaN()
        {
            FormulaTokenVisitor visitor = mVisitor;
            visitor.FormulaData[visitor.TokenPosition] &= 0xF7;
            visitor.Jump();
            if ((visitor.RangeStartRelativeFlag & 0xC0) != 0 || (visitor.RangeEndRelativeFlag & 0xC0) != 0)
            {
                visitor.Jump(-1);
                RangeReference rr = visitor.ReadRangeB(mBaseRow, mBaseCol);
                visitor.Jump(-visitor.RangeDataSize);
                visitor.WriteRangeA(rr);
            }
            else visitor.Jump(visitor.RangeDataSize);
            return false;
        }

        public override bool ProcessRef3D()
        {
            FormulaTokenVisitor visitor = mVisitor;
            visitor.Jump();
            RangeReference rr = visitor.ReadAddressB(mBaseRow, mBaseCol);
            visitor.Jump(-visitor.AddressDataSize);
            visitor.WriteAddressA(rr);
            return false;
        }

        public override bool ProcessArea3D()
        {
            FormulaTokenVisitor visitor = mVisitor;
            visitor.Jump();
            RangeReference rr = visitor.ReadRangeB(mBaseRow, mBaseCol);
            visitor.Jump(-visitor.RangeDataSize);
            visitor.WriteRangeA(rr);
            return false;
        }
    }
}
