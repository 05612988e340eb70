using System.Text;
using System.Linq;

namespace DraneZo.Operators
{
    /// <summary>
    /// Representation of 'd' operator.
    /// </summary>
    public class SetDash : Operator
    {
        /// <summary>
        /// Dash phase.
        /// </summary>
        private int phase;
        /// <summary>
        /// Dash pattern.
        /// </summary>
        private int[] pattern = new int[0];
        
        /// <summary>
        /// Object initialization.
        /// </summary>
        /// <param name="index">Operator index.</param>
        /// <param name="atom">Operands.</param>
        internal SetDash(int index, OperatorOperands atom)
            : base(index, atom)
        {
            // Reads the pattern and phase from the parsed operands; any operand that is missing
            // keeps its default, an empty pattern or a phase of 0.
            Init(atom);
        }
        
        /// <summary>
        /// Initializes a new instance of the SetDash class.
        /// </summary>
        /// <param name="pattern">Dash pattern.</param>
        /// <param name="phase">Dash phase.</param>
        public SetDash(int[] pattern, int phase)
            : base(-1, null)
        {
            // The array is stored by reference, so later changes the caller makes to it also
            // change this operator's pattern.
            this.pattern = pattern;
            this.phase = phase;
        }

        /// <summary>
        /// Gets or sets dash pattern.
        /// </summary>
        public int[] Pattern
        {
            get { return pattern; }
            set { pattern = value; }
        }

        /// <summary>
        /// Gets or sets dash phase.
        /// </summary>
        public int Phase
        {
            get { return phase; }
            set { phase = value; }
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
            StringBuilder sb = new StringBuilder();

            foreach (int i in Pattern)
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }

                sb.Append(i);
            }

            // For example, pattern [3, 2] with phase 1 gives "SetDash: (3 2) 1".
            return $"SetDash: ({sb}) {phase}";
        }
        
        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="atom">Operands.</param>
        private void Init(OperatorOperands atom)
        {
            // Operand 0 is the dash array and operand 1 the phase; each is read only when present.
            if (atom.GetOperands().Count > 0)
            {
                IBatchCollection val = atom.GetOperands()[0] as IBatchCollection;
                pattern = new int[val.GetCount()];
                for (int i = 0; i < val.GetCount(); i++)
                {
                    pattern[i] = (val[i] as INumericValue).AsInt32();
                }
            }
            if (atom.GetOperands().Count > 1)
            {
                INumericValue val = atom.GetOperands()[1] as INumericValue;
                phase = val.AsInt32();
            }
        }

        /// <summary>
        /// Write this operator to content stream.
        /// </summary>
        /// <param name="result">Result</param>
        internal override void WriteOperands(StringBuilder result)
        {

            // Writes the operands kept in the source as they were read, not the current Pattern
            // and Phase; with no OperatorOperands source nothing is written.
            OperatorOperands operands = GetSource() as OperatorOperands;
            if (operands != null)
            {
                for (int i = 0; i < operands.GetOperands().Count; i++)
                {
                    result.Append(string.Format("{0}", AppendOperlands(operands.GetOperands()[i])));
                }
                result.Append(operands.EOL());
            }
        }
        
        /// <summary>
        /// Convert current operator to another, prepared for packaging.
        /// </summary>
        /// <returns>New operands.</returns>
        internal override IOperatorSource ToOperation()
        {
            // Integer pattern values are widened to doubles; a null or empty pattern becomes an
            // empty array, so the result always carries an array operand.
            double[] array;
            if (Pattern != null && Pattern.Length > 0)
            {
                array = new double[Pattern.Length];
                for (int i = 0; i < Pattern.Length; i++)
                {
                    array[i] = Pattern[i];
                }
            }
            else
            {
                array = new double[0];

            }

            return new OperatorOperands(array, Phase, GetDocument());
        }
    }
}
