namespace DraneZo.Operators
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Sets the color space to DeviceGray (or the DefaultGray color space) and sets the gray
    /// level to use for nonstroking operations. The <i>gray</i> operand replaces the current
    /// nonstroking color components, pop them from the operand stack.
    /// </summary>
    public class SetGray : SetColorOperator
    {
        private double gray;

        internal SetGray(int pos, GrayOperand c) : base(pos, c)
        {
            this.initFillGray(c);
        }

        /// <summary>
        /// Creates a <i>SetGray</i> operator.
        /// </summary>
        /// <param name="gray">Gray component.</param>
        public SetGray(double gray) : base(-1, null)
        {
            this.gray = gray;
        }

        /// <summary>
        /// Returns Color object that combines a RGB color.
        /// </summary>
        /// <returns>A object that combines to RGB color. Alpha chanel equal 255.</returns>
        public override System.Drawing.Color getColor()
        {
            // Maps gray 0..1 onto 0..255 with banker's rounding: 0.5 gives 127.5, rounded to 128.
            // A gray outside 0..1 yields a component outside 0..255, and Color.FromArgb throws
            // ArgumentException.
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
        /// General method intended for performing of actions upon each operator.
        /// </summary>
        /// <param name="visitor">Instance of classes implementing interface
        /// <B>IOperatorSelector</B>.
        /// </param>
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
            // Only operators built by the constructor format themselves; parsed ones defer to the
            // base output. Invariant culture keeps a dot as decimal separator, and "0.##" keeps at
            // most two decimals: 0.333 prints "0.33 g".
            if (this.GetParameter() == null)
            {
                  return string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0:0.##} g", this.gray);
            }
            return base.ToString();
        }

        private void initFillGray(GrayOperand c)
        {
            // With no operand the gray stays 0.
            if (c.GetOperands().Count > 0)
            {
                this.gray = c.GetOperands()[0].GetFilter().GetDouble();
            }
        }

        /// <summary>
        /// Takes the current Gray, including changes made after parsing.
        /// </summary>
        internal override IReadableStream Clone()
        {
            return new GrayOperand(this.gray);
        }
    }
}
