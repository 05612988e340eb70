/*
 * Maps between the public LineJoin style and the LineJoinCode kept for the line join operator. The
 * constructor and the Join setter store a code through GetLineJoinType, and the Join getter
 * converts it back with GetLineJoinStyle. ToOperand builds a LineJoinOperand from the stored code,
 * and AppendTo writes the operand held by the base.
 */
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets the line join style.
    /// </summary>
    public class SetLineJoin: Operator
    {
        private LineJoinCode _type;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetLineJoin"/> class
        /// </summary>
        public SetLineJoin(LineJoin join)
            : base(-1, null)
        {
            _type = GetLineJoinType(join);
        }

        /// <summary>
        /// Gets or sets line join.
        /// </summary>
        public LineJoin Join
        {
            get { return GetLineJoinStyle(_type); }
            set { _type = GetLineJoinType(value); }
        }

        private LineJoin GetLineJoinStyle(LineJoinCode joinType)
        {
            switch (joinType)
            {
                case LineJoinCode.Bevel: return LineJoin.BevelJoin;
                case LineJoinCode.Miter: return LineJoin.MiterJoin;
                case LineJoinCode.Round: return LineJoin.RoundJoin;
            }
            // Any code other than Bevel, Miter and Round reads back as MiterJoin, so Join always
            // returns one of the three styles handled here.
            return LineJoin.MiterJoin;
        }

        private LineJoinCode GetLineJoinType(LineJoin c)
        {
            switch (c)
            {
                case LineJoin.BevelJoin: return LineJoinCode.Bevel;
                case LineJoin.MiterJoin: return LineJoinCode.Miter;
                case LineJoin.RoundJoin: return LineJoinCode.Round;
            }
            // A LineJoin value other than the three handled ones is stored as Miter.
            return LineJoinCode.Miter;
        }

        /// <summary>
        /// Visitor acceptor
        /// </summary>
        /// <param name="visitor"><see cref="IOperatorSelector"/> visitor</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        internal override IContentParser ToOperand()
        {
            return new LineJoinOperand(_type);
        }

        internal override void AppendTo(StringBuilder sb)
        {
            LineJoinOperand obj = GetOperands() as LineJoinOperand;
            // Nothing is written unless GetOperands() yields a LineJoinOperand.
            if (obj != null)
            {
                sb.Append(string.Format("{0} ", Operator.WriteOperand((IPdfObject)obj.GetOperand())));
                sb.Append(obj.GetOperatorName());
            }
        }
    }
}
