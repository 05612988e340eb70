using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Representation of 'J' operator.
    /// </summary>
    public class SetLineCap : Operator
    {
        /// <summary>
        /// Line cap type.
        /// </summary>
        private LineCapStyle cap;

        /// <summary>
        /// Initializes a Line Cap.
        /// </summary>
        /// <param name="cap">Type of Line cap.</param>
        public SetLineCap(LineCap cap)
            : base(-1, null)
        {
            // The cap is stored in its content-stream form and converted back on each read of Cap.
            this.cap = EncodeCap(cap);
        }
        
        /// <summary>
        /// Object initialization.
        /// </summary>
        /// <param name="index">Operator index.</param>
        /// <param name="atom">Line cap operand.</param>
        internal SetLineCap(int index, LineCapOperand atom)
            : base(index, atom)
        {
            Init(atom);
        }
        
        /// <summary>
        /// Gets or sets the line cap.
        /// </summary>
        public LineCap Cap
        {
            get
            {               
                return PdfCapToLineCap(cap);
            }
            set
            {
                cap = EncodeCap(value);
            }
        }

        /// <summary>
        /// Any LineCapStyle value outside the three known styles reads back as ButtCap.
        /// </summary>
        private LineCap PdfCapToLineCap(LineCapStyle capTemp)
        {
            switch (capTemp)
            {
                case LineCapStyle.ROUND_CAP:
                    return LineCap.RoundCap;
                case LineCapStyle.BUTT_CAP:
                    return LineCap.ButtCap;
                case LineCapStyle.PROJECTING_SQUARE_CAP:
                    return LineCap.SquareCap;
            }

            return LineCap.ButtCap;
        }
        
        /// <summary>
        /// Unknown LineCap values are encoded as BUTT_CAP, so a cap set this way is always one of
        /// the three styles.
        /// </summary>
        internal static LineCapStyle EncodeCap(LineCap lineCap)
        {
            switch (lineCap)
            {
                case LineCap.RoundCap:
                    return LineCapStyle.ROUND_CAP;
                case LineCap.ButtCap:
                    return LineCapStyle.BUTT_CAP;
                case LineCap.SquareCap:
                    return LineCapStyle.PROJECTING_SQUARE_CAP;
            }

            return LineCapStyle.BUTT_CAP;
        }

        /// <summary>
        /// Call visitor’s appropriate visit method.
        /// </summary>
        /// <param name="visitor">Visitor.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }
        
        /// <summary>
        /// Convert current operator to another, prepared for packaging.
        /// </summary>
        /// <returns>New operand.</returns>
        internal override IOperatorSource ToOperation()
        {
            var atom = new LineCapOperand(cap);
            return atom;
        }

        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="atom">Line cap operand.</param>
        private void Init(LineCapOperand atom)
        {
            // The integer operand is cast straight to LineCapStyle, so it relies on that enum's
            // numbers matching the operand codes; a value with no matching name is kept as is and
            // reads back as ButtCap.
            cap = (LineCapStyle)atom.GetValue().AsInt32();
        }

        /// <summary>
        /// Write this operator to content stream.
        /// </summary>
        /// <param name="result">Result</param>
        internal override void WriteOperands(StringBuilder result)
        {

            // Writes the source operand as read; a cap changed through Cap is carried only by
            // ToOperation.
            LineCapOperand nm = GetSource() as LineCapOperand;
            if (nm != null)
            {
                result.Append(string.Format("{0}", AppendOperlands((IDictionaryItem)nm.GetValue())));
                result.Append(nm.EOL());
            }
        }
    }
}
