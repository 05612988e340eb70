namespace DraneZo.Operators
{
    using System.Text;

    /// <summary>
    /// Sets the line join style in the graphics state.
    /// </summary>
    public class SetLineJoin : Operator
    {
        /// <summary>
        /// Stored as an IRenderMode code; Join converts on each read and write.
        /// </summary>
        private IRenderMode join;

        /// <summary>
        /// Creates a <i>SetLineJoin</i> operator.
        /// </summary>
        /// <param name="join">A <see cref="LineJoin">line join</see> style to be set.</param>
        public SetLineJoin(LineJoin join) : base(-1, null)
        {
            this.join = toLineJoins(join);
        }

        /// <summary>
        /// Gets a line join style.
        /// </summary>
        public LineJoin Join
        {
            get { return toLineJoin(this.join); }
            set { this.join = toLineJoins(value); }
        }

        /// <summary>
        /// A code outside the three listed members reads back as MiterJoin.
        /// </summary>
        private LineJoin toLineJoin(IRenderMode lj)
        {
            switch (lj)
            {
                case IRenderMode.BevelJoin:
                    return LineJoin.BevelJoin;

                case IRenderMode.MiterJoin:
                    return LineJoin.MiterJoin;

                case IRenderMode.RoundJoin:
                    return LineJoin.RoundJoin;
            }

            return LineJoin.MiterJoin;
        }

        /// <summary>
        /// A LineJoin value outside the three listed members is stored as MiterJoin.
        /// </summary>
        private IRenderMode toLineJoins(LineJoin lj)
        {
            switch (lj)
            {
                case LineJoin.BevelJoin:
                    return IRenderMode.BevelJoin;

                case LineJoin.MiterJoin:
                    return IRenderMode.MiterJoin;

                case LineJoin.RoundJoin:
                    return IRenderMode.RoundJoin;
            }

            return IRenderMode.MiterJoin;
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
        /// Carries the stored code, so the clone matches the current Join.
        /// </summary>
        internal override IReadableStream Clone()
        {
            return new LineJoinOperand(this.join);
        }

        internal override void writeOperatorName(StringBuilder sbuf)
        {
            // Writes the parsed parameter, not the current Join; a constructed operator writes
            // nothing.
            LineJoinOperand lj = GetParameter() as LineJoinOperand;

            if (lj != null)
            {
                sbuf.Append(string.Format(" {0}", writeParam((IPdfObject)lj.GetLineJoinParam())));
                sbuf.Append(lj.GetTag());
            }
        }
    }
}
