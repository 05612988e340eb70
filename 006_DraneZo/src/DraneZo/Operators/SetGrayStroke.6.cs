/*
 * Keeps a gray level for stroking as a double, parsed from the first entry of a GrayStrokeOperand
 * or passed in directly. getColor converts it to an equal-channel System.Drawing color.
 * __n200a1bd7e3bc710f66a1e72a creates a GrayStrokeOperand from the field. ToString prints the
 * field only when __nc0d751430a2ecb2c62ed967f returns null.
 */
namespace DraneZo.Operators
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using DraneZo.Drawing;

    public class SetGrayStroke : SetColorOperator
    {
        private double gray;

        internal SetGrayStroke(int inlineImageConditional, GrayStrokeOperand operands)
            : base(inlineImageConditional, operands)
        {
            this.InitializeOperator(operands);
        }

        public SetGrayStroke(double gray)
            : base(-1, null)
        {
            this.gray = gray;
        }

        /// <summary>
        /// A level of 1.0 maps to 255 on each channel and 0.2 maps to 51, with alpha left at 255 by
        /// the three-argument FromArgb. Values below 0 or above 1 make FromArgb throw.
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
            // Base formatting wins while an operand object exists, so a Gray set afterwards does
            // not show in this text.
            if (this.__nc0d751430a2ecb2c62ed967f() != null)
            {
                return base.ToString();
            }
            return string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0} " + OperatorName, gray);
        }

        private void InitializeOperator(GrayStrokeOperand operands)
        {
            // Only the first entry is read, and the field stays 0 when the list is empty.
            if (operands.fwls().Count > 0)
            {
                this.gray = operands.fwls()[0].GetDocument().GetDoubleValue();
            }
        }

        internal override global::PdfObject __n200a1bd7e3bc710f66a1e72a()
        {
            return new GrayStrokeOperand(gray);
        }
    }
}
