/*
 * Holds a line cap style as a LineCapCode and exposes it as the LineCap enum through two switch
 * mappings. Parsed operands yield an integer that is cast straight to LineCapCode. The public
 * constructor and the Cap setter go through FromLineCap, and the getter maps back through getBy.
 * __n200a1bd7e3bc710f66a1e72a builds a LineCapOperand from the stored code, and
 * __n094451f49b892cc4eaef1de5 writes the stored operand's text.
 */
namespace DraneZo.Operators
{
    using System.Text;
    using DraneZo.Drawing;

    public class SetLineCap : Operator
    {
        private LineCapCode cap;

        public SetLineCap(LineCap cap)
            : base(-1, null)
        {
            this.cap = FromLineCap(cap);
        }

        internal SetLineCap(int inlineImageConditional, LineCapOperand operands)
            : base(inlineImageConditional, operands)
        {
            this.InitializeOperator(operands);
        }

        public LineCap Cap
        {
            get
            {
                return getBy(cap);
            }
            set
            {
                cap = FromLineCap(value);
            }
        }

        /// <summary>
        /// Any unmatched code reads back as ButtCap, including an integer cast in by
        /// InitializeOperator that names no member.
        /// </summary>
        private LineCap getBy(LineCapCode iCap)
        {
            switch (iCap)
            {
                case LineCapCode.RoundCap:
                    return LineCap.RoundCap;

                case LineCapCode.ButtCap:
                    return LineCap.ButtCap;

                case LineCapCode.SquareCap:
                    return LineCap.SquareCap;

                default:
                    return LineCap.ButtCap;
            }
        }

        /// <summary>
        /// Unlisted LineCap values also fall back to ButtCap, so a round trip keeps the three named
        /// styles and turns any other value into ButtCap.
        /// </summary>
        static internal LineCapCode FromLineCap(LineCap lineCap)
        {
            switch (lineCap)
            {
                case LineCap.RoundCap:
                    return LineCapCode.RoundCap;

                case LineCap.ButtCap:
                    return LineCapCode.ButtCap;

                case LineCap.SquareCap:
                    return LineCapCode.SquareCap;
            }
            return LineCapCode.ButtCap;
        }

        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        internal override global::PdfObject __n200a1bd7e3bc710f66a1e72a()
        {
            return new LineCapOperand(this.cap);
        }

        private void InitializeOperator(LineCapOperand operands)
        {
            // The cast keeps whatever integer the operand holds, even one outside the enum. getBy
            // maps such a value to ButtCap only when Cap is read, while
            // __n200a1bd7e3bc710f66a1e72a passes the raw code on.
            this.cap = (LineCapCode)operands.etgu().__n36a8d95e95032d0badc0bd08();
        }

        internal override void __n094451f49b892cc4eaef1de5(StringBuilder streamContent)
        {
            LineCapOperand operands = this.__nc0d751430a2ecb2c62ed967f() as LineCapOperand;
            if (operands != null)
            {
                // The operand is read through etgu(), the same accessor InitializeOperator uses,
                // and nothing is written for a missing or other-typed object.
                streamContent.Append(string.Format(" {0}", Operator.gzil((IDomElement)operands.etgu())));
                streamContent.Append(operands.__nd078b56f5e7f9bc352e5d966());
            }
        }
    }
}
