/// <summary>
/// Turns an array of bed points and a bed origin into a zgx result.
/// </summary>
internal interface IPolygonRenderer
{
	zgx Render(bed[] points, bed origin);
}
