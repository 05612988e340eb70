/*
 * Reports readiness and measures a Glyph at a double value, either directly or at an edge.
 */
namespace DraneZo
{
	internal interface IMeasureProvider
	{
		bool IsReady();

		CheckResult Measure(Glyph p0, double p1);

		CheckResult MeasureEdge(Glyph p0, double p1);
	}
}
