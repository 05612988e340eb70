using System;
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Represent 'M' operator.
    /// </summary>
    public class SetMiterLimit : Operator
    {
        /// <summary>
        /// Miter limit.
        /// </summary>
        private double miterLimit;
        
        /// <summary>
        /// Initializes the operator from a miter limit, with index -1 and no source.
        /// </summary>
        public SetMiterLimit(double miterLimit)
            : base(-1, null)
        {
            this.miterLimit = miterLimit;
        }
        
        /// <summary>
        /// Object initialization.
        /// </summary>
        /// <param name="index">Operator index.</param>
        /// <param name="atom">Miter limit operand.</param>
        internal SetMiterLimit(int index, MiterLimitOperand atom)
            : base(index, atom)
        {
            Init(atom);
        }

        /// <summary>
        /// Gets or sets miter limit.
        /// </summary>
        public double MiterLimit
        {
            get { return miterLimit; }
            set { miterLimit = value; }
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
        /// Convert current operator to another, prepared for packaging.
        /// </summary>
        /// <returns>New operand.</returns>
        internal override IOperatorSource ToOperation()
        {
            // Made from the current MiterLimit, so changes through the property are kept.
            return new MiterLimitOperand(MiterLimit);
        }

        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="atom">Miter limit operand.</param>
        private void Init(MiterLimitOperand atom)
        {
            // An operand with no value leaves the limit at its default of 0 instead of failing.
            if (atom.GetValue() != null) MiterLimit = atom.GetValue().AsDouble();
        }
        

        /// <summary>
        /// Write this operator to content stream.
        /// </summary>
        /// <param name="result">Result</param>
        internal override void WriteOperands(StringBuilder result)
        {

            // Writes the operand as read rather than the current MiterLimit; only a
            // MiterLimitOperand source produces output.
            MiterLimitOperand nm = GetSource() as MiterLimitOperand;
            if (nm != null)
            {
                result.Append(string.Format("{0}", AppendOperlands((IDictionaryItem)nm.GetValue())));
                result.Append(nm.EOL());
            }
        }
    }
}
