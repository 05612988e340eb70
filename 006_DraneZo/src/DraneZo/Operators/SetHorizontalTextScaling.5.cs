using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Representation of 'Tz' operator.
    /// </summary>
    public class SetHorizontalTextScaling : TextStateOperator
    {
        /// <summary>
        /// Tz takes a percentage of normal glyph width: 100 leaves text unchanged, 50 makes it half
        /// as wide.
        /// </summary>
        private double horizontalScaling;
        
        /// <summary>
        /// Object initialization.
        /// </summary>
        /// <param name="index">Operator index.</param>
        /// <param name="atom">Text scaling operand.</param>
        internal SetHorizontalTextScaling(int index, TextScalingOperand atom)
            : base(index, (IOperatorSource)atom)
        {
            Init(atom);
        }

        /// <summary>
        /// Initializes a new instance of the SetHorizontalTextScaling class.
        /// </summary>
        /// <param name="horizintalScaling">Argument.</param>
        public SetHorizontalTextScaling(double horizintalScaling)
            : base(-1, (IOperatorSource)null)
        {
            this.horizontalScaling = horizintalScaling;
        }

        /// <summary>
        /// Gets or sets horizontal scaling.
        /// </summary>
        public double HorizontalScaling
        {
            get { return horizontalScaling; }
            set { horizontalScaling = value; }            
        }

        /// <summary>
        /// Call visitor’s appropriate visit method.
        /// </summary>
        /// <param name="visitor">Visitor.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }
        
        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="atom">Text scaling operand.</param>
        private void Init(TextScalingOperand atom)
        {
            // The operand's number is used as given, with no range check.
            HorizontalScaling = atom.GetValue().AsDouble();
        }

        /// <summary>
        /// Write this operator to content stream.
        /// </summary>
        /// <param name="result">Result</param>
        internal override void WriteOperands(StringBuilder result)
        {

            // Writes the operand as read, not the current HorizontalScaling; only a
            // TextScalingOperand source produces output.
            TextScalingOperand nm = GetSource() as TextScalingOperand;
            if (nm != null)
            {
                result.Append(string.Format("{0}", AppendOperlands((IDictionaryItem)nm.GetValue())));
                result.Append(nm.EOL());
            }
        }

        internal override IOperatorSource ToOperation()
        {
            // A new operand is made from the current value, so changes made through the property
            // are kept.
            return new TextScalingOperand(HorizontalScaling);
        }
    }
}
