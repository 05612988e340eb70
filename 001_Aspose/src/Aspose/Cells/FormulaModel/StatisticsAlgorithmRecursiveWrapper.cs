/*
 * Wraps another algorithm so that arguments which are not plain values are evaluated, and their
 * items fed through it one by one. Reset, Result and the negligibility checks pass straight
 * through to the wrapped algorithm. Process hands simple values over directly. Otherwise it
 * calculates the node and, if the result is still not simple, walks its range data wrapper with
 * RangeDataWrapperUtil.Process.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class StatisticsAlgorithmRecursiveWrapper : IStatisticsAlgorithm
    {
        private IStatisticsAlgorithm _algorithm;

        public StatisticsAlgorithmRecursiveWrapper(IStatisticsAlgorithm algorithm)
        {
            _algorithm = algorithm;
        }

        public void Reset(int totalRowCount, int totalColCount)
        {
            _algorithm.Reset(totalRowCount, totalColCount);
        }

        public IFormulaCalcNode Result
        {
            get { return _algorithm.Result; }
        }

        public bool IsNegligibleAlways(IFormulaCalcNode value, bool isRef)
        {
            return _algorithm.IsNegligibleAlways(value, isRef);
        }

        public bool IsNegligible(IFormulaCalcNode value, bool isRef)
        {
            return _algorithm.IsNegligible(value, isRef);
        }

        public IFormulaCalcNode Process(IFormulaCalcNode value, FormulaCalcRelInfo relInfo, bool isRef)
        {
            if (value.SimpleValue)
            {
                return _algorithm.Process(value, relInfo, isRef);
            }
            // Evaluating may reduce an expression to a simple value, which is then processed
            // directly.
            value = value.Calculate(relInfo);
            if (value.SimpleValue)
            {
                return _algorithm.Process(value, relInfo, isRef);
            }
            // Once obtained, the wrapper is marked idle after the walk, before returning.
            IRangeDataWrapperFormulaNode data = value.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 2);
            value = RangeDataWrapperUtil.Process(data, _algorithm, relInfo, isRef, true);
            data.IsIdle = true;
            return value;
        }

        public IFormulaCalcNode Process(IFormulaCalcNode value, FormulaCalcRelInfo relInfo, bool isRef, int count)
        {
            if (value.SimpleValue)
            {
                // Simple values keep count and leave the repeat to the wrapped algorithm.
                return _algorithm.Process(value, relInfo, isRef, count);
            }
            value = value.Calculate(relInfo);
            if (value.SimpleValue)
            {
                return _algorithm.Process(value, relInfo, isRef, count);
            }
            IRangeDataWrapperFormulaNode data = value.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 2);
            // First pass over the range. An error from it is returned at once, after marking the
            // wrapper idle.
            value = RangeDataWrapperUtil.Process(data, _algorithm, relInfo, isRef, true);
            if (value != null)
            {
                if (value.IsErrorNode)
                {
                    data.IsIdle = true;
                    return value;
                }
            }
            // The loop makes count - 1 further passes. With count 3 it runs with i at 3 and then
            // 2, breaking when i reaches 1, so the range is processed 3 times in all.
            if (count > 1)
            {
                int i = count;
                while (true)
                {
                    value = RangeDataWrapperUtil.Process(data, _algorithm, relInfo, isRef, true);
                    if (value != null)
                    {
                        if (value.IsErrorNode)
                        {
                            data.IsIdle = true;
                            return value;
                        }
                    }
                    i--;
                    if (i == 1)
                    {
                        break;
                    }
                }
            }
            data.IsIdle = true;
            // After all passes finish without error, this returns TrueInstance rather than the
            // result of the last pass.
            return FormulaNodeBoolean.TrueInstance;
        }
    }
}
