/*
 * Binds lambda parameters by storing values on the parameter names and evaluates the shared
 * expression against those values. In raw mode BuildItem hands out a deep clone. Otherwise it
 * refreshes the expression's cache for the current relInfo and returns the expression itself, so
 * every non-raw caller shares one node.
 */
namespace Aspose.Cells.FormulaModel
{
    internal abstract class CombinedAlgorithmLambdaName : CombinedAlgorithmLambda
    {
        protected bool _rawMode = false;
        public CombinedAlgorithmLambdaName(FormulaCalcRelInfo relInfo, IFormulaCalcNode expression) : base(relInfo, expression)
        {
        }
        public IFormulaCalcNode BuildItem()
        {
            if (_rawMode)
            {
                return _expression.DeepClone(0);
            }
            else
            {
                _expression.UpdateCache(_relInfo, 1);
                return _expression;
            }
        }
        public override bool RawValueMode
        {
            get
            {
                return _rawMode;
            }
            set
            {
                _rawMode = value;
            }
        }
    }
}
