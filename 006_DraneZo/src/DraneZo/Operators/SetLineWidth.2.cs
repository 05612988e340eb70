using DraneZo.Engine;
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Represents operator that sets line width.
    /// </summary>
    public class SetLineWidth : Operator
    {
        /// <summary>
        /// Both constructors overwrite this default, one from the argument and one from the parsed
        /// operand.
        /// </summary>
        private double _width = 1.0;

        internal SetLineWidth(int offset, LineWidthOperand obj) : base(offset, obj)
        {
            ParseArguments(obj);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetLineWidth"/> class.
        /// </summary>
        /// <param name="width">Line width.</param>
        public SetLineWidth(double width) : base(-1, null)
        {
            _width = width;
        }

        /// <summary>
        /// Gets or sets the line width.
        /// </summary>
        public double Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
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

        /// <inheritdoc />
        public override string ToString()
        {
            // Always formatted from _width, so changes made through the setter show up here but
            // not in WriteTo.
            return FloatToStr(_width) + ResourceStrings.GetText(-924336227);
        }

        private void ParseArguments(LineWidthOperand arguments)
        {
            // The width is read without a range check.
            _width = arguments.GetWidth().ToDouble();
        }
        internal override IContentStream ToContentItem()
        {
            return new LineWidthOperand(_width);
        }
        internal override void WriteTo(StringBuilder builder)
        {
            var op = GetOperands() as LineWidthOperand;
            if (op != null)
            {
                // Writes the parsed operand, not the current Width.
                builder.Append(string.Format(ResourceStrings.GetText(-924281230), GetString(op.GetWidth())));
                builder.Append(op.GetName());
            }
        }
    }
}
