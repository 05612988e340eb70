/*
 * Holds a line join style as a LineJoinCode and converts between it and the LineJoin enum with
 * getNo and getBy. The constructor and the Join setter store values through getNo, and the getter
 * reads through getBy. __n200a1bd7e3bc710f66a1e72a builds a LineJoinOperand from the stored code.
 * __n094451f49b892cc4eaef1de5 writes the __nc0d751430a2ecb2c62ed967f object's value through
 * akao().
 */
namespace DraneZo.Operators
{
    using System.Text;
    using DraneZo.Drawing;

    public class SetLineJoin : Operator
    {
        private LineJoinCode join;

        public SetLineJoin(LineJoin join)
            : base(-1, null)
        {
            this.join = getNo(join);
        }

        public LineJoin Join
        {
            get
            {
                return getBy(join);
            }
            set
            {
                join = getNo(value);
            }
        }

        /// <summary>
        /// Any code outside the three named joins reads back as MiterJoin.
        /// </summary>
        private LineJoin getBy(LineJoinCode ijoin)
        {
            switch (ijoin)
            {
                case LineJoinCode.BevelJoin:
                    return LineJoin.BevelJoin;

                case LineJoinCode.MiterJoin:
                    return LineJoin.MiterJoin;

                case LineJoinCode.RoundJoin:
                    return LineJoin.RoundJoin;

                default:
                    return LineJoin.MiterJoin;
            }
        }

        /// <summary>
        /// A LineJoin value outside the three named joins, such as an undefined integer cast to
        /// LineJoin, is stored as LineJoinCode.MiterJoin.
        /// </summary>
        private LineJoinCode getNo(LineJoin lineJoin)
        {
            switch (lineJoin)
            {
                case LineJoin.BevelJoin:
                    return LineJoinCode.BevelJoin;

                case LineJoin.MiterJoin:
                    return LineJoinCode.MiterJoin;

                case LineJoin.RoundJoin:
                    return LineJoinCode.RoundJoin;
            }
            return LineJoinCode.MiterJoin;
        }

        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        internal override global::PdfObject __n200a1bd7e3bc710f66a1e72a()
        {
            // Uses the stored code directly, so only values that passed through getNo reach the
            // operand.
            return new LineJoinOperand(this.join);
        }

        internal override void __n094451f49b892cc4eaef1de5(StringBuilder streamContent)
        {
            // Appends nothing when the object is missing or is not a LineJoinOperand.
            LineJoinOperand operands = this.__nc0d751430a2ecb2c62ed967f() as LineJoinOperand;
            if (operands != null)
            {
                streamContent.Append(string.Format(" {0}", Operator.gzil((IDomElement)operands.akao())));
                streamContent.Append(operands.__nd078b56f5e7f9bc352e5d966());
            }
        }
    }
}
