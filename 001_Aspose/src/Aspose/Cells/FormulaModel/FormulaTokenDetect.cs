/*
 * Two token handlers each scan a binary formula and raise one flag when they meet a certain kind
 * of reference. The first reacts to any 3D reference or area, including their error forms. The
 * second reacts to a RefN or AreaN token whose relative flag bits are set. Each handler returns
 * true at its first hit, and Reset clears the flag so the same instance can scan the next formula.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class FormulaTokenDetectRef3D : AbstractSkipTokenHandler
    {
        private bool _has3D = false;

        public FormulaTokenDetectRef3D(FormulaTokenVisitor visitor) : base(visitor)
        {
        }

        public void Reset()
        {
            _has3D = false;
        }

        public bool HasRef3D
        {
            get { return _has3D; }
        }

        public override bool ProcessRef3D()
        {
            _has3D = true;
            return true;
        }

        public override bool ProcessArea3D()
        {
            _has3D = true;
            return true;
        }

        public override bool ProcessRefErr3D()
        {
            _has3D = true;
            return true;
        }

        public override bool ProcessAreaErr3D()
        {
            _has3D = true;
            return true;
        }
    }

    internal class FormulaTokenDetectRefB : AbstractSkipTokenHandler
    {
        private bool _hasB = false;

        public FormulaTokenDetectRefB(FormulaTokenVisitor visitor) : base(visitor)
        {
        }

        public void Reset()
        {
            _hasB = false;
        }

        public bool HasRefB
        {
            get { return _hasB; }
        }

        public override bool ProcessRefN()
        {
            // Steps onto the flag data; if either 0xC0 bit is set the token counts, otherwise the
            // position is restored so the visitor's own ProcessRefN consumes the token.
            mVisitor.Jump();
            if ((mVisitor.AddressRelativeFlag & 0xC0) != 0)
            {
                _hasB = true;
                return true;
            }
            mVisitor.Jump(-1);
            mVisitor.ProcessRefN();
            return false;
        }

        public override bool ProcessAreaN()
        {
            mVisitor.Jump();
            if ((mVisitor.RangeStartRelativeFlag & 0xC0) != 0 || (mVisitor.RangeEndRelativeFlag & 0xC0) != 0)
            {
                _hasB = true;
                return true;
            }
            mVisitor.Jump(-1);
            mVisitor.ProcessAreaN();
            return false;
        }
    }
}
