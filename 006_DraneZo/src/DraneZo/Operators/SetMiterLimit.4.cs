using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets the miter limit.
    /// </summary>
    public class SetMiterLimit: Operator
    {
        private double _miterLimit;

        internal SetMiterLimit(int index, MiterLimitOperand miterLimit)
            : base(index, miterLimit)
        {
            HandleMiterLimit(miterLimit);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetMiterLimit"/> class
        /// </summary>
        public SetMiterLimit(double miterLimit)
            : base(-1, null)
        {
            // Stored as given. No range is checked here.
            _miterLimit = miterLimit;
        }

        /// <summary>
        /// Gets or sets the new miter limit. A new line join style, MiterJoin, is specified with the operator 
        /// that joins path segments together.
        /// </summary>
        public double MiterLimit
        {
            get { return _miterLimit; }
            set { _miterLimit = value; }
        }

        /// <summary>
        /// Visitor acceptor
        /// </summary>
        /// <param name="visitor"><see cref="IOperatorSelector"/> visitor</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        private void HandleMiterLimit(MiterLimitOperand miterLimit)
        {
            // A missing operand leaves MiterLimit at its default of 0.
            if (miterLimit.GetOperand() != null)
                MiterLimit = miterLimit.GetOperand().GetDoubleValue();
        }

        /// <summary>
        /// Built from the current MiterLimit, so property changes are reflected in the returned
        /// operand.
        /// </summary>
        internal override IContentParser ToOperand()
        {
            return new MiterLimitOperand(MiterLimit);
        }

        /// <summary>
        /// Writes the held operand and the operator name, not MiterLimit. If there is no
        /// MiterLimitOperand, nothing is appended.
        /// </summary>
        internal override void AppendTo(StringBuilder sb)
        {
            MiterLimitOperand obj = GetOperands() as MiterLimitOperand;
            if (obj != null)
            {
                sb.Append(string.Format("{0} ", Operator.WriteOperand((IPdfObject)obj.GetOperand())));
                sb.Append(obj.GetOperatorName());
            }
        }
    }
}
