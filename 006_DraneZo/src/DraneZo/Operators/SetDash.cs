/*
 * Holds a dash pattern as integers plus a phase, built either from parsed OperatorArguments or
 * directly from values. Parsed instances read the first argument as a list of numbers and the
 * second as the phase. ToString renders the fields, and Clone turns the pattern into doubles for a
 * new OperatorArguments. writeOperatorName instead writes whatever GetParameter() returns, so its
 * output comes from the parsed operands rather than from later property changes.
 */
namespace DraneZo.Operators
{
    using System.Text;

    /// <summary>
    /// Specifies a line dash.
    /// </summary>
    public class SetDash : Operator
    {
        private int phase;
        /// <summary>
        /// Starts empty so that ToString and Clone have a pattern even when no pattern argument was
        /// parsed.
        /// </summary>
        private int[] pattern = new int[] { };

        internal SetDash(int pos, OperatorArguments c) : base(pos, c)
        {
            this.initSetDash(c);
        }

        /// <summary>
        /// Creates a <i>SetDash</i> operator.
        /// </summary>
        /// <param name="pattern">Dash pattern.</param>
        /// <param name="phase">Dash phase.</param>
        public SetDash(int[] pattern, int phase) : base(-1, null)
        {
            // Clone treats a null pattern here the same as an empty one.
            this.pattern = pattern;
            this.phase = phase;
        }

        /// <summary>
        /// Gets a value of dash pattern.
        /// </summary>
        public int[] Pattern
        {
            get { return this.pattern; }
            set { this.pattern = value; }
        }

        /// <summary>
        /// Gets a value of a dash phase.
        /// </summary>
        public int Phase
        {
            get { return this.phase; }
            set { this.phase = value; }
        }

        /// <summary>
        /// Performs actions the the current content operator.
        /// </summary>
        /// <param name="visitor">A <see cref="IOperatorSelector">operators visitor</see> the
        /// visits the current operator.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Numbers are joined by single spaces, e.g. pattern {3, 2} with phase 1 gives "[3 2] 1
            // d", and an empty pattern with phase 0 gives "[] 0 d".
            foreach (int number in this.pattern)
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }

                sb.Append(number);
            }

            return string.Format("[{0}] {1} d", sb.ToString(), this.phase);
        }

        private void initSetDash(OperatorArguments op)
        {
            // Absent arguments leave the defaults in place: an empty pattern and phase 0.
            if (op.GetArguments().Count > 0)
            {
                IObjectList list = op.GetArguments()[0] as IObjectList;
                this.pattern = new int[list.GetCount()];
                for (int i = 0; i < list.GetCount(); i++)
                {
                    this.pattern[i] = (list[i] as INumericValue).GetInt();
                }
            }

            if (op.GetArguments().Count > 1)
            {
                INumericValue phase = op.GetArguments()[1] as INumericValue;
                this.phase = phase.GetInt();
            }
        }

        internal override void writeOperatorName(StringBuilder sbuf)
        {
            OperatorArguments sp = GetParameter() as OperatorArguments;

            if (sp != null)
            {
                // Each argument is preceded by a space, and the operator tag is appended after all
                // of them.
                for (int i = 0; i < sp.GetArguments().Count; i++)
                {
                    sbuf.Append(string.Format(" {0}", writeParam(sp.GetArguments()[i])));
                }

                sbuf.Append(sp.GetTag());
            }
        }

        internal override IReadableStream Clone()
        {
            double[] dashPattern;
            // A null pattern and an empty pattern both produce an empty double array.
            if (this.Pattern != null && this.Pattern.Length != 0)
            {
                dashPattern = new double[this.Pattern.Length];
                for (int i = 0; i < this.Pattern.Length; ++i)
                {
                    dashPattern[i] = this.Pattern[i];
                }
            }
            else
            {
                dashPattern = new double[] { };
            }

            return new OperatorArguments(dashPattern, this.phase, getComments());
        }
    }
}
