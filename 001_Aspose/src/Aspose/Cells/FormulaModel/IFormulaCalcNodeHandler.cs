/*
 * Visitor over calc nodes with a type code, a Process call for each node, a result and a terminate
 * flag.
 */
using System.Runtime.CompilerServices;
namespace Aspose.Cells.FormulaModel
{
	internal interface IFormulaCalcNodeHandler
	{
		int HandlerType { get; }

		bool Process(IFormulaCalcNode node);

		IFormulaCalcNode Result { get; }

		bool Terminate { get; }
	}
}
