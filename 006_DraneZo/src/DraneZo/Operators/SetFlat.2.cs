using DraneZo.Engine;
using DraneZo.Engine.Text;
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Represents operator that sets path flatness.
    /// </summary>
    public class SetFlat : Operator
    {
        /// <summary>
        /// Flatness is kept as given, with no range check.
        /// </summary>
        private double _flatness = 0.0;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetFlat"/> class.
        /// </summary>
        /// <param name="flatness">Flatness param.</param>
        public SetFlat(double flatness) : base(-1, null)
        {
            _flatness = flatness;
        }

        /// <summary>
        /// Parsed form: the value comes from the operand object, which WriteTo writes back
        /// unchanged.
        /// </summary>
        internal SetFlat(int offset, FlatnessOperand obj) : base(offset, obj)
        {
            ParseArguments(obj);
        }

        /// <summary>
        /// Gets or sets the flatness value.
        /// </summary>
        public double Flatness
        {
            get
            {
                return _flatness;
            }
            set
            {
                _flatness = value;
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

        private void ParseArguments(FlatnessOperand arguments)
        {
            _flatness = arguments.GetFlatness().ToDouble();
        }

        /// <summary>
        /// Built from the current Flatness, so changes made through the setter appear here but not
        /// in WriteTo.
        /// </summary>
        internal override IContentStream ToContentItem()
        {
            return new FlatnessOperand(_flatness);
        }
        /// <summary>
        /// Writes the parsed operand, not _flatness. Nothing is written when no FlatnessOperand is
        /// held.
        /// </summary>
        internal override void WriteTo(StringBuilder builder)
        {
            var op = GetOperands() as FlatnessOperand;
            if (op != null)
            {
                builder.Append(string.Format(ResourceStrings.GetText(-924281230), GetString(op.GetFlatness())));
                builder.Append(op.GetName());
            }
        }
    }
}
