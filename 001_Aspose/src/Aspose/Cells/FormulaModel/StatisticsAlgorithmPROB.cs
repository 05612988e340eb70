/*
 * Sums the probabilities of values that equal a lower bound, or that fall in an inclusive
 * lower-to-upper range, over paired value and probability cells. The single-value Process reads
 * the pair from _xp at each step rather than from its param, while the counted overload reads it
 * from param as a two-item array. Each probability must lie between 0 and 1, and the running
 * _sumTotal may not pass 1; otherwise the result is #NUM!. _val accumulates the matching
 * probabilities, and Result checks that the total is 1.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class StatisticsAlgorithmPROB : IStatisticsAlgorithm
    {
        private readonly double _lower;
        private readonly double _upper;
        private readonly bool _hasUpper;
        /// <summary>
        /// Holds the value node at index 0 and the probability node at index 1.
        /// </summary>
        private readonly IFormulaCalcNode[] _xp;

        private double _sumTotal;
        private double _val;

        /// <summary>
        /// Without an upper bound, only values equal to lower count.
        /// </summary>
        internal StatisticsAlgorithmPROB(double lower, IFormulaCalcNode[] xp)
        {
            _hasUpper = false;
            _lower = lower;
            _upper = 0;
            _xp = xp;
        }

        /// <summary>
        /// Both bounds are inclusive.
        /// </summary>
        internal StatisticsAlgorithmPROB(double lower, double upper, IFormulaCalcNode[] xp)
        {
            _hasUpper = true;
            _lower = lower;
            _upper = upper;
            _xp = xp;
        }

        public void Reset(int totalRowCount, int totalColCount)
        {
            _sumTotal = 0;
            _val = 0;
        }

        public IFormulaCalcNode Result
        {
            get
            {
                // Probabilities must total 1 to 15 digits, otherwise #NUM!. Lower 2 and upper 4 with
                // pairs (1, 0.2), (3, 0.5), (5, 0.3) give 0.5.
                if (System.Math.Round(_sumTotal, 15) != 1)
                {
                    return FormulaNodeError.NumInstance;
                }
                return new FormulaCalcNodeDouble(_val);
            }
        }

        public bool IsNegligibleAlways(IFormulaCalcNode value, bool isRef)
        {
            return IsNegligible(value, isRef);
        }

        /// <summary>
        /// Ignores value and judges the current pair in _xp. An error in either node must be
        /// processed so it can be returned, and a numeric pair can be skipped only when its
        /// probability is zero.
        /// </summary>
        public bool IsNegligible(IFormulaCalcNode value, bool isRef)
        {
            IFormulaCalcNode valueNode = _xp[0];
            if (valueNode.IsErrorNode)
            {
                return false;
            }
            IFormulaCalcNode probNode = _xp[1];
            if (valueNode.IsNumericNode && probNode.IsNumericNode)
            {
                return ((FormulaCalcNodeDouble)probNode).IsZero;
            }
            if (probNode.IsErrorNode)
            {
                return false;
            }
            // Any other pair is skippable when both nodes report SimpleValue.
            return valueNode.SimpleValue && probNode.SimpleValue;
        }

        public IFormulaCalcNode Process(IFormulaCalcNode param, FormulaCalcRelInfo relInfo, bool isRef)
        {
            IFormulaCalcNode valueNode = _xp[0].GetSingleValue(relInfo);
            // The value's error takes precedence over the probability's error.
            if (valueNode.IsErrorNode)
            {
                return valueNode;
            }
            IFormulaCalcNode probNode = _xp[1].GetSingleValue(relInfo);
            if (probNode.IsErrorNode)
            {
                return probNode;
            }
            // Pairs with a non-numeric member are skipped and add nothing to the total.
            if (!valueNode.IsNumericNode || !probNode.IsNumericNode)
            {
                return null;
            }
            if (((FormulaCalcNodeDouble)probNode).IsZero)
            {
                return null;
            }
            double prob = ((FormulaCalcNodeDouble)probNode).DoubleValue;
            if (prob < 0 || prob > 1)
            {
                return FormulaNodeError.NumInstance;
            }
            _sumTotal += prob;
            // Rounding to 15 digits lets a total that exceeds 1 only by binary rounding error
            // pass.
            if (System.Math.Round(_sumTotal, 15) > 1)
            {
                return FormulaNodeError.NumInstance;
            }
            double val = ((FormulaCalcNodeDouble)valueNode).DoubleValue;
            // With lower 2 and upper 4, a value of 3 counts and 5 does not; with only a lower
            // bound of 2, only values equal to 2 count.
            if (_hasUpper)
            {
                if (val >= _lower && val <= _upper)
                {
                    _val += prob;
                }
            }
            else
            {
                if (val == _lower)
                {
                    _val += prob;
                }
            }
            return null;
        }

        public IFormulaCalcNode Process(IFormulaCalcNode param, FormulaCalcRelInfo relInfo, bool isRef, int count)
        {
            // Here the pair comes from param, which must be a FormulaCalcNodeArray with the value
            // at item 0 and the probability at item 1.
            FormulaCalcNodeArray pa = (FormulaCalcNodeArray)param;

            IFormulaCalcNode valueNode = pa.GetItem(0).GetSingleValue(relInfo);
            if (valueNode.IsErrorNode)
            {
                return valueNode;
            }
            IFormulaCalcNode probNode = pa.GetItem(1).GetSingleValue(relInfo);
            if (probNode.IsErrorNode)
            {
                return probNode;
            }
            if (!valueNode.IsNumericNode || !probNode.IsNumericNode)
            {
                return null;
            }
            if (((FormulaCalcNodeDouble)probNode).IsZero)
            {
                return null;
            }
            double prob = ((FormulaCalcNodeDouble)probNode).DoubleValue;
            if (prob < 0 || prob > 1)
            {
                return FormulaNodeError.NumInstance;
            }
            // A pair that stands for count repeats contributes its probability count times: 0.25
            // with count 2 adds 0.5.
            prob *= count;
            _sumTotal += prob;
            if (_sumTotal > 1)
            {
                return FormulaNodeError.NumInstance;
            }
            double val = ((FormulaCalcNodeDouble)valueNode).DoubleValue;
            if (_hasUpper)
            {
                if (val >= _lower && val <= _upper)
                {
                    _val += prob;
                }
            }
            else
            {
                if (val == _lower)
                {
                    _val += prob;
                }
            }
            return null;
        }
    }
}
