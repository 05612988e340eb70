namespace DraneZo.Operators
{
    using System.Text;

    /// <summary>
    /// Sets the flatness tolerance in the graphics state.
    /// </summary>
    public class SetFlat : Operator
    {
        private double flatness;

        /// <summary>
        /// Creates a <i>SetFlat</i> operator.
        /// </summary>
        /// <param name="flatness">Flatness tolerance; a number in the range 0 to 100; a value of <i>0</i>
        /// specifies the output device's default flatness tolerance.</param>
        public SetFlat(double flatness) : base(-1, null)
        {
            this.flatness = flatness;
        }

        /// <summary>
        /// Parsed operators keep the RealOperand as their parameter; writeOperatorName later reads
        /// from it.
        /// </summary>
        internal SetFlat(int pos, RealOperand c) : base(pos, c)
        {
            this.initSetFlat(c);
        }

        /// <summary>
        /// Gets a flatness value.
        /// </summary>
        public double Flatness
        {
            get { return this.flatness; }
            set { this.flatness = value; }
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

        private void initSetFlat(RealOperand op)
        {
            this.flatness = op.GetValue().GetDouble();
        }

        /// <summary>
        /// Uses the current Flatness, so a value set after parsing appears in the clone but not in
        /// writeOperatorName output.
        /// </summary>
        internal override IReadableStream Clone()
        {
            return new RealOperand(this.flatness);
        }

        internal override void writeOperatorName(StringBuilder sbuf)
        {
            // Only a parsed operator carries a RealOperand; one made with the public constructor
            // appends nothing here. The written value is the parsed one, not Flatness.
            RealOperand flat = GetParameter() as RealOperand;

            if (flat != null)
            {
                sbuf.Append(string.Format(" {0}", writeParam((IPdfObject)flat.GetValue())));
                sbuf.Append(flat.GetTag());
            }
        }
    }
}
