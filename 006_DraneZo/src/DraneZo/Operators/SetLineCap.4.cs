/*
 * Converts between the public LineCap style and the LineCapCode stored for the line cap operator.
 * A parsed LineCapOperand supplies an integer that is cast to LineCapCode. The public constructor
 * and the Cap setter map a LineCap through FromLineCap, and the Cap getter maps back with
 * GetLineCapStyle. ToOperand builds a new operand from the stored code, and AppendTo writes the
 * operand held by the base.
 */
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets the line cap style.
    /// </summary>
    public class SetLineCap : Operator
    {
        private LineCapCode _type;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetLineCap"/> class
        /// </summary>
        public SetLineCap(LineCap cap) : base(-1, null)
        {
            _type = FromLineCap(cap);
        }

        internal SetLineCap(int index, LineCapOperand cap)
            : base(index, cap)
        {
            HandleType(cap);
        }

        /// <summary>
        /// Gets or sets line cap style.
        /// </summary>
        public LineCap Cap
        {
            get { return GetLineCapStyle(_type); }
            set { _type = FromLineCap(value); }
        }

        private LineCap GetLineCapStyle(LineCapCode capType)
        {
            switch (capType)
            {
                case LineCapCode.Round: return LineCap.RoundCap;
                case LineCapCode.Butt: return LineCap.ButtCap;
                case LineCapCode.Square: return LineCap.SquareCap;
            }
            // Any code other than Round, Butt and Square reads back as ButtCap.
            return LineCap.ButtCap;
        }
        internal static LineCapCode FromLineCap(LineCap style)
        {
            switch (style)
            {
                case LineCap.RoundCap: return LineCapCode.Round;
                case LineCap.ButtCap: return LineCapCode.Butt;
                case LineCap.SquareCap: return LineCapCode.Square;
            }
            // A LineCap value other than the three handled ones is stored as Butt.
            return LineCapCode.Butt;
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
            return new LineCapOperand(_type);
        }

        private void HandleType(LineCapOperand cap)
        {
            // The integer is cast without a range check, so a value with no LineCapCode member is
            // kept as it is. Cap then reports ButtCap, while ToOperand passes on the raw code.
            _type = (LineCapCode)cap.GetOperand().GetIntValue();
        }

        internal override void AppendTo(StringBuilder sb)
        {
            LineCapOperand obj = GetOperands() as LineCapOperand;
            if (obj != null)
            {
                sb.Append(string.Format("{0} ", Operator.WriteOperand((IPdfObject)obj.GetOperand())));
                sb.Append(obj.GetOperatorName());
            }
        }
    }
}
