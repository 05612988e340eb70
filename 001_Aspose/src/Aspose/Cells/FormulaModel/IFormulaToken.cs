/*
 * Shared base of calc and tree nodes: a byte token id and a return mode.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface IFormulaToken
	{
		byte TokenId { get; }

		RefMode RetMode { get; }
	}
}
