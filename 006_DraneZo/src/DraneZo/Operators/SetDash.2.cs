/*
 * Models a dash operator as an integer pattern plus an integer phase. ParseParameters fills them
 * from parsed operator arguments, or the public constructor and setters set them directly.
 * ToString and ToContentItem read the current fields, but WriteTo re-emits the operands the
 * instance was built from, so edits through Pattern or Phase appear in the first two and not in
 * WriteTo. ToContentItem widens each value to double when it builds new OperatorArguments.
 */
using DraneZo.Text;
using System;
using System.Text;
using DraneZo.Engine;
using DraneZo.Engine.LicenseConditions;
using DraneZo.Engine.Text;
using DraneZo.Engine.Text.Shaping;

namespace DraneZo.Operators
{
    /// <summary>
    /// Represents operator that sets dashed stroking pattern.
    /// </summary>
    public class SetDash : Operator
    {
        private int _phase;
        /// <summary>
        /// Starts as an empty array, so an instance whose arguments hold no items still has a
        /// pattern of length zero.
        /// </summary>
        private int[] _pattern = new int[0];

        internal SetDash(int offset, OperatorArguments obj) : base(offset, obj)
        {
            ParseParameters(obj);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetDash"/> class.
        /// </summary>
        /// <param name="pattern">Defines the dash pattern.</param>
        /// <param name="phase">Defines the dash start.</param>
        public SetDash(int[] pattern, int phase) : base(-1, null)
        {
            _pattern = pattern;
            _phase = phase;
        }

        /// <summary>
        /// Gets or sets the dash pattern.
        /// </summary>
        public int[] Pattern
        {
            get
            {
                return _pattern;
            }
            set
            {
                _pattern = value;
            }
        }

        /// <summary>
        /// Gets or sets the dash phase.
        /// </summary>
        public int Phase
        {
            get
            {
                return _phase;
            }
            set
            {
                _phase = value;
            }
        }

        /// <summary>
        /// Accepts operator visitor.
        /// </summary>
        /// <param name="visitor">Operator visitor</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            // Values are joined with single spaces and passed to the format with the phase as the
            // second argument: pattern {3, 2} becomes "3 2".
            foreach (var i in _pattern)
            {
                if (builder.Length > 0)
                {
                    builder.Append(' ');
                }

                builder.Append(i);
            }

            return string.Format(ResourceStrings.GetText(-924014997), builder.ToString(), _phase);
        }

        /// <summary>
        /// Parses raw parameters into SetDash instace.
        /// </summary>
        /// <param name="arguments"></param>
        private void ParseParameters(OperatorArguments arguments)
        {
            // The first item is read as a list of numbers and the optional second item as the
            // phase. With no items both fields keep their defaults, and with only one item the
            // phase stays 0. Example: items ([3 2], 1) give pattern {3, 2} and phase 1.
            if (arguments.GetItems().Count > 0)
            {
                var array_arg = arguments.GetItems()[0] as IPageList;

                _pattern = new int[array_arg.Count()];
                for (var i = 0; i < array_arg.Count(); i++)
                {
                    _pattern[i] = (array_arg[i] as INumericValue).ToInt32();
                }
            }

            if (arguments.GetItems().Count > 1)
            {
                var phase = arguments.GetItems()[1] as INumericValue;
                _phase = phase.ToInt32();
            }
        }
        internal override void WriteTo(StringBuilder builder)
        {
            var array = GetOperands() as OperatorArguments;
            // Nothing is written unless the operands are OperatorArguments; each operand is
            // formatted in order and the operator name follows them.
            if (array != null)
            {
                for (var i = 0; i < array.GetItems().Count; i++)
                {
                    builder.Append(string.Format(ResourceStrings.GetText(-924281230), Operator.GetString(array.GetItems()[i])));
                }

                builder.Append(array.GetName());
            }
        }
        internal override IContentStream ToContentItem()
        {
            double[] tp=null;
            // A null or empty pattern becomes an empty double array, so the operand always carries
            // an array; {3, 2} with phase 1 becomes {3.0, 2.0} and 1.0.
            if (Pattern != null && Pattern.Length > 0)
            {
                tp = new double[Pattern.Length];
                for (int i = 0; i < Pattern.Length; i++)
                {
                    tp[i] = Pattern[i];
                }
            }
            else
            {
                tp = new double[0];
            }
            return new OperatorArguments(tp, (double)_phase, GetState());
        }
    }
}
