using System;
using System.Drawing;
using System.Globalization;
using DraneZo.Engine;
using DraneZo.Engine.Drawing;

namespace DraneZo.Operators
{
    /// <summary>
    /// Represents 'sets gray fill value' operator.
    /// </summary>
    public class SetGray : SetColorOperator
    {
        /// <summary>
        /// Gray is expected in 0..1, where 0 is black and 1 is white.
        /// </summary>
        private double _gray;

        internal SetGray(int offset, GrayColorOperand obj) : base(offset, obj)
        {
            ParseArguments(obj);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetGray"/> class.
        /// </summary>
        /// <param name="gray">Gray value.</param>
        public SetGray (double gray) : base(-1, null)
        {
            _gray = gray;
        }

        /// <summary>
        /// Gets color constructed from operator parameters.
        /// </summary>
        /// <returns></returns>
        public override Color getColor()
        {
            // Scales 0..1 to 0..255 with Math.Round. Its default to-even rounding makes 0.5 give
            // 127.5, which becomes 128. Values outside 0..1 give components that Color.FromArgb
            // rejects with an ArgumentException.
            var cv = 255.0;
            var cvi = (int)Math.Round(cv * _gray);

            return Color.FromArgb(cvi, cvi, cvi);
        }

        /// <summary>
        /// Gets or sets the gray.
        /// </summary>
        /// <value>The gray.</value>
        public double Gray
        {
            get
            {
                return _gray;
            }
            set
            {
                _gray = value;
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
        /// <inheritdoc/>
        public override string ToString()
        {
            // Parsed instances defer to the base text. Constructed ones format _gray with the
            // invariant culture, so the decimal separator is always '.'.
            if (GetOperands() != null)
            {
                return base.ToString();
            }

            return string.Format(CultureInfo.InvariantCulture, ResourceStrings.GetText(-924014919), this._gray);
        }

        private void ParseArguments(GrayColorOperand arguments)
        {
            // With no components the gray stays 0, which is black.
            if (arguments.GetComponents().Count > 0)
            {
                _gray = arguments.GetComponents()[0].GetSize().ToDouble();
            }
        }

        /// <summary>
        /// Built from the current Gray, so changes made through the setter are carried into the new
        /// operand.
        /// </summary>
        internal override IContentStream ToContentItem()
        {
            return new GrayColorOperand(_gray);
        }
    }
}
