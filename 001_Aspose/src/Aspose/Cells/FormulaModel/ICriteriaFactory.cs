/*
 * Declares a factory that builds Criteria from an operator token and a key of a given kind, each
 * call also taking relative info.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface ICriteriaFactory
	{
		Criteria GetNumberCriteria(byte oprToken, double key, FormulaCalcRelInfo relInfo);

		Criteria GetStringCriteria(byte oprToken, FormulaCalcNodeString key, FormulaCalcRelInfo relInfo);
		/// <summary>
		/// Overload that takes the string key as plain text rather than a string node.
		/// </summary>
		Criteria GetStringCriteria(byte oprToken, string key, FormulaCalcRelInfo relInfo);

		Criteria GetBooleanCriteria(byte oprToken, bool key, FormulaCalcRelInfo relInfo);

		Criteria GetErrorCriteria(byte oprToken, FormulaNodeError key, FormulaCalcRelInfo relInfo);

		Criteria GetNullCriteria(byte oprToken, FormulaCalcRelInfo relInfo);

		/// <summary>
		/// General entry point that takes the key as any calc node, for callers that have not split
		/// keys by kind.
		/// </summary>
		Criteria GetCriteria(byte oprToken, IFormulaCalcNode criteriaKey, FormulaCalcRelInfo relInfo);
	}
}
