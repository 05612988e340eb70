using System;
using System.Drawing;
using System.Globalization;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets the stroking color space to DeviceGray and set gray level G.
    /// </summary>
    public class SetGrayStroke : SetColorOperator
    {
        private double _gray;

        internal SetGrayStroke(int index, GrayStrokeOperand gray)
            : base(index, gray)
        {
            HandleGray(gray);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetGrayStroke"/> class
        /// </summary>
        public SetGrayStroke(double gray)
            : base(-1, null)
        {
            _gray = gray;
        }

        /// <summary>
        /// Gets a <see cref="T:System.Drawing.Color"/> structure representing the color specified by the color operator.
        /// </summary>
        public override Color getColor()
        {
            // Same mapping as the fill variant. For example, 0.5 gives 127.5, which rounds to even
            // as 128. A level outside 0..1 makes Color.FromArgb throw ArgumentException.
            double c = 255.0;
            int col = (int)Math.Round(c * this._gray);
            return Color.FromArgb(col, col, col);
        }

        /// <summary>
        /// Gets or sets gray value.
        /// </summary>
        public double Gray
        {
            get { return _gray; }
            set { _gray = value; }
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
        /// Parsed operators use the base text. Built ones write the invariant-culture value
        /// followed by "G", so the decimal separator is always a point.
        /// </summary>
        public override string ToString()
        {
            if (GetOperands() != null)
                return base.ToString();
            else return string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0} G", _gray);
        }

        private void HandleGray(GrayStrokeOperand gray)
        {
            // With no operands, Gray stays at 0. Only the first operand is read.
            if (gray.GetOperandList().Count > 0)
                Gray = gray.GetOperandList()[0].GetNumber().GetDoubleValue();
        }

        internal override IContentParser ToOperand()
        {
            return new GrayStrokeOperand(Gray);
        }
    }
}
