/*
 * Represents the flatness tolerance operator, either parsed from content, where the value comes
 * from a RealOperand, or built from a plain double. Flatness holds the value. ToOperand builds a
 * new RealOperand from it, and AppendTo writes the operand held by the base followed by its
 * operator name.
 */
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets the flatness tolerance in the graphics state.
    /// </summary>
    public class SetFlat : Operator
    {
        private double _flatness;
        public SetFlat(double flatness) : base(-1, null)
        {
            _flatness = flatness;
        }

        internal SetFlat(int index, RealOperand flatness)
            : base(index, flatness)
        {
            HandleFlatness(flatness);
        }

        /// <summary>
        /// Gets or sets flatness value.
        /// </summary>
        public double Flatness
        {
            get { return _flatness; }
            set { _flatness = value; }
        }

        /// <summary>
        /// Visitor acceptor
        /// </summary>
        /// <param name="visitor"><see cref="IOperatorSelector"/> visitor</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        private void HandleFlatness(RealOperand flatness)
        {
            Flatness = flatness.GetOperand().GetDoubleValue();
        }

        internal override IContentParser ToOperand()
        {
            return new RealOperand(Flatness);
        }

        internal override void AppendTo(StringBuilder sb)
        {
            // Reads from GetOperands() rather than from Flatness. When that object is not a
            // RealOperand, nothing is appended.
            RealOperand obj = GetOperands() as RealOperand;

            if (obj != null)
            {
                sb.Append(string.Format("{0} ", Operator.WriteOperand((IPdfObject)obj.GetOperand())));
                sb.Append(obj.GetOperatorName());
            }
        }
    }
}
