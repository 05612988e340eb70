/*
 * Collects every accepted input as a double in a growable buffer, instead of reducing it, for
 * callers that need the full list of numbers. Zeros, including blanks taken as zero, are stored
 * like any other value, and nothing is ever negligible. Callers read DataBuffer together with
 * DataSize after processing; Result is null.
 */
using System;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    internal class StatisticsAlgorithmNumericArray : StatisticsAlgorithmMath
    {
        /// <summary>
        /// Backing buffer. Only the first _size entries are valid, and growth replaces the array,
        /// so a reference taken from DataBuffer goes stale after more input.
        /// </summary>
        protected double[] _data;
        protected int _size = 0;

        public StatisticsAlgorithmNumericArray(bool isA, bool strict, bool ignoreError)
            : base(isA, strict, ignoreError)
        {
            _data = new double[64];
        }

        public StatisticsAlgorithmNumericArray(int initSize, bool isA, bool strict, bool ignoreError)
            : base(isA, strict, ignoreError)
        {
            _data = new double[initSize];
        }

        internal double[] DataBuffer
        {
            get { return _data; }
        }

        internal int DataSize
        {
            get { return _size; }
        }

        public override void Reset(int totalRowCount, int totalColCount)
        {
            _size = 0;
        }

        public override IFormulaCalcNode Result
        {
            get { return null; }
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
            return ProcessValue(0, false);
        }

        protected override IFormulaCalcNode ProcessZero(int count)
        {
            return ProcessValue(0, count);
        }

        protected override IFormulaCalcNode ProcessValue(double value, bool isRef)
        {
            if (_size == _data.Length)
            {
                // Grows by half the current size, with a minimum of 32: a full 64-slot buffer
                // becomes 96, then 144.
                double[] temp = new double[_size + Math.Max(32, _size >> 1)];
                Array.Copy(_data, 0, temp, 0, _size);
                _data = temp;
            }
            _data[_size] = value;
            _size++;
            return null;
        }

        protected override IFormulaCalcNode ProcessValue(double value, int count)
        {
            if (_size + count > _data.Length)
            {
                // Also grows by at least count so the whole run fits: size 64 in a full buffer
                // with count 100 gives 64 + 100 = 164 slots.
                double[] temp = new double[_size + Math.Max(count, Math.Max(32, _size >> 1))];
                Array.Copy(_data, 0, temp, 0, _size);
                _data = temp;
            }
            if (count > 1)
            {
                // Writes value into the count slots starting at _size.
                PalArrayUtil.Fill(_data, _size, _size + count, value);
                _size += count;
            }
            else
            {
                _data[_size] = value;
                _size++;
            }
            return null;
        }
    }
}
