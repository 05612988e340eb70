using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets the line width.
    /// </summary>
    public class SetLineWidth: Operator
    {
        private double _width = 1.0;

        internal SetLineWidth(int index, LineWidthOperand width)
            : base(index, width)
        {
            HandleWidth(width);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetLineWidth"/> class
        /// </summary>
        public SetLineWidth(double width)
            : base(-1, null)
        {
            // Stored as given, without a range check.
            _width = width;
        }

        /// <summary>
        /// Gets or sets the thickness, in unit space, of the line.
        /// </summary>
        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// Visitor acceptor
        /// </summary>
        /// <param name="visitor"><see cref="IOperatorSelector"/> visitor</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Always formats the current Width followed by " w", for parsed and built operators alike.
        /// AppendTo writes the held operand instead.
        /// </summary>
        public override string ToString()
        {
            return FloatToStr(_width) + " w";
        }

        private void HandleWidth(LineWidthOperand width)
        {
            // Writes the field directly, not through the property, using the single operand as a
            // double.
            _width = width.GetOperand().GetDoubleValue();
        }

        internal override IContentParser ToOperand()
        {
            return new LineWidthOperand(Width);
        }

        /// <summary>
        /// If there is no LineWidthOperand, nothing is appended. Changes to Width do not reach this
        /// output.
        /// </summary>
        internal override void AppendTo(StringBuilder sb)
        {
            LineWidthOperand obj = GetOperands() as LineWidthOperand;
            if (obj != null)
            {
                sb.Append(string.Format("{0} ", Operator.WriteOperand((IPdfObject)obj.GetOperand())));
                sb.Append(obj.GetOperatorName());
            }
        }
    }
}
