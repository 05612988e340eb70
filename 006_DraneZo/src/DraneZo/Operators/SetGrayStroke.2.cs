using System;
using System.Drawing;
using System.Globalization;
using DraneZo.Engine;
using DraneZo.Engine.Drawing;

namespace DraneZo.Operators
{
    /// <summary>
    /// Represents 'sets gray stroke value' operator.
    /// </summary>
    public class SetGrayStroke : SetColorOperator
    {
        /// <summary>
        /// Stroke gray is kept as given. getColor assumes it lies within 0..1.
        /// </summary>
        private double _gray;


        internal SetGrayStroke(int offset, GrayStrokeOperand obj) : base(offset, obj)
        {
            ParseArguments(obj);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetGrayStroke"/> class.
        /// </summary>
        /// <param name="gray">Gray value.</param>
        public SetGrayStroke (double gray) : base(-1, null)
        {
            _gray = gray;
        }


        /// <summary>
        /// Gets color constructed from operator parameters.
        /// </summary>
        /// <returns></returns>
        public override Color getColor()
        {
            // Maps 0..1 to 0..255, the same as the fill variant. For example, 0.25 gives 63.75,
            // which rounds to 64. Results outside 0..255 make Color.FromArgb throw.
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

        /// <inheritdoc />
        public override string ToString()
        {
            // Parsed instances use the base text. Otherwise _gray is formatted invariantly, so the
            // output does not depend on the current culture.
            if (GetOperands() != null)
            {
                return base.ToString();
            }

            return string.Format(CultureInfo.InvariantCulture, ResourceStrings.GetText(-924014923), this._gray);
        }

        private void ParseArguments(GrayStrokeOperand arguments)
        {
            // A missing component leaves the gray at 0.
            if (arguments.GetComponents().Count > 0)
            {
                _gray = arguments.GetComponents()[0].GetSize().ToDouble();
            }
        }

        /// <summary>
        /// Uses the current Gray, not the parsed operand.
        /// </summary>
        internal override IContentStream ToContentItem()
        {
            return new GrayStrokeOperand(_gray);
        }
    }
}
