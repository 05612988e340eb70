/*
 * Stores a line cap as the internal LineCapStyle and exposes it as the public LineCap through two
 * switch mappings. Those mappings pair round with round, butt with butt, and square with
 * projecting square. The public constructor and the Cap setter convert inward with ToCapStyle, and
 * the Cap getter converts back with ConvertCapStyle. A parsed operator casts the operand's integer
 * straight to LineCapStyle. ToInstruction wraps the stored style in a LineCapOperand, while
 * AppendTo writes the owner's own operand and title.
 */
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets appearance of line end
    /// </summary>
    public class SetLineCap : Operator
    {
        #region Fields
        LineCapStyle _capStyle;
        #endregion

        #region Constructors, initialization

        public SetLineCap(LineCap cap) : base(-1, null)
        {
            // The public value is converted immediately, so the class only ever holds the internal
            // style.
            _capStyle = ToCapStyle(cap);
        }

        internal SetLineCap(int anIndex, LineCapOperand op) : base(anIndex, op)
        {
            Init(op);
        }
        #endregion

        #region Properties
        public LineCap Cap
        {
            get { return ConvertCapStyle(_capStyle); }
            set { _capStyle = ToCapStyle(value); }
        }

        /// <summary>
        /// Any style not matched by a case, such as an integer cast in by Init that has no named
        /// member, is reported as ButtCap.
        /// </summary>
        private LineCap ConvertCapStyle(LineCapStyle _capStyle)
        {
            switch (_capStyle)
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
        /// A LineCap value not listed below falls back to BUTT_CAP, which keeps the stored style
        /// within the three named members.
        /// </summary>
        internal static LineCapStyle ToCapStyle(LineCap lineCap)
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
            IChannel op = new LineCapOperand(_capStyle);
            return op;
        }

        private void Init(LineCapOperand op)
        {
            // The integer is cast directly without range checking. An unmatched number is
            // therefore stored as it is, and ToInstruction passes it on unchanged, while the Cap
            // getter reports it as ButtCap.
            _capStyle = (LineCapStyle)op.GetStyle().ToInt32();
        }
        internal override void AppendTo(StringBuilder operatorBuilder)
        {
            LineCapOperand page = GetOwner() as LineCapOperand;

            // Nothing is appended unless the owner is a LineCapOperand; when it is, its style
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
