/*
 * Landscape is 0, so an unset orientation defaults to Landscape, not Portrait.
 */
namespace Aspose.Cells
{
	public enum PageOrientationType
	{
		Landscape,
		Portrait
	}
}
