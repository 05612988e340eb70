/*
 * Adds the parameterless CalcDefault and the never-interrupting properties for name-bound lambdas.
 * CalcDefault returns null when recursion is denied and the expression needs recursive
 * calculation. Otherwise it returns BuildItem's node, not a calculated value.
 */
namespace Aspose.Cells.FormulaModel
{
    internal abstract class CombinedAlgorithmLambdaNamePlural : CombinedAlgorithmLambdaName, ICombinedAlgorithmPlural, ICombinedAlgorithm
    {
        public CombinedAlgorithmLambdaNamePlural(FormulaCalcRelInfo relInfo, IFormulaCalcNode expression) : base(relInfo, expression)
        {
        }
        public IFormulaCalcNode CalcDefault(bool denyRecursion)
        {
            if (denyRecursion && _expression.NeedRecursiveCalculation(_relInfo, true))
            {
                return null;
            }
            return BuildItem();
        }
        public IFormulaCalcNode InterruptedValue
        {
            get
            {
                return null;
            }
        }
        public bool InterruptedAlways
        {
            get
            {
                return false;
            }
        }
    }
}
