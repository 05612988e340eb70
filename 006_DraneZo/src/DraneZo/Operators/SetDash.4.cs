using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets the line dash pattern in the graphics state.
    /// </summary>
    public class SetDash : Operator
    {
        private int _phase;
        private int[] _pattern = new int[0];

        /// <summary>
        /// Parsed form. The operand list holds the dash array first and the phase second. Either
        /// may be missing, which leaves the empty pattern or a phase of 0.
        /// </summary>
        internal SetDash(int index, DashArrayOperand phase)
            : base(index, phase)
        {
            Init(phase);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetDash"/> class
        /// </summary>
        public SetDash(int[] pattern, int phase)
            : base(-1, null)
        {
            // The caller's array is stored by reference, not copied, so later changes to it show
            // through Pattern.
            _pattern = pattern;
            _phase = phase;
        }

        /// <summary>
        /// Gets or sets pattern. The pattern is the alternating length of dashes and the length of gaps. 
        /// This value can not be <c>null</c>.
        /// </summary>
        public int[] Pattern
        {
            get { return _pattern; }
            set { _pattern = value; }
        }

        /// <summary>
        /// Gets or sets phase - the value of distance to the start point where dashing begins.
        /// </summary>
        public int Phase
        {
            get { return _phase; }
            set { _phase = value; }
        }

        /// <summary>
        /// Visitor acceptor
        /// </summary>
        /// <param name="visitor"><see cref="IOperatorSelector"/> visitor</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Writes the pattern space-separated in brackets, then the phase. For example, pattern {3,
        /// 2} with phase 1 gives "[3 2] 1", and an empty pattern gives "[]" followed by the phase.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            foreach(int val in _pattern)
            {
                // The separator goes only between values, so there is no leading space inside the
                // brackets.
                if (sb.Length > 0)
                    sb.Append(' ');
                sb.Append(val);
            }

            return string.Format("[{0}] {1}", sb.ToString(), _phase);
        }

        private void Init(DashArrayOperand pattern)
        {
            if (pattern.GetOperandList().Count > 0)
            {
                ArrayOperand arr = pattern.GetOperandList()[0] as ArrayOperand;
                _pattern = new int[arr.GetCount()];
                for (int i = 0; i < arr.GetCount(); i++)
                    _pattern[i] = (arr[i] as INumericValue2).GetIntValue();
            }

            if (pattern.GetOperandList().Count > 1)
            {
                INumericValue2 phase = pattern.GetOperandList()[1] as INumericValue2;
                _phase = phase.GetIntValue();
            }
        }

        /// <summary>
        /// Output comes from the operands held by the base, not from Pattern or Phase. Each operand
        /// is followed by a space, then the operator name. Without a DashArrayOperand, nothing is
        /// appended.
        /// </summary>
        internal override void AppendTo(StringBuilder sb)
        {
            DashArrayOperand opers = GetOperands() as DashArrayOperand;
            if (opers != null)
            {
                for (int i = 0; i < opers.GetOperandList().Count; i++)
                {
                    sb.Append(string.Format("{0} ", Operator.WriteOperand(opers.GetOperandList()[i])));
                }

                sb.Append(opers.GetOperatorName());
            }
        }

        internal override IContentParser ToOperand()
        {
            double[] ar;
            // A null or empty Pattern becomes an empty double array. The integer lengths are
            // widened to doubles.
            if ((Pattern != null) && (Pattern.Length > 0))
            {
                ar = new double[Pattern.Length];
                for (int i = 0; i < Pattern.Length; i++)
                    ar[i] = Pattern[i];
            }   
            else
                ar = new double[0];

            return new DashArrayOperand(ar, _phase, GetRemainArguments());
        }
    }
}
