using System;
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets the line width in the graphics state.
    /// </summary>
    public class SetLineWidth : Operator
    {
        private double width = 1;

        internal SetLineWidth(int pos, LineWidthOperand c) : base(pos, c)
        {
            this.initSetLineWidth(c);
        }

        /// <summary>
        /// Creates a <i>SetLineWidth</i> operator.
        /// </summary>
        /// <param name="width">Line width, a number expressed in unit of default PDF user space
        /// coordinates.</param>
        public SetLineWidth(double width) : base(-1, null)
        {
            this.width = width;
        }

        /// <summary>
        /// Gets a line width.
        /// </summary>
        public double Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        /// <summary>
        /// Performs actions for the current content operator.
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
            // Always prints the current width, whereas writeOperatorName prints the parsed
            // operand.
            return FloatToStr(this.width) + " w";
        }

        private void initSetLineWidth(LineWidthOperand c)
        {
            // Both constructors overwrite the initial width of 1.
            this.width = c.GetLineWidthParam().GetDouble();
        }

        /// <summary>
        /// Built from the current Width, so values set after parsing appear in the clone.
        /// </summary>
        internal override IReadableStream Clone()
        {
            return new LineWidthOperand(this.width);
        }

        internal override void writeOperatorName(StringBuilder sbuf)
        {
            // Only a parsed operator has a LineWidthOperand; otherwise nothing is appended.
            LineWidthOperand lw = GetParameter() as LineWidthOperand;

            if (lw != null)
            {
                sbuf.Append(string.Format(" {0}", writeParam((IPdfObject)lw.GetLineWidthParam())));
                sbuf.Append(lw.GetTag());
            }
        }
    }
}
