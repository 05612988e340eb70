/*
 * Path builder with a weight, segment adding from IPageGeometry, closing and bounds.
 */
using System.Security;

internal interface IPathBuilder5
{
	void SetWeight(double p0);

	void AddSegment(IPageGeometry p0);

	ElementNode GetSegments();

	void Close();

	MeasureInput GetBounds();
}
