/*
 * Reports a function's return reference mode and, for each parameter index, its reference and
 * wrapper modes.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface IFunctionRefModes
	{
		RefMode ReturnRefMode { get; }

		RefMode GetParamRefMode(int paramIndex);

		RefMode GetParamWrapperMode(int paramIndex);
	}
}
