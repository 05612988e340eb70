/*
 * Keeps a miter limit as a double, parsed through gape() from a MiterLimitOperand or passed to the
 * public constructor. __n200a1bd7e3bc710f66a1e72a turns the current MiterLimit into a new
 * MiterLimitOperand. __n094451f49b892cc4eaef1de5 writes the operand text followed by
 * __nd078b56f5e7f9bc352e5d966.
 */
namespace DraneZo.Operators
{
    using System.Text;
    using DraneZo.Drawing;

    public class SetMiterLimit : Operator
    {
        private double miterLimit;

        internal SetMiterLimit(int inlineImageConditional, MiterLimitOperand operands)
            : base(inlineImageConditional, operands)
        {
            this.InitializeOperator(operands);
        }

        public SetMiterLimit(double miterLimit)
            : base(-1, null)
        {
            this.miterLimit = miterLimit;
        }

        public double MiterLimit
        {
            get
            {
                return miterLimit;
            }
            set
            {
                miterLimit = value;
            }
        }

        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        private void InitializeOperator(MiterLimitOperand operands)
        {
            // When gape() returns null, the limit keeps its default of 0.
            if (operands.gape() != null)
            {
                this.MiterLimit = operands.gape().GetDoubleValue();
            }
        }

        internal override global::PdfObject __n200a1bd7e3bc710f66a1e72a()
        {
            // Uses the property, so a limit assigned after parsing is what the new operand
            // carries.
            return new MiterLimitOperand(this.MiterLimit);
        }

        internal override void __n094451f49b892cc4eaef1de5(StringBuilder streamContent)
        {
            // Nothing is appended when the object is missing or of another type.
            MiterLimitOperand operands = this.__nc0d751430a2ecb2c62ed967f() as MiterLimitOperand;
            if (operands != null)
            {
                streamContent.Append(string.Format(" {0}", Operator.gzil((IDomElement)operands.gape())));
                streamContent.Append(operands.__nd078b56f5e7f9bc352e5d966());
            }
        }
    }
}
