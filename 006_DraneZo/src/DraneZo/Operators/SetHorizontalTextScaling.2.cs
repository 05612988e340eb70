using DraneZo.Engine;
using DraneZo.Engine.Text;
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Represents operator that sets horizontal text scaling.
    /// </summary>
    public class SetHorizontalTextScaling : TextStateOperator
    {
        /// <summary>
        /// The scaling is stored exactly as read or given; no conversion is applied.
        /// </summary>
        private double _horizontalScaling;

        internal SetHorizontalTextScaling(int offset, HorizontalScalingOperand obj) : base(offset, obj)
        {
            ParseArguments(obj);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetHorizontalTextScaling"/> class.
        /// </summary>
        /// <param name="horizintalScaling">Horizontal scaling value.</param>
        public SetHorizontalTextScaling(double horizintalScaling) : base(-1, (IContentStream)null)
        {
            _horizontalScaling = horizintalScaling;
        }

        /// <summary>
        /// Gets or sets horizontal text scalaing factor applied to text limes width.
        /// </summary>
        public double HorizontalScaling
        {
            get
            {
                return _horizontalScaling;
            }
            set
            {
                _horizontalScaling = value;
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

        /// <summary>
        /// Goes through the property setter, so any logic added to the setter also runs during
        /// parsing.
        /// </summary>
        private void ParseArguments(HorizontalScalingOperand arguments)
        {
            HorizontalScaling = arguments.GetScaling().ToDouble();
        }

        /// <summary>
        /// Writes the parsed operand, so later changes to HorizontalScaling are not reflected here.
        /// ToContentItem does reflect them.
        /// </summary>
        internal override void WriteTo(StringBuilder builder)
        {
            var arr = GetOperands() as HorizontalScalingOperand;
            if (arr != null)
            {
                builder.Append(string.Format(ResourceStrings.GetText(-924281230), GetString(arr.GetScaling())));
                builder.Append(arr.GetName());
            }
        }

        internal override IContentStream ToContentItem()
        {
            return new HorizontalScalingOperand(HorizontalScaling);
        }
    }
}
