/*
 * Keeps a line cap in the engine's LineCapValue form and converts to and from the public LineCap
 * on every read or write of Cap. The parsed constructor casts the operand's integer straight to
 * LineCapValue, while the public constructor and setter go through FromLineCap. ToContentItem
 * builds a new operand from the stored value, and WriteTo echoes the original operand.
 */
using DraneZo.Engine;
using DraneZo.Engine.Text;
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Represents operator that sets line cap.
    /// </summary>
    public class SetLineCap : Operator
    {
        private LineCapValue _cap;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetLineCap"/> class.
        /// </summary>
        /// <param name="cap">Line cap.</param>
        public SetLineCap(LineCap cap) : base(-1, null)
        {
            _cap = FromLineCap(cap);
        }

        internal SetLineCap(int offset, LineCapOperand obj) : base(offset, obj)
        {
            ParseArguments(obj);
        }

		/// <summary>
		/// Gets or sets line cap.
		/// </summary>
		public LineCap Cap
		{
			get
			{
				return ConvertCap(_cap);
			}
			set
			{
				_cap = FromLineCap(value);
			}
		}

		/// <summary>
		/// Any value outside the three cases, such as an out-of-range integer cast in
		/// ParseArguments, reads back as ButtCap.
		/// </summary>
		private LineCap ConvertCap(LineCapValue source)
		{
			switch (source)
			{
				case LineCapValue.RoundCap:
					return LineCap.RoundCap;
				case LineCapValue.ButtCap:
					return LineCap.ButtCap;
				case LineCapValue.SquareCap:
					return LineCap.SquareCap;
			}

			return LineCap.ButtCap;
		}

		internal static LineCapValue FromLineCap(LineCap value)
		{
			switch (value)
			{
				case LineCap.RoundCap:
					return LineCapValue.RoundCap;
				case LineCap.ButtCap:
					return LineCapValue.ButtCap;
				case LineCap.SquareCap:
					return LineCapValue.SquareCap;
			}

			return LineCapValue.ButtCap;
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
            return new LineCapOperand(_cap);
        }
        private void ParseArguments(LineCapOperand arguments)
        {
            // The cast does no range check, so an unmatched integer is kept as is and passed on by
            // ToContentItem even though Cap reports ButtCap.
            _cap = (LineCapValue)arguments.GetCap().ToInt32();
        }
        internal override void WriteTo(StringBuilder builder)
        {
            var op = GetOperands() as LineCapOperand;
            if (op != null)
            {
                builder.Append(string.Format(ResourceStrings.GetText(-924281230), GetString(op.GetCap())));
                builder.Append(op.GetName());
            }
        }
    }
}
