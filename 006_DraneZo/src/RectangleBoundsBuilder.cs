/*
 * Builds bounds from the first four Coordinates entries, passing entries 2 and 3 ahead of entries
 * 0 and 1 to PathSegmentData.
 */
using Aspose.Doc.lang;
using Aspose.Doc.Layout;
using Aspose.Doc.ML;

internal sealed class RectangleBoundsBuilder : PathBuilderBase
{
	protected override PathPoint CreateBounds()
	{
		float x = Coordinates[2];
		float y = Coordinates[3];
		PathSegmentData result = new PathSegmentData(x, y, Coordinates[0], Coordinates[1]);
		return result;
	}
}
