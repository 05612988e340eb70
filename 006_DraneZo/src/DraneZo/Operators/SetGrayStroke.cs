namespace DraneZo.Operators
{
    using System;
    using System.Globalization;


    /// <summary>
    /// Sets the color space to DeviceGray and sets gray level to use for stroking operations.
    /// </summary>
    public class SetGrayStroke : SetColorOperator
    {
        private double gray;

        internal SetGrayStroke(int pos, GrayStrokeOperand c) : base(pos, c)
        {
            this.initGrayStroke(c);
        }

        /// <summary>
        /// Creates a <i>SetGrayStroke</i> operator.
        /// </summary>
        /// <param name="gray">Gray component.</param>
        public SetGrayStroke(double gray) : base(-1, null)
        {
            this.gray = gray;
        }

        /// <summary>
        /// Returns Color object that combines a RGB color.
        /// </summary>
        /// <returns>A object that combines to RGB color. Alpha chanel equal 255.</returns>
        public override System.Drawing.Color getColor()
        {
            // Same scaling as the fill variant: 0.25 gives 63.75, rounded to 64 for each of R, G
            // and B. A value below 0 or above 1 makes Color.FromArgb throw.
            double max = 255.0;
            int value = (int)Math.Round(max * this.gray);
            return System.Drawing.Color.FromArgb(value, value, value);
        }

        /// <summary>
        /// Gets a gray component.
        /// </summary>
        public double Gray
        {
            get { return this.gray; }
            set { this.gray = value; }
        }

        /// <summary>
        /// Performs actions the the current content operator.
        /// </summary>
        /// <param name="visitor">A <see cref="IOperatorSelector">operators visitor</see> that
        /// visits the current operator.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Operator’s string representation
        /// </summary>
        /// <returns>String representation of the operator</returns>
        public override string ToString()
        {
            // Parsed operators use the base representation. Constructed ones print with invariant
            // culture and up to two decimals, e.g. 1 prints "1 G" and 0.5 prints "0.5 G".
            if (this.GetParameter() == null)
            {
                  return string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0:0.##} G", this.gray);
            }
            return base.ToString();
        }

        private void initGrayStroke(GrayStrokeOperand op)
        {
            // An empty operand list leaves gray at 0.
            if (op.GetOperands().Count > 0)
            {
                this.gray = op.GetOperands()[0].GetFilter().GetDouble();
            }
        }

        /// <summary>
        /// Built from the current Gray, not from the parsed operand.
        /// </summary>
        internal override IReadableStream Clone()
        {
            return new GrayStrokeOperand(this.gray);
        }
    }
}
