/*
 * Three shape display modes, All being 0; inserting members renumbers later ones.
 */
namespace Aspose.Cells
{
	public enum ShapeDisplayType
	{
		All,
		Placeholders,
		None
	}
}
