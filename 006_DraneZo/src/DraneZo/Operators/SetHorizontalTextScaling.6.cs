/*
 * Holds a horizontal text scaling value as a double, read through aloa() from a
 * HorizontalScalingOperand or given to the public constructor. __n200a1bd7e3bc710f66a1e72a builds
 * a new HorizontalScalingOperand from the current property. __n094451f49b892cc4eaef1de5 appends
 * the stored operand's text, preceded by a space and followed by __nd078b56f5e7f9bc352e5d966.
 */
namespace DraneZo.Operators
{
    using System.Text;
    using DraneZo.Drawing;

    public class SetHorizontalTextScaling : TextStateOperator
    {
        /// <summary>
        /// No range check is applied, so any double set here is passed on unchanged.
        /// </summary>
        private double horizintalScaling;

        internal SetHorizontalTextScaling(int inlineImageConditional, HorizontalScalingOperand operands)
            : base(inlineImageConditional, (global::PdfObject)operands)
        {
            InitializeOperator(operands);
        }

        public SetHorizontalTextScaling(double horizintalScaling)
            : base(-1, (global::PdfObject)null)
        {
            this.horizintalScaling = horizintalScaling;
        }

        public double HorizontalScaling
        {
            get
            {
                return horizintalScaling;
            }
            set
            {
                horizintalScaling = value;
            }
        }

        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }
        private void InitializeOperator(HorizontalScalingOperand operands)
        {
            // Goes through the property setter, which just stores the value read by aloa().
            HorizontalScaling = operands.aloa().GetDoubleValue();
        }

        internal override void __n094451f49b892cc4eaef1de5(StringBuilder streamContent)
        {
            // A missing or differently typed operand leaves streamContent unchanged.
            HorizontalScalingOperand operands = this.__nc0d751430a2ecb2c62ed967f() as HorizontalScalingOperand;
            if (operands != null)
            {
                streamContent.Append(string.Format(" {0}", Operator.gzil((IDomElement)operands.aloa())));
                streamContent.Append(operands.__nd078b56f5e7f9bc352e5d966());
            }
        }

        internal override global::PdfObject __n200a1bd7e3bc710f66a1e72a()
        {
            // Reads the property, so a value assigned after parsing is what the new operand
            // carries.
            return new HorizontalScalingOperand(this.HorizontalScaling);
        }
    }
}
