/*
 * Places text at points and rectangular regions at indexes, and returns the regions as lists
 * grouped by index.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextPlacer
{
	void PlaceText(string text, PointF location);

	void PlaceRegion(int index, RectangleF region);

	IDictionary<int, List<RectangleF>> GetRegions();
}
