/*
 * Keeps the horizontal text scaling as a double, either given directly or read from a parsed
 * HorizontalScalingValue. ToInstruction builds a new HorizontalScalingValue from the current
 * property. AppendTo writes the owner's scaling operand and title, so it shows the parsed form
 * rather than any later edit.
 */
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Set the horizontal scaling parameter
    /// </summary>
    public class SetHorizontalTextScaling : TextStateOperator
    {
        double _horizontalScaling;

        internal SetHorizontalTextScaling(int anIndex, HorizontalScalingValue op) : base(anIndex, op)
        {
            Init(op);
        }
        public SetHorizontalTextScaling(double horizintalScaling):base(-1,null)
        {
            _horizontalScaling = horizintalScaling;
        }
        public double HorizontalScaling
        {
            get { return _horizontalScaling; }
            set { _horizontalScaling = value; }
        }

        /// <summary>
        /// Accept visitor only implements IOperatorSelector
        /// </summary>
        /// <param name="visitor">IOperatorSelector implementing visitor</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        private void Init(HorizontalScalingValue op)
        {
            // The parsed value goes through the property setter, which writes the same field that
            // ToInstruction reads.
            HorizontalScaling = op.GetScaling().ToDouble();
        }
        internal override void AppendTo(StringBuilder operatorBuilder)
        {
            HorizontalScalingValue page = GetOwner() as HorizontalScalingValue;

            // Nothing is appended when the owner is not a HorizontalScalingValue; otherwise its
            // scaling operand is written, then a space, then its title.
            if (page != null)
            {
                operatorBuilder.Append(string.Format("{0} ", Operator.ToString((IDomNode)page.GetScaling())));

                operatorBuilder.Append(page.GetTitle());
            }
        }
        internal override IChannel ToInstruction()
        {
            // The current HorizontalScaling is used, so edits made after parsing reach the new
            // instruction.
            IChannel op = new HorizontalScalingValue(HorizontalScaling);
            return op;
        }
    }
}
