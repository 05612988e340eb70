/*
 * Keeps a line join in the engine's LineJoinValue form; the public constructor and the Join setter
 * store it through ToPdfJoin, and Join reads it back through ConvertJoin. ToContentItem builds a
 * new operand from the stored value. WriteTo writes the operand the instance was created with, if
 * it is a LineJoinOperand, so changes made through Join do not show there.
 */
using DraneZo.Engine;
using DraneZo.Engine.Text;
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Represents operator that sets line join.
    /// </summary>
    public class SetLineJoin : Operator
    {
        private LineJoinValue _join;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetLineJoin"/> class.
        /// </summary>
        /// <param name="join">Line join.</param>
        public SetLineJoin(LineJoin join) : base(-1, null)
        {
            this._join = ToPdfJoin(join);
        }

        /// <summary>
        /// Gets or sets line join.
        /// </summary>
        public LineJoin Join
        {
            get
            {
                return ConvertJoin(this._join);
            }
            set
            {
                _join = ToPdfJoin(value);
            }
        }

            /// <summary>
            /// Both conversions fall back to MiterJoin for any value outside the three cases, so an
            /// unmatched input is stored and reported as a miter join.
            /// </summary>
            private LineJoin ConvertJoin(LineJoinValue source)
		{
			switch (source)
			{
				case LineJoinValue.BevelJoin:
					return LineJoin.BevelJoin;
				case LineJoinValue.MiterJoin:
					return LineJoin.MiterJoin;
				case LineJoinValue.RoundJoin:
					return LineJoin.RoundJoin;
			}

			return LineJoin.MiterJoin;
		}

		private LineJoinValue ToPdfJoin(LineJoin value)
		{
			switch (value)
			{
				case LineJoin.BevelJoin:
					return LineJoinValue.BevelJoin;
				case LineJoin.MiterJoin:
					return LineJoinValue.MiterJoin;
				case LineJoin.RoundJoin:
					return LineJoinValue.RoundJoin;
			}

			return LineJoinValue.MiterJoin;
		}

		/// <summary>
		/// Accepts operator visitor.
		/// </summary>
		/// <param name="visitor">Operator visitor.</param>
		public override void Accept(IOperatorSelector visitor)
		{
            visitor.Visit(this);
        }

        internal override IContentStream ToContentItem()
        {
            return new LineJoinOperand(_join);
        }
        /// <summary>
        /// Each call reads GetOperands, not _join, and appends nothing when the operands are of
        /// another type.
        /// </summary>
        internal override void WriteTo(StringBuilder builder)
        {
            var op = GetOperands() as LineJoinOperand;
            if (op != null)
            {
                builder.Append(string.Format(ResourceStrings.GetText(-924281230), GetString(op.GetJoin())));
                builder.Append(op.GetName());
            }
        }
    }
}
