/*
 * Holds a dash pattern as integers plus a phase, built either from a parsed OperandList or from an
 * array and phase given directly. When parsed, Init reads the first operand as a list of integers
 * and the second as the phase. ToString writes the current fields as "[pattern] phase d". AppendTo
 * instead writes the owner's own operands followed by its title. ToInstruction turns the integer
 * pattern into doubles and wraps them in a new OperandList with the current context. Pattern and
 * Phase edit the same fields that ToString and ToInstruction read, but AppendTo does not see those
 * edits because it reads the owner.
 */
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets line dash pattern
    /// </summary>
    public class SetDash : Operator
    {
        #region Constructors, initialization

        internal SetDash(int anIndex, OperandList thePage) :
            base(anIndex, thePage)
        {
            // Init runs after the base constructor has stored thePage. When thePage has no
            // operands, the pattern keeps the empty array from the field initializer and the phase
            // stays 0.
            Init(thePage);
        }

        /// <summary>
        /// Construct new operator of SetDash type.
        /// </summary>
        /// <param name="pattern">Specify line dash pattern</param>
        /// <param name="phase">Set the distance to the start of the pattern</param>
        public SetDash(int[] pattern, int phase) : base(-1, null)
        {
            // The array is stored by reference, so later changes the caller makes to it show
            // through Pattern and in ToInstruction.
            _dashPattern = pattern;
            _dashPhase = phase;
        }
        #endregion 

        #region Properties
        /// <summary>
        /// Specify line dash pattern.
        /// </summary>
        public int[] Pattern
        {
            get { return _dashPattern; }
            set { _dashPattern = value; }
        }

        /// <summary>
        /// Set the distance to the start of the pattern.
        /// </summary>
        public int Phase
        {
            get { return _dashPhase; }
            set { _dashPhase = value; }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Accept visitor only implements IOperatorSelector
        /// </summary>
        /// <param name="visitor">IOperatorSelector implementing visitor</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            StringBuilder dashBuilder = new StringBuilder();
            // For example, pattern {3, 2} with phase 1 gives "[3 2] 1 d", and an empty pattern
            // with phase 0 gives "[] 0 d".
            foreach (int i in _dashPattern)
            {
                // The space goes before every number except the first, so no separator leads or
                // trails inside the brackets.
                if (dashBuilder.Length > 0)
                    dashBuilder.Append(' ');
                dashBuilder.Append(i);
            }
            return string.Format("[{0}] {1} d", dashBuilder.ToString(), _dashPhase);
        }
        #endregion

        #region Private Methods
        private void Init(OperandList thePage)
        {
            if (thePage.GetOperands().Count > 0)
            {
                // The first operand is taken as an IDomList whose elements are IntegerOperand
                // values, and each is converted with ToInt32 into an array of the same length.
                IDomList dash = thePage.GetOperands()[0] as IDomList;
                _dashPattern = new int[dash.Count()];
                for (int i = 0; i < dash.Count(); i++)
                {
                    _dashPattern[i] = (dash[i] as IntegerOperand).ToInt32();
                }
            }
            // The phase is read only when a second operand exists; otherwise it keeps its default
            // of 0.
            if (thePage.GetOperands().Count > 1)
            {
                IntegerOperand phase = thePage.GetOperands()[1] as IntegerOperand;
                _dashPhase = phase.ToInt32();
            }
        }
        #endregion

        #region Fields
        private int _dashPhase;
        private int[] _dashPattern = new int[0];
        #endregion

        #region Additional functions

        internal override void AppendTo(StringBuilder operatorBuilder)
        {
            OperandList page = GetOwner() as OperandList;

            // When the owner is not an OperandList, nothing is appended.
            if (page != null)
            {
                for (int i = 0; i < page.GetOperands().Count; i++)
                {
                    operatorBuilder.Append(string.Format("{0} ", Operator.ToString(page.GetOperands()[i])));
                }
                operatorBuilder.Append(page.GetTitle());
            }
        }

        internal override IChannel ToInstruction()
        {
            double[] dashPattern;
            // A null pattern and an empty pattern both give an empty double array, so the new
            // OperandList always receives a non-null pattern. A pattern of {3, 2} becomes {3.0,
            // 2.0}.
            if (Pattern != null && Pattern.Length > 0)
            {
                dashPattern = new double[Pattern.Length];
                for (int i = 0; i < Pattern.Length; i++)
                {
                    dashPattern[i] = Pattern[i];
                }
            }
            else
            {
                dashPattern = new double[0];
            }
            
            return new OperandList(dashPattern, Phase, GetContext());
        }
        #endregion
    }
}
