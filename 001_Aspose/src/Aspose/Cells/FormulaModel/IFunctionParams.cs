/*
 * Adds minimum and maximum parameter counts and a fixed-count flag to the reference modes of each
 * parameter.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface IFunctionParams : IFunctionRefModes
	{
		int MaxParam { get; }

		int MinParam { get; }

		bool FixedParam { get; }
	}
}
