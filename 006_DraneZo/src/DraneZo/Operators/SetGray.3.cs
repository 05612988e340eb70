/*
 * Keeps a nonstroking gray level as a double, either given directly or read from a parsed
 * GrayColor's first component. getColor scales that level to an equal RGB triple in 0–255.
 * ToString defers to the base class when an owner exists, and otherwise formats the level followed
 * by "g". ToInstruction builds a new GrayColor from the current level.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace DraneZo.Operators
{
    /// <summary>
    /// Set gray level to use for nonstroking operations.
    /// </summary>
    public class SetGray : SetColorOperator
    {
        #region Fields
        double _gray;
        #endregion

        #region Constructors, initialization
        internal SetGray(int anIndex, GrayColor op) : base(anIndex, op)
        {
            Init(op);
        }
        public SetGray(double gray):base(-1,null)
        {
            this._gray = gray;
        }
        #endregion

        #region Properties
        
        public override Color getColor()
        {
            double range = 255.0;
            // The level is scaled by 255 and rounded half to even. For example, 0.5 gives 127.5,
            // which rounds to 128. A level outside 0–1 yields a component outside 0–255, which
            // Color.FromArgb rejects with an ArgumentException.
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
            // Operators that have an owner use the base text rather than being rebuilt from _gray.
            if (this.GetOwner() != null)
                return base.ToString();

            // The invariant number format keeps "." as the decimal separator whatever the current
            // culture; for example, 0.25 gives "0.25 g".
            return String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0} g", _gray);
        }
        #endregion

        #region Private methods
        private void Init(GrayColor op)
        {
            // The gray level is read from Next() of the first component only when components
            // exist; otherwise it stays 0.
            if (op.GetComponents().Count > 0)
            {
                _gray = op.GetComponents()[0].Next().ToDouble();
            }
        }
        #endregion

        #region Additional functions

        internal override IChannel ToInstruction()
        {
            return new GrayColor(_gray);
        }
        #endregion
    }
}
