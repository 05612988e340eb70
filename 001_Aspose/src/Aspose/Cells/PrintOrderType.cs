/*
 * Two page orders; DownThenOver is 0 and therefore the default value.
 */
namespace Aspose.Cells
{
	public enum PrintOrderType
	{
		DownThenOver,
		OverThenDown
	}
}
