/// <summary>
/// Fluent path builder: every member returns IPathBuilder2, so calls can be chained. LineTo and
/// MoveTo take a single double, while CurveTo takes three coordinate pairs as six doubles.
/// </summary>
internal interface IPathBuilder2 : IThemeHost
{
	IPathBuilder2 Close();

	IPathBuilder2 Begin();

	IPathBuilder2 CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);

	IPathBuilder2 LineTo(double value);

	IPathBuilder2 AddShape(LineCap3 cap);

	IPathBuilder2 AddSegment(cer segment);

	IPathBuilder2 MoveTo(double value);

	IPathBuilder2 AddPoints(double[] points, double offset);

	IPathBuilder2 AddRegion(RenderingIntent2 intent);

	IPathBuilder2 SetWidth(double width);

	IPathBuilder2 SetName(string name);
}
