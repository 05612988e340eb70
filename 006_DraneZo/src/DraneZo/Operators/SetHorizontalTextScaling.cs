namespace DraneZo.Operators
{
    using System.Text;

    /// <summary>
    /// Sets the horizontal scaling. Horizontal scaling adjusts the width of glyphs by
    /// stretching or compressing them in the horizontal direction.
    /// </summary>
    public class SetHorizontalTextScaling : TextStateOperator
    {
        /// <summary>
        /// A percentage of normal glyph width, so 100 leaves glyphs unscaled and 50 halves their
        /// width.
        /// </summary>
        private double horizintalScaling;

        internal SetHorizontalTextScaling(int pos, HorizontalScaling c) : base(pos, (IReadableStream)c)
        {
            this.initHorizontalScaling(c);
        }

        /// <summary>
        /// Creates a <i>SetHorizontalTextScaling</i> operator.
        /// </summary>
        /// <param name="horizintalScaling">Horisontal scaling; a number specifying the percentage
        /// of the normal width.</param>
        public SetHorizontalTextScaling(double horizintalScaling) : base(-1, (IReadableStream)null)
        {
            this.horizintalScaling = horizintalScaling;
        }

        /// <summary>
        /// Gets a horizontal scaling value.
        /// </summary>
        public double HorizontalScaling
        {
            get { return this.horizintalScaling; }
            set { this.horizintalScaling = value; }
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

        private void initHorizontalScaling(HorizontalScaling op)
        {
            // Goes through the property setter, which stores the value unchanged.
            this.HorizontalScaling = op.GetScale().GetDouble();
        }

        /// <summary>
        /// Writes the scale as parsed, so a later HorizontalScaling change is not reflected here.
        /// </summary>
        internal override void writeOperatorName(StringBuilder sbuf)
        {
            HorizontalScaling hs = GetParameter() as HorizontalScaling;

            if (hs != null)
            {
                sbuf.Append(string.Format(" {0}", writeParam((IPdfObject)hs.GetScale())));
                sbuf.Append(hs.GetTag());
            }
        }

        /// <summary>
        /// Uses the current value: after setting 50 on a parsed operator, the clone carries 50
        /// while writeOperatorName still writes the parsed number.
        /// </summary>
        internal override IReadableStream Clone()
        {
            return new HorizontalScaling(this.HorizontalScaling);
        }
    }
}
