using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Representation of 'i' operator.
    /// </summary>
    public class SetFlat : Operator
    {
        /// <summary>
        /// Flatness tolerance;
        /// </summary>
        private double flatness;

        /// <summary>
        /// Initializes a new instance of the SetFlat class.
        /// </summary>
        /// <param name="flatness">Flatness tolerance.</param>
        public SetFlat(double flatness)
            : base(-1, null)
        {
            // Index -1 and no source, so the value comes only from the argument.
            this.flatness = flatness;
        }
        
        /// <summary>
        /// Object initialization.
        /// </summary>
        /// <param name="index">Operator index.</param>
        /// <param name="atom">Operand.</param>
        internal SetFlat(int index, PdfReal atom)
            : base(index, atom)
        {
            Init(atom);
        }

        /// <summary>
        /// Gets or sets flatness tolerance.
        /// </summary>
        public double Flatness
        {
            get { return flatness; }
            set { flatness = value; }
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
        /// <param name="atom">Operand.</param>
        private void Init(PdfReal atom)
        {
            // Takes the numeric value of the single operand as a double.
            flatness = atom.GetValue().AsDouble();
        }
        
        /// <summary>
        /// Convert current operator to another, prepared for packaging.
        /// </summary>
        /// <returns>New operand.</returns>
        internal override IOperatorSource ToOperation()
        {
            // A fresh operand is built from the current Flatness, so changes made through the
            // property are carried over.
            var atom = new PdfReal(flatness);
            return atom;
        }

        /// <summary>
        /// Write this operator to content stream.
        /// </summary>
        /// <param name="result">Result</param>
        internal override void WriteOperands(StringBuilder result)
        {

            // Writes the operand as it was read, not the current Flatness; only a PdfReal source
            // produces output.
            PdfReal nm = GetSource() as PdfReal;
            if (nm != null)
            {
                result.Append(string.Format("{0}", AppendOperlands((IDictionaryItem)nm.GetValue())));
                result.Append(nm.EOL());
            }
        }
    }
}
