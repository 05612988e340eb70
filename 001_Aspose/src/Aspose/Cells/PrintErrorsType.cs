/*
 * Four error print modes numbered 0 to 3; PrintErrorsBlank is the default.
 */
namespace Aspose.Cells
{
	public enum PrintErrorsType
	{
		PrintErrorsBlank,
		PrintErrorsDash,
		PrintErrorsDisplayed,
		PrintErrorsNA
	}
}
