/*
 * Computes Pearson's correlation of paired values, with value1 as x and value2 as y, from running
 * sums: r = (nΣxy − ΣxΣy) / sqrt((nΣx² − (Σx)²)(nΣy² − (Σy)²)). Reset clears the sums, and empty
 * input gives #DIV/0!.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class ParallelAlgorithmPEARSON : AbstractParallel1DNumberAlgorithm 
    {
        /// <summary>
        /// Σx, Σy, Σxy, Σx², Σy² and the pair count n.
        /// </summary>
        private double _sigmaX = 0;
        private double _sigmaY = 0;
        private double _sigmaXY = 0;
        private double _sigmaX2 = 0;
        private double _sigmaY2 = 0;
        private int _count = 0;
      
        public override void Reset()
        {
            _sigmaX = 0;
            _sigmaY = 0;
            _sigmaXY = 0;
            _sigmaX2 = 0;
            _sigmaY2 = 0;
            _count = 0;
        }

        /// <summary>
        /// Every pair counts toward n, so none is skippable.
        /// </summary>
        public override bool IsNegligibleAlways(double value1, double value2)
        {
            return false;
        }

        public override bool IsNegligible(double value1, double value2)
        {
            return false;
        }

        public override IFormulaCalcNode Process(double value1, double value2)
        {
            _count++;
            _sigmaX += value1;
            _sigmaY += value2;
            _sigmaXY += value1 * value2;
            _sigmaX2 += value1 * value1;
            _sigmaY2 += value2 * value2;
            return null;
        }

        /// <summary>
        /// d holds value1·count, then value2·count, so each sum and square takes the count once.
        /// Example: 2, 3 and count 4 add 8 to Σx, 24 to Σxy, 16 to Σx², 12 to Σy and 36 to Σy².
        /// </summary>
        public override IFormulaCalcNode Process(double value1, double value2, int count)
        {
            _count += count;
            var d = value1 * count;
            _sigmaX += d;
            _sigmaXY += d * value2;
            _sigmaX2 += d * value1;
            d = value2 * count;
            _sigmaY += d;
            _sigmaY2 += d * value2;
            return null;
        }

        public override IFormulaCalcNode Result
        {
            get
            {
                // Zero when either side is constant, which gives #DIV/0!. Example: x 1, 2, 3 and y
                // 2, 4, 6 give (42 − 36)(168 − 144) = 144, and (84 − 72)/12 = 1.
                double d = (_count * _sigmaX2 - _sigmaX * _sigmaX) * (_count * _sigmaY2 - _sigmaY * _sigmaY);
                if (d == 0)
                {
                    return FormulaNodeError.DivInstance;
                }
                return new FormulaCalcNodeDouble((_count * _sigmaXY - _sigmaX * _sigmaY) / Math.Sqrt(d));
            }
        }

        public override IFormulaCalcNode ResultOfEmpty
        {
            get { return FormulaNodeError.DivInstance; }
        }
    }
}
