/*
 * Implements a logical OR over booleans. _inited records that a boolean was processed, and _value
 * turns true at the first true input and stays true until Reset.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class StatisticsAlgorithmOr : StatisticsAlgorithmBoolean
    {
        protected override void ProcessValue(bool b)
        {
            _inited = true;
            if (b)
            {
                _value = true;
            }
        }

        public override void Reset(int totalRowCount, int totalColCount)
        {
            _inited = false;
            _value = false;
        }

        public StatisticsAlgorithmOr()
            : base()
        {
        }
    }
}
