using System;
using System.Drawing;
using System.Globalization;

namespace DraneZo.Operators
{
    /// <summary>
    /// Representation of 'G' operator.
    /// </summary>
    public class SetGrayStroke : SetColorOperator
    {
        /// <summary>
        /// Gray level.
        /// </summary>
        private double gray;
        
        /// <summary>
        /// Object initialization.
        /// </summary>
        /// <param name="index">Operator index.</param>
        /// <param name="entity">Gray stroke operand.</param>
        internal SetGrayStroke(int index, GrayStrokeOperand entity)
            : base(index, entity)
        {
            // Reads the stroke gray from the first operand only; when there is none it stays 0,
            // which getColor turns into black.
            Init(entity);
        }
        
        /// <summary>
        /// Initializes a new instance of the SetGrayStroke class.
        /// </summary>
        /// <param name="gray">Gray level to set.</param>
        public SetGrayStroke(double gray)
            : base(-1, null)
        {
            this.gray = gray;
        }

        /// <summary>
        /// Gets Color Info.
        /// </summary>
        ///<returns> Current Color.</returns>
        public override System.Drawing.Color getColor()
        {
            // Each channel gets the rounded product of gray and 255: 1 gives 255, 0.5 gives 128
            // because Math.Round rounds 127.5 to even. A gray outside 0..1 makes FromArgb throw.
            double k = 255;
            int val = (int)Math.Round(k * gray);
            return System.Drawing.Color.FromArgb(val, val, val);
        }

        /// <summary>
        /// Gets or sets gray level.
        /// </summary>
        public double Gray
        {
            get { return gray; }
            set { gray = value; }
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
            // With a parsed source the base text is used; otherwise the value is printed with
            // invariant culture, so the decimal point never becomes a comma.
            if (GetSource() != null)
            {
                return base.ToString();
            }

            return string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0} G", gray);
        }
        
        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="entity">Gray stroke operand.</param>
        private void Init(GrayStrokeOperand entity)
        {
            if (entity.GetOperands().Count > 0)
            {
                gray = entity.GetOperands()[0].ToNumber().AsDouble();
            }
        }
        
        /// <summary>
        /// Convert current operator to another, prepared for packaging.
        /// </summary>
        /// <returns>New operand.</returns>
        internal override IOperatorSource ToOperation()
        {
            // Uses the current Gray, so a value set through the property is carried into the new
            // operand.
            var entity = new GrayStrokeOperand(gray);
            return entity;
        }
    }
}
