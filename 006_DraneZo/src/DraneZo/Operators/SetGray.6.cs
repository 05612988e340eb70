/*
 * Holds a gray level as a double, read from the first entry of a GrayColorOperand or passed in
 * directly. getColor turns the level into a System.Drawing color with equal channels. ToString
 * defers to the base while __nc0d751430a2ecb2c62ed967f returns an object, and otherwise prints the
 * field followed by OperatorName.
 */
namespace DraneZo.Operators
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using DraneZo.Drawing;

    public class SetGray : SetColorOperator
    {
        private double gray;

        internal SetGray(int inlineImageConditional, GrayColorOperand operands)
            : base(inlineImageConditional, operands)
        {
            this.InitializeOperator(operands);
        }

        public SetGray(double gray)
            : base(-1, null)
        {
            this.gray = gray;
        }

        /// <summary>
        /// Scales to 0–255 using Math.Round's default round-to-even rule, so 0.5 gives 127.5, which
        /// becomes 128. Levels outside 0 to 1 give channel values that Color.FromArgb rejects with
        /// ArgumentException.
        /// </summary>
        public override Color getColor()
        {
            double cfl = 255.0;
            int res = (int)Math.Round(cfl * this.gray);
            return Color.FromArgb(res, res, res);
        }
        public double Gray
        {
            get
            {
                return gray;
            }
            set
            {
                gray = value;
            }
        }

        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            if (this.__nc0d751430a2ecb2c62ed967f() != null)
            {
                return base.ToString();
            }
            // Invariant culture keeps a dot as the decimal separator, so 0.25 prints as "0.25 "
            // plus OperatorName on any locale.
            return string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0} " + OperatorName, gray);
        }

        private void InitializeOperator(GrayColorOperand operands)
        {
            // With no entries, the level keeps its default of 0.
            if (operands.fwls().Count > 0)
            {
                this.gray = operands.fwls()[0].GetDocument().GetDoubleValue();
            }
        }

        internal override global::PdfObject __n200a1bd7e3bc710f66a1e72a()
        {
            return new GrayColorOperand(gray);
        }
    }
}
