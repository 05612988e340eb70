/*
 * Keeps the miter limit as a double, either given directly or read from a parsed
 * MiterLimitOperand. ToInstruction builds a new MiterLimitOperand from the current MiterLimit.
 * AppendTo writes the owner's limit operand and title, so it reflects the parsed form rather than
 * later edits.
 */
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Set the miter limit in graphics state.
    /// </summary>
    public class SetMiterLimit : Operator
    {
        #region Fields
        double _miterLimit;
        #endregion

        #region Constructors, initialization
        internal SetMiterLimit(int anIndex, MiterLimitOperand op) : base(anIndex, op)
        {
            Init(op);
        }
        public SetMiterLimit(double miterLimit):base(-1,null)
        {
            _miterLimit = miterLimit;
        }
        #endregion

        #region Properties
        public double MiterLimit
        {
            get { return _miterLimit; }
            set { _miterLimit = value; }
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

        private void Init(MiterLimitOperand op)
        {
            // When the operand carries no limit, MiterLimit keeps its default of 0. Otherwise the
            // value goes through the property setter into the same field.
            if (op.GetLimit() != null)
            {
                MiterLimit = op.GetLimit().ToDouble();
            }
        }

        #region Additional functions

        internal override IChannel ToInstruction()
        {
            // The current property value is used, so a limit changed after parsing reaches the new
            // operand.
            IChannel op = new MiterLimitOperand(MiterLimit);
            return op;
        }
        internal override void AppendTo(StringBuilder operatorBuilder)
        {
            MiterLimitOperand page = GetOwner() as MiterLimitOperand;

            // Nothing is appended unless the owner is a MiterLimitOperand; when it is, its limit
            // operand is written, then a space, then its title.
            if (page != null)
            {
                operatorBuilder.Append(string.Format("{0} ", Operator.ToString((IDomNode)page.GetLimit())));

                operatorBuilder.Append(page.GetTitle());
            }
        }
        #endregion
    }
}
