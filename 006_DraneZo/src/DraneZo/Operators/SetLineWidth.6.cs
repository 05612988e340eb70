/*
 * Keeps a line width as a double, parsed through ayfp() from a LineWidthOperand or set by the
 * public constructor. ToString prints the field with a fixed " w". __n200a1bd7e3bc710f66a1e72a
 * builds a new LineWidthOperand from the field. __n094451f49b892cc4eaef1de5 writes the stored
 * operand object rather than the field.
 */
namespace DraneZo.Operators
{
    using System.Text;
    using DraneZo.Drawing;

    public class SetLineWidth : Operator
    {
        /// <summary>
        /// The initial 1.0 is replaced by either constructor, since both assign width.
        /// </summary>
        private double width = 1.0;

        internal SetLineWidth(int inlineImageConditional, LineWidthOperand operands)
            : base(inlineImageConditional, operands)
        {
            this.InitializeOperator(operands);
        }

        public SetLineWidth(double width)
            : base(-1, null)
        {
            this.width = width;
        }

        public double Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }

        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            // Formats the field through Operator.FloatToStr rather than the parsed operand, so a
            // changed Width shows here.
            return Operator.FloatToStr(this.width) + " w";
        }

        private void InitializeOperator(LineWidthOperand operands)
        {
            // Reads the value without a null check on ayfp().
            this.width = operands.ayfp().GetDoubleValue();
        }

        internal override global::PdfObject __n200a1bd7e3bc710f66a1e72a()
        {
            return new LineWidthOperand(this.width);
        }

        internal override void __n094451f49b892cc4eaef1de5(StringBuilder streamContent)
        {
            // Reads the operand object, not the width field, and appends nothing when it is
            // missing or of another type.
            LineWidthOperand operands = this.__nc0d751430a2ecb2c62ed967f() as LineWidthOperand;
            if (operands != null)
            {
                streamContent.Append(string.Format(" {0}", Operator.gzil((IDomElement)operands.ayfp())));
                streamContent.Append(operands.__nd078b56f5e7f9bc352e5d966());
            }
        }
    }
}
