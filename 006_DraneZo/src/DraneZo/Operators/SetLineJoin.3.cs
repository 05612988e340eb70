/*
 * Stores a line join as the internal LineJoinStyle and exposes it as the public LineJoin through
 * two switch mappings. Those mappings pair bevel with bevel, miter with miter, and round with
 * round. The only constructor takes the public enum, and both it and the Join setter convert
 * inward through ConvertLineJoin. ToInstruction wraps the stored style in a new LineJoinOperand.
 * AppendTo writes the style and title of an owner LineJoinOperand, if one is present.
 */
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets appearance of joins in the path
    /// </summary>
    public class SetLineJoin : Operator
    {
        #region Fields
        LineJoinStyle _joinStyle;
        #endregion

        #region Constructors
        /// <summary>
        /// The public value is converted at construction, so the field always holds the internal
        /// style.
        /// </summary>
        public SetLineJoin(LineJoin join) : base(-1, null)
        {
            _joinStyle = ConvertLineJoin(join);
        }
        #endregion

        #region Properties
        public LineJoin Join
        {
            get { return ConvertJoinStyle(_joinStyle); }
            set { _joinStyle = ConvertLineJoin(value); }
        }
        /// <summary>
        /// A style that matches none of the cases is reported as MiterJoin.
        /// </summary>
        private LineJoin ConvertJoinStyle(LineJoinStyle _joinStyle)
        {
            switch (_joinStyle)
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
        /// A LineJoin value not listed below is stored as MITER_JOIN, so the field only holds one
        /// of three named styles.
        /// </summary>
        private LineJoinStyle ConvertLineJoin(LineJoin _joinStyle)
        {
            switch (_joinStyle)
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
        #endregion

        #region Overrides
        /// <summary>
        /// Accept visitor only implements IOperatorSelector
        /// </summary>
        /// <param name="visitor">IOperatorSelector implementing visitor</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }
        #endregion

        #region Additional functions

        internal override IChannel ToInstruction()
        {
            // The instruction is built from the current style, so changes made through Join are
            // carried into it.
            IChannel op = new LineJoinOperand(_joinStyle);
            return op;
        }
        internal override void AppendTo(StringBuilder operatorBuilder)
        {
            LineJoinOperand page = GetOwner() as LineJoinOperand;

            // Nothing is appended unless the owner is a LineJoinOperand; when it is, its style
            // operand is written, then a space, then its title.
            if (page != null)
            {
                operatorBuilder.Append(string.Format("{0} ", Operator.ToString((IDomNode)page.GetStyle())));

                operatorBuilder.Append(page.GetTitle());
            }
        }
        #endregion
    }
}
