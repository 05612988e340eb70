using System.Text;
using System.Linq;

namespace DraneZo.Operators
{
    /// <summary>
    /// Representation of 'w' operator.
    /// </summary>
    public class SetLineWidth : Operator
    {
        /// <summary>
        /// Line width.
        /// </summary>
        private double width = 1;

        /// <summary>
        /// Initializes a new instance of the SetLineWidth class.
        /// </summary>
        /// <param name="width">Line width.</param>
        public SetLineWidth(double width)
            : base(-1, null)
        {
            // Index -1 and no source: the width comes only from the argument.
            this.width = width;
        }
        
        /// <summary>
        /// Object initialization.
        /// </summary>
        /// <param name="index">Operator index.</param>
        /// <param name="atom">Line width operand.</param>
        internal SetLineWidth(int index, LineWidthOperand atom)
            : base(index, atom)
        {
            Init(atom);
        }

        /// <summary>
        /// Gets or sets line width.
        /// </summary>
        public double Width
        {
            get { return width; }
            set { width = value; }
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
        /// Get operator string.
        /// </summary>
        /// <returns>String.</returns>
        public override string ToString()
        {
            // Unlike the other operators here, this text is content-stream syntax: the width
            // followed by the w operator name.
            return $"{FloatToStr(width)} w";
        }
        
        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="atom">Line width operand.</param>
        private void Init(LineWidthOperand atom)
        {
            // The operand's number is taken as given, without any range check.
            width = atom.GetValue().AsDouble();
        }
        
        /// <summary>
        /// Convert current operator to another, prepared for packaging.
        /// </summary>
        /// <returns>New operand.</returns>
        internal override IOperatorSource ToOperation()
        {
            // Takes the current width, so a value set through Width is carried into the new
            // operand.
            var atom = new LineWidthOperand(width);
            return atom;
        }

        /// <summary>
        /// Write this operator to content stream.
        /// </summary>
        /// <param name="result">Result</param>
        internal override void WriteOperands(StringBuilder result)
        {

            // Writes the operand as read, not the current Width; only a LineWidthOperand source
            // produces output.
            LineWidthOperand nm = GetSource() as LineWidthOperand;
            if (nm != null)
            {
                result.Append(string.Format("{0}", AppendOperlands((IDictionaryItem)nm.GetValue())));
                result.Append(nm.EOL());
            }
        }
    }
}
