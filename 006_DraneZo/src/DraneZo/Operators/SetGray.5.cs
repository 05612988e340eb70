using System;
using System.Drawing;
using System.Globalization;

namespace DraneZo.Operators
{
    /// <summary>
    /// Representation of 'g' operator.
    /// </summary>
    public class SetGray : SetColorOperator
    {
        /// <summary>
        /// Gray level.
        /// </summary>
        private double gray;
        
        /// <summary>
        /// Object initialization.
        /// </summary>
        /// <param name="index">Operator index.</param>
        /// <param name="entity">Gray operand.</param>
        internal SetGray(int index, GrayOperand entity)
            : base(index, entity)
        {
            // Only the first operand is read; with none the gray stays 0.
            Init(entity);
        }
        
        /// <summary>
        /// Initializes a new instance of the SetGray class.
        /// </summary>
        /// <param name="gray">Gray level to set.</param>
        public SetGray(double gray)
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
            // Scales a 0..1 gray level to one byte for all three channels; 0.5 gives 127.5, which
            // Math.Round takes to the even 128. Values outside 0..1 fall outside 0..255 and
            // FromArgb throws.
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
            // A parsed operator uses the base text; one built in code prints the value with
            // invariant culture, so 0.5 stays "0.5" in any locale.
            if (GetSource() != null)
            {
                return base.ToString();
            }

            return string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0} g", gray);
        }
        
        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="entity">Gray operand.</param>
        private void Init(GrayOperand entity)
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
            // Built from the current Gray, so property changes are kept.
            var entity = new GrayOperand(gray);
            return entity;
        }
    }
}
