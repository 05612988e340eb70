/*
 * Holds a dash setting as an integer pattern plus a phase, filled from parsed operands or given
 * directly to the public constructor. The parsing path reads the first operand as an array of
 * integers and the second as the phase. __n200a1bd7e3bc710f66a1e72a builds a new OperandList from
 * the current fields. __n094451f49b892cc4eaef1de5 writes the object returned by
 * __nc0d751430a2ecb2c62ed967f into stream text. ToString formats the fields directly, so values
 * set through the properties show up there.
 */
namespace DraneZo.Operators
{
    using DraneZo.Drawing;
    using System.Text;

    public class SetDash : Operator
    {
        private int phase;
        /// <summary>
        /// Starts as an empty array, so a parsed operator with no operands formats as an empty
        /// pattern.
        /// </summary>
        private int[] pattern = new int[0];

        internal SetDash(int inlineImageConditional, OperandList operands)
            : base(inlineImageConditional, operands)
        {
            this.InitializeOperator(operands);
        }

        /// <summary>
        /// Passes -1 and null operands to the base. The array is stored by reference, not copied,
        /// so later changes to the caller's array show up in Pattern.
        /// </summary>
        public SetDash(int[] pattern, int phase)
            : base(-1, null)
        {
            this.pattern = pattern;
            this.phase = phase;
        }

        public int[] Pattern
        {
            get
            {
                return pattern;
            }
            set
            {
                pattern = value;
            }
        }
        public int Phase
        {
            get
            {
                return phase;
            }
            set
            {
                phase = value;
            }
        }

        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            var arrayStr = new StringBuilder();
            // Joins the entries with single spaces. For example, pattern {3, 2} with phase 0 gives
            // "[3 2] 0 " followed by OperatorName.
            foreach (int array in pattern)
            {
                if (arrayStr.Length > 0)
                {
                    arrayStr.Append(' ');
                }
                arrayStr.Append(array);
            }
            return string.Format("[{0}] {1} {2}", arrayStr.ToString(), phase, OperatorName);
        }

        private void InitializeOperator(OperandList operands)
        {
            //1-arg form
            if (operands.dbon().Count > 0)
            {
                IItemList3 arr = operands.dbon()[0] as IItemList3;
                Pattern = new int[arr.GetCount()];
                for (int i = 0; i < arr.GetCount(); i++)
                {
                    // Each array element is read as an IDocumentRef, and
                    // __n36a8d95e95032d0badc0bd08 yields the int stored at that index.
                    Pattern[i] = (arr[i] as IDocumentRef).__n36a8d95e95032d0badc0bd08();
                }
            }
            //2-arg form
            if (operands.dbon().Count > 1)
            {
                IDocumentRef phase = operands.dbon()[1] as IDocumentRef;
                Phase = phase.__n36a8d95e95032d0badc0bd08();
            }
        }

        internal override void __n094451f49b892cc4eaef1de5(StringBuilder streamContent)
        {
            OperandList operands = this.__nc0d751430a2ecb2c62ed967f() as OperandList;
            if (operands != null)
            {
                // Each operand is preceded by one space, and the __nd078b56f5e7f9bc352e5d966 text
                // follows after all of them. Nothing is written when the object is not an
                // OperandList.
                for (int i = 0; i < operands.dbon().Count; i++)
                {
                    streamContent.Append(string.Format(" {0}", Operator.gzil(operands.dbon()[i])));
                }
                streamContent.Append(operands.__nd078b56f5e7f9bc352e5d966());
            }
        }

        internal override global::PdfObject __n200a1bd7e3bc710f66a1e72a()
        {
            double[] p;
            // A null pattern and an empty pattern both become an empty double array. Integer
            // entries widen to double without loss, so {3, 2} becomes {3.0, 2.0}.
            if (this.Pattern != null && this.Pattern.Length > 0)
            {
                p = new double[this.Pattern.Length];
                for (int i = 0; i < this.Pattern.Length; ++i)
                {
                    p[i] = this.Pattern[i];
                }
            }
            else
            {
                p = new double[] {};
            }
            return new OperandList(p, this.Phase, gzic());
        }
    }
}
