/*
 * Keeps the line width as a double, either given directly or read from a parsed LineWidthCommand.
 * ToString always builds its text from the stored width with FloatToStr and "w", even for parsed
 * operators. AppendTo writes the owner's own width operand and title. ToInstruction builds a new
 * LineWidthCommand from the current width.
 */
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Sets Line width parameter in the graphic state
    /// </summary>
    public class SetLineWidth : Operator
    {
        #region Fields
        /// <summary>
        /// Both constructors overwrite this default: one from the argument, the other through Init.
        /// </summary>
        double _width = 1.0;
        #endregion

        #region Constructors, initialization
        internal SetLineWidth(int anIndex, LineWidthCommand op) : base(anIndex, op)
        {
            Init(op);
        }
        public SetLineWidth(double width):base(-1,null)
        {
            _width = width;
        }
        #endregion

        #region Properties
        public double Width
        {
            get { return _width; }
            set { _width = value; }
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
            // Unlike the gray operators, the owner is not consulted, so a width changed through
            // Width is reflected here right away.
            return Operator.FloatToStr(_width) + " w";
        }
        #endregion

        #region Private methods
        private void Init(LineWidthCommand op)
        {
            // The width is read from the command's line-width operand after the base constructor
            // has stored the command as owner.
            this._width = op.GetLineWidth().ToDouble();
        }
        #endregion

        #region Additional functions

        internal override IChannel ToInstruction()
        {
            IChannel op = new LineWidthCommand(_width);
            return op;
        }
        internal override void AppendTo(StringBuilder operatorBuilder)
        {
            LineWidthCommand page = GetOwner() as LineWidthCommand;

            // Nothing is appended unless the owner is a LineWidthCommand; when it is, its width
            // operand is written, then a space, then its title.
            if (page != null)
            {
                operatorBuilder.Append(string.Format("{0} ", Operator.ToString((IDomNode)page.GetLineWidth())));

                operatorBuilder.Append(page.GetTitle());
            }
        }
        #endregion
    }
}
