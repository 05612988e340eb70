namespace DraneZo.Operators
{
    using System.Text;

    /// <summary>
    /// Sets the line cap style in the graphics state.
    /// </summary>
    public class SetLineCap : Operator
    {
        /// <summary>
        /// Stored as an IDashPattern code; Cap converts in both directions on every access.
        /// </summary>
        private IDashPattern cap;

        /// <summary>
        /// Creates a <i>SetLineCap</i> operator.
        /// </summary>
        /// <param name="cap">A <see cref="LineCap">line cap</see> style to be set.</param>
        public SetLineCap(LineCap cap) : base(-1, null)
        {
            this.cap = ToLineCapCode(cap);
        }

        internal SetLineCap(int pos, LineCapOperand c) : base(pos, c)
        {
            this.initSetLineCap(c);
        }

        /// <summary>
        /// Gets a line cap style.
        /// </summary>
        public LineCap Cap
        {
            get { return toLineCap(this.cap); }
            set { this.cap = ToLineCapCode(value); }
        }

        /// <summary>
        /// A code outside the three listed members reads back as ButtCap.
        /// </summary>
        private LineCap toLineCap(IDashPattern lc)
        {
            switch (lc)
            {
                case IDashPattern.RoundCap:
                    return LineCap.RoundCap;

                case IDashPattern.ButtCap:
                    return LineCap.ButtCap;

                case IDashPattern.SquareCap:
                    return LineCap.SquareCap;
            }

            return LineCap.ButtCap;
        }

        /// <summary>
        /// A LineCap value outside the three listed members is stored as ButtCap.
        /// </summary>
        internal static IDashPattern ToLineCapCode(LineCap lc)
        {
            switch (lc)
            {
                case LineCap.RoundCap:
                    return IDashPattern.RoundCap;

                case LineCap.ButtCap:
                    return IDashPattern.ButtCap;

                case LineCap.SquareCap:
                    return IDashPattern.SquareCap;
            }

            return IDashPattern.ButtCap;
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

        internal override IReadableStream Clone()
        {
            return new LineCapOperand(this.cap);
        }

        private void initSetLineCap(LineCapOperand op)
        {
            // The parsed integer is cast without a range check. An unknown code is kept as is,
            // passed on unchanged by Clone, and only shown as ButtCap through Cap.
            this.cap = (IDashPattern)op.GetLineCapParam().GetInt();
        }

        internal override void writeOperatorName(StringBuilder sbuf)
        {
            // Writes the parsed parameter, not the current Cap; nothing is written for a
            // constructed operator.
            LineCapOperand lc = GetParameter() as LineCapOperand;

            if (lc != null)
            {
                sbuf.Append(string.Format(" {0}", writeParam((IPdfObject)lc.GetLineCapParam())));
                sbuf.Append(lc.GetTag());
            }
        }
    }
}
