using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets the miter limit in the graphics state.
    /// </summary>
    public class SetMiterLimit : Operator
    {
        private double miterLimit;

        internal SetMiterLimit(int pos, MiterLimitOperand c) : base(pos, c)
        {
            this.initCMiterLimit(c);
        }

        /// <summary>
        /// Creates a <i>SetMiterLimit</i> operator.
        /// </summary>
        /// <param name="miterLimit">Miter limit, a number greater than or equal to 1.</param>
        public SetMiterLimit(double miterLimit) : base(-1, null)
        {
            // The value is stored as given; the range of 1 or more is not checked here.
            this.miterLimit = miterLimit;
        }

        /// <summary>
        /// Gets a miter limit value.
        /// </summary>
        public double MiterLimit
        {
            get { return this.miterLimit; }
            set { this.miterLimit = value; }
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

        private void initCMiterLimit(MiterLimitOperand op)
        {
            // Without a parsed limit the value stays 0.
            if (op.GetMiterLimitParam() != null)
            {
                this.MiterLimit = op.GetMiterLimitParam().GetDouble();
            }
        }

        internal override IReadableStream Clone()
        {
            // Uses the current MiterLimit, not the parsed operand.
            return new MiterLimitOperand(this.MiterLimit);
        }

        internal override void writeOperatorName(StringBuilder sbuf)
        {
            // Writes the parsed limit and its tag; a constructed operator appends nothing.
            MiterLimitOperand ml = GetParameter() as MiterLimitOperand;

            if (ml != null)
            {
                sbuf.Append(string.Format(" {0}", writeParam((IPdfObject)ml.GetMiterLimitParam())));
                sbuf.Append(ml.GetTag());
            }
        }
    }
}
