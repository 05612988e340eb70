/*
 * Keeps the flatness tolerance as a double, either given to the public constructor or read from a
 * parsed RealOperand. ToInstruction wraps the current Flatness in a new RealOperand. AppendTo
 * writes the owner RealOperand's value and title, so it shows the parsed operand rather than any
 * later change made through Flatness.
 */
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Set the flatness tolerance in the graphics state.
    /// </summary>
    public class SetFlat : Operator
    {
        #region Fields
        double _flat;
        #endregion

        #region Constructors, initialization
        public SetFlat(double flatness) : base(-1, null)
        {
            _flat = flatness;
        }

        internal SetFlat(int anIndex, RealOperand op) : base(anIndex, op)
        {
            // Init reads the operand's value after the base constructor has stored op as the
            // owner.
            Init(op);
        }
        #endregion

        #region Properties
        public double Flatness
        {
            get { return _flat; }
            set { _flat = value; }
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
        #endregion

        #region Private Methods
        private void Init(RealOperand op)
        {
            _flat = op.GetValue().ToDouble();
        }
        #endregion

        #region Additional functions

        internal override IChannel ToInstruction()
        {
            return new RealOperand(Flatness);
        }

        internal override void AppendTo(StringBuilder operatorBuilder)
        {
            RealOperand page = GetOwner() as RealOperand;

            // Nothing is appended unless the owner is a RealOperand; when it is, its value is
            // written, then a space, then its title.
            if (page != null)
            {
                operatorBuilder.Append(string.Format("{0} ", Operator.ToString((IDomNode)page.GetValue())));

                operatorBuilder.Append(page.GetTitle());
            }
        }
        #endregion
    }
}
