/*
 * Computes a net present value. Each input, in order, is treated as a cash flow at the end of the
 * next period and discounted by (1 + rate) raised to that period number. Zeros, including blanks
 * taken as zero, still advance the period counter, which is why no zero is ever reported as
 * negligible.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class StatisticsAlgorithmNPV : StatisticsAlgorithmMath
    {
        /// <summary>
        /// Period number of the most recent input, starting at 1 for the first.
        /// </summary>
        private int _count;
        private double _value;
        private readonly double _rate;

        public StatisticsAlgorithmNPV(bool isA, double rate)
            : base(isA, false, false)
        {
            // Stores the discount base 1 + rate, so a rate of 0.1 is kept as 1.1.
            _rate = rate + 1;
        }

        public override void Reset(int totalRowCount, int totalColCount)
        {
            _count = 0;
            _value = 0;
        }

        protected override bool IsNegligibleZeroAlways()
        {
            return false;
        }

        protected override bool IsNegligibleZero()
        {
            return false;
        }

        protected override IFormulaCalcNode ProcessZero()
        {
            _count++;
            return null;
        }

        protected override IFormulaCalcNode ProcessZero(int count)
        {
            _count += count;
            return null;
        }

        protected override IFormulaCalcNode ProcessValue(double d, bool isRef)
        {
            _count++;
            if (d != 0)
            {
                // Example with rate 0.1 and inputs 100, 0, 121: 100 / 1.1 ≈ 90.91, the zero moves
                // on to period 2, then 121 / 1.1^3 ≈ 90.91, for a total of about 181.82.
                _value += d / Math.Pow(_rate, _count);
            }
            return null;
        }

        protected override IFormulaCalcNode ProcessValue(double d, int count)
        {
            if (d != 0)
            {
                if (count > 1)
                {
                    int i = count;
                    while (true)
                    {
                        _count++;
                        _value += d / Math.Pow(_rate, _count);
                        i--;
                        if (i == 0)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    _count++;
                    _value += d / Math.Pow(_rate, _count);
                }
            }
            else
            {
                // A repeated zero only skips count periods.
                _count += count;
            }
            return null;
        }

        public override IFormulaCalcNode Result
        {
            get { return new FormulaCalcNodeDouble(_value); }
        }
    }
}
