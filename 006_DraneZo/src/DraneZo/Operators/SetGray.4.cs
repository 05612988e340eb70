using System;
using System.Drawing;
using System.Globalization;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets the non-stroking color space to DeviceGray and set gray level G.
    /// </summary>
    public class SetGray : SetColorOperator
    {
        private double _gray;

        internal SetGray(int index, GrayOperand gray)
            : base(index, gray)
        {
            HandleGray(gray);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetGray"/> class
        /// </summary>
        public SetGray(double gray)
            : base(-1, null)
        {
            _gray = gray;
        }

        /// <summary>
        /// Gets a <see cref="T:System.Drawing.Color"/> structure representing the color specified by the color operator.
        /// </summary>
        public override Color getColor()
        {
            // Maps a gray level of 0..1 to 0..255 with Math.Round, which rounds halves to even.
            // For example, 0.5 gives 127.5, which becomes 128. A level outside 0..1 gives a
            // component outside 0..255, and Color.FromArgb then throws ArgumentException.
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
        /// Parsed operators keep the base text. Built ones use invariant formatting, so 0.5 is
        /// written "0.5 g" whatever the current culture.
        /// </summary>
        public override string ToString()
        {
            if (GetOperands() != null)
                return base.ToString();
            else return string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0} g", _gray);
        }

        private void HandleGray(GrayOperand gray)
        {
            // An empty operand list leaves Gray at 0.
            if (gray.GetOperandList().Count > 0)
                Gray = gray.GetOperandList()[0].GetNumber().GetDoubleValue();
        }

        internal override IContentParser ToOperand()
        {
            return new GrayOperand(Gray);
        }
    }
}
