/*
 * Exposes shape, float coordinates, scale and box, plus a Format method that takes units, compact
 * and precision options.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface IGeometryInfo
{
	gjs GetShape();

	float[] GetCoordinates();

	float GetScale();

	lui GetBox();

	string Format(bool includeUnits, bool compact, int precision);
}
