/*
 * Sums the squared differences (value1 − value2)² over paired numbers; equal pairs are skippable,
 * Result wraps the total in a number node, and empty input gives #DIV/0!.
 */
namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// For SUMXMY2 function.
    /// </summary>
    internal class ParallelAlgorithmSUMXMY2 : AbstractParallel1DNumberAlgorithm
	{
		private double _val = 0;
 
		public override void Reset()
		{
			_val = 0;
		}

        /// <summary>
        /// Equal values contribute 0.
        /// </summary>
        public override bool IsNegligibleAlways(double value1, double value2)
		{
			return value1 == value2;
		}

        public override bool IsNegligible(double value1, double value2)
		{
            return value1 == value2;
		}

		/// <summary>
		/// Example: 5 and 2 add 9.
		/// </summary>
		public override IFormulaCalcNode Process(double value1, double value2)
		{
            value1 -= value2;
            _val += value1 * value1;
            return null;
		}

		/// <summary>
		/// An equal pair returns the false node and adds nothing; otherwise the square counts count
		/// times, so 5, 2 and count 3 add 27.
		/// </summary>
		public override IFormulaCalcNode Process(double value1, double value2, int count)
		{
			if (value1 == value2)
			{
				return FormulaNodeBoolean.FalseInstance;
			}
		    value1 -= value2;
            _val += value1 * value1 * count;
		    return null;
		}

		public override IFormulaCalcNode Result
		{
            get { return new FormulaCalcNodeDouble(_val); }
		}

        public override IFormulaCalcNode ResultOfEmpty
        {
            get { return FormulaNodeError.DivInstance; }
        }
	}
}
