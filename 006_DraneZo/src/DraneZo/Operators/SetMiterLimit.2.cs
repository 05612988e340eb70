using DraneZo.Annotations;
using DraneZo.Engine;
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Represents operator that sets miter limit.
    /// </summary>
    public class SetMiterLimit : Operator
    {
        /// <summary>
        /// Stays 0 when the parsed operand carries no miter limit.
        /// </summary>
        private double _miterLimit;

        internal SetMiterLimit(int offset, MiterLimitOperand obj) : base(offset, obj)
        {
            ParseArguments(obj);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetMiterLimit"/> class.
        /// </summary>
        /// <param name="miterLimit">Miter limit.</param>
        public SetMiterLimit(double miterLimit) : base(-1, null)
        {
            _miterLimit = miterLimit;
        }

        /// <summary>
        /// Gets or sets the line miter limit.
        /// </summary>
        public double MiterLimit
        {
            get
            {
                return _miterLimit;
            }
            set
            {
                _miterLimit = value;
            }
        }

        /// <summary>
        /// Accepts operator visitor.
        /// </summary>
        /// <param name="visitor">Operator visitor.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }
        private void ParseArguments(MiterLimitOperand arguments)
        {
            // A missing value is tolerated and leaves the default in place rather than throwing.
            if (arguments.GetMiterLimit() != null)
            {
                _miterLimit = arguments.GetMiterLimit().ToDouble();
            }
        }

        internal override IContentStream ToContentItem()
        {
            // Built from the current MiterLimit, so changes made through the setter are carried
            // through.
            return new MiterLimitOperand(_miterLimit);
        }
        internal override void WriteTo(StringBuilder builder)
        {
            var op = GetOperands() as MiterLimitOperand;
            if (op != null)
            {
                // Writes the parsed operand and name. Changes made through MiterLimit do not
                // appear here.
                builder.Append(string.Format(ResourceStrings.GetText(-924281230), GetString(op.GetMiterLimit())));
                builder.Append(op.GetName());
            }
        }
    }
}
