/*
 * Carries the horizontal text scaling value of a text state operator, taken either from a parsed
 * HorizontalScalingOperand or from a double passed by the caller. The value lives in
 * HorizontalScaling. ToOperand wraps its current value in a new operand, while AppendTo writes the
 * operand stored in the base as a number followed by the operator name.
 */
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets the horizontal text scaling.
    /// </summary>
    public class SetHorizontalTextScaling : TextStateOperator
    {
        private double _horizontalScaling;

        internal SetHorizontalTextScaling(int index, HorizontalScalingOperand horizontalScaling) : base(index, (IContentParser)horizontalScaling)
        {
            HandleHorizontalScaling(horizontalScaling);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetHorizontalTextScaling"/> class
        /// </summary>
        public SetHorizontalTextScaling(double horizintalScaling)
            : base(-1, (IContentParser)null)
        {
            _horizontalScaling = horizintalScaling;
        }

        /// <summary>
        /// Gets or sets horizontal scaling value.
        /// </summary>
        public double HorizontalScaling
        {
            get { return _horizontalScaling; }
            set { _horizontalScaling = value; }
        }

        /// <summary>
        /// Visitor acceptor
        /// </summary>
        /// <param name="visitor"><see cref="IOperatorSelector"/> visitor</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        private void HandleHorizontalScaling(HorizontalScalingOperand horizontalScaling)
        {
            // Only the operand's numeric value is copied. The operand object itself went to the
            // base constructor, and AppendTo writes that object.
            HorizontalScaling = horizontalScaling.GetOperand().GetDoubleValue();
        }

        internal override IContentParser ToOperand()
        {
            return new HorizontalScalingOperand(HorizontalScaling);
        }
        internal override void AppendTo(StringBuilder sb)
        {
            HorizontalScalingOperand op = GetOperands() as HorizontalScalingOperand;

            // Anything other than a HorizontalScalingOperand leaves sb unchanged, and not even the
            // operator name is written.
            if (op != null)
            {
                sb.Append(string.Format("{0} ", Operator.WriteOperand((IPdfObject)op.GetOperand())));

                sb.Append(op.GetOperatorName());
            }
        }
    }
}
