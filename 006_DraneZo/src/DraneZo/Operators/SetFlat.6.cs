/*
 * Represents a flatness setting as one double, taken from a FlatnessOperand when parsed or passed
 * in directly. InitializeOperator reads the value through bjxl(). __n200a1bd7e3bc710f66a1e72a
 * builds a fresh FlatnessOperand from the field. __n094451f49b892cc4eaef1de5 appends the stored
 * operand's text followed by __nd078b56f5e7f9bc352e5d966.
 */
namespace DraneZo.Operators
{
    using DraneZo.Drawing;
    using System.Text;

    public class SetFlat : Operator
    {
        private double flatness;

        /// <summary>
        /// Uses -1 and null operands for the base, so the value lives only in the field.
        /// </summary>
        public SetFlat(double flatness)
            : base(-1, null)
        {
            this.flatness = flatness;
        }

        internal SetFlat(int inlineImageConditional, FlatnessOperand operands)
            : base(inlineImageConditional, operands)
        {
            this.InitializeOperator(operands);
        }

        public double Flatness
        {
            get
            {
                return flatness;
            }
            set
            {
                flatness = value;
            }
        }

        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        private void InitializeOperator(FlatnessOperand operands)
        {
            Flatness = operands.bjxl().GetDoubleValue();
        }

        internal override global::PdfObject __n200a1bd7e3bc710f66a1e72a()
        {
            // Built from the field, so a Flatness set after parsing is the value carried.
            return new FlatnessOperand(this.flatness);
        }

        internal override void __n094451f49b892cc4eaef1de5(StringBuilder streamContent)
        {
            // Writes nothing when the object is missing or is not a FlatnessOperand.
            FlatnessOperand operands = this.__nc0d751430a2ecb2c62ed967f() as FlatnessOperand;
            if (operands != null)
            {
                streamContent.Append(string.Format(" {0}", Operator.gzil((IDomElement)operands.bjxl())));
                streamContent.Append(operands.__nd078b56f5e7f9bc352e5d966());
            }
        }
    }
}
