/*
 * Base contract for combined algorithms: a raw-value flag, shifting, a base node type and copying
 * with relative info.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface ICombinedAlgorithm {
		bool RawValueMode { get; set; }
		void Shift(FormulaCalcRelInfo relInfo);

		FormulaNodeType BaseType { get; }

		ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo);
	}
}
