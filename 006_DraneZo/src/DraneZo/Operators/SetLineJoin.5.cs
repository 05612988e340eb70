using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Representation of  Line Join Type in Pdf.
    /// </summary>
    public class SetLineJoin : Operator
    {
        /// <summary>
        /// Line join type.
        /// </summary>
        private LineJoinStyle join;

        /// <summary>
        /// Initializes the operator from a LineJoin, with index -1 and no source, so the join comes
        /// only from the argument.
        /// </summary>
        public SetLineJoin(LineJoin join)
            : base(-1, null)
        {
            this.join = PdfLineJoin(join);
        }
        
        /// <summary>
        /// Gets or sets the Line Join.
        /// </summary>
        public LineJoin Join
        {
            get
            {
                return PdfLineJoinToAsposeLineJoin(join);
            }
            set
            {
                join = PdfLineJoin(value);
            }
        }

        /// <summary>
        /// Any LineJoinStyle other than the three known ones reads back as MiterJoin.
        /// </summary>
        private LineJoin PdfLineJoinToAsposeLineJoin(LineJoinStyle joinTemp)
        {
            switch (joinTemp)
            {
                case LineJoinStyle.BEVEL_JOIN:
                    return LineJoin.BevelJoin;
                case LineJoinStyle.MITER_JOIN:
                    return LineJoin.MiterJoin;
                case LineJoinStyle.ROUND_JOIN:
                    return LineJoin.RoundJoin;
            }

            return LineJoin.MiterJoin;
        }

        /// <summary>
        /// Convert LineJoin To the content stream line join.
        /// </summary>
        /// <param name="lineJoin">The Line Join Type.</param>
        ///<return>The Pdf Line Join.</return>
        private LineJoinStyle PdfLineJoin(LineJoin lineJoin)
        {
            // Unknown LineJoin values fall back to MITER_JOIN, so a join set this way is always
            // one of the three styles.
            switch (lineJoin)
            {
                case LineJoin.BevelJoin:
                    return LineJoinStyle.BEVEL_JOIN;
                case LineJoin.MiterJoin:
                    return LineJoinStyle.MITER_JOIN;
                case LineJoin.RoundJoin:
                    return LineJoinStyle.ROUND_JOIN;
            }

            return LineJoinStyle.MITER_JOIN;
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
            // Built from the stored join, so changes made through Join are kept.
            var atom = new LineJoinOperand(join);
            return atom;
        }

        /// <summary>
        /// Write this operator to content stream.
        /// </summary>
        /// <param name="result">Result</param>
        internal override void WriteOperands(StringBuilder result)
        {

            // Only an operator with a LineJoinOperand source writes anything here, and it writes
            // the operand as read.
            LineJoinOperand nm = GetSource() as LineJoinOperand;
            if (nm != null)
            {
                result.Append(string.Format("{0}", AppendOperlands((IDictionaryItem)nm.GetValue())));
                result.Append(nm.EOL());
            }
        }
    }
}
