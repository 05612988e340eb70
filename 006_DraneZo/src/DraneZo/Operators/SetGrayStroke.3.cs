/*
 * Keeps the stroking gray level as a double, either given directly or read from a parsed
 * GrayStrokeColor. It mirrors the nonstroking gray operator, except that it is rebuilt as a
 * GrayStrokeColor and written with "G". getColor maps the level to an equal RGB triple. ToString
 * uses the base text when an owner exists, and otherwise formats the stored value.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace DraneZo.Operators
{
    /// <summary>
    /// Set gray level to use for stroking operations.
    /// </summary>
    public class SetGrayStroke : SetColorOperator
    {
        #region Fields
        double _gray;
        #endregion

        #region Constructors, initialization
        internal SetGrayStroke(int anIndex, GrayStrokeColor op) : base(anIndex, op)
        {
            Init(op);
        }
        public SetGrayStroke(double gray):base(-1,null)
        {
            _gray = gray;
        }
        #endregion

        #region Properties
        public override Color getColor()
        {
            double range = 255.0;
            // The level is multiplied by 255 and rounded half to even, so 0.5 becomes 128 and 1.0
            // becomes 255. Values outside 0–1 produce a component that Color.FromArgb rejects with
            // an ArgumentException.
            int gray = (int)Math.Round(range * this._gray);
            Color color = System.Drawing.Color.FromArgb(gray, gray, gray);

            return color;
        }
        public double Gray
        {
            get { return _gray; }
            set { _gray = value; }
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
            // Operators that have an owner return the base class text, so later edits to Gray are
            // not shown here.
            if (this.GetOwner() != null)
                return base.ToString();

            // The invariant culture keeps "." as the decimal point; for example, 0.75 gives "0.75
            // G".
            return String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0} G", _gray);
        }
        #endregion

        #region Private methods
        private void Init(GrayStrokeColor op)
        {
            // When the operand has no components, the level keeps its default of 0; otherwise it
            // is taken from Next() of the first component.
            if (op.GetComponents().Count > 0)
            {
                _gray = op.GetComponents()[0].Next().ToDouble();
            }
        }
        #endregion

        #region Additional functions

        internal override IChannel ToInstruction()
        {
            // A new GrayStrokeColor is built from the current level, so changes made through Gray
            // after parsing are carried into the instruction.
            IChannel op = new GrayStrokeColor(_gray);
            return op;
        }
        #endregion
    }
}
