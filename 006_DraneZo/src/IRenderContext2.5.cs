/*
 * Script-visible render state: an ajv context, float coordinates, a scale, tdb metrics, and value
 * formatting.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.Both)]
internal interface IRenderContext2
{
	ajv GetContext();

	float[] GetCoordinates();

	float GetScale();

	tdb GetMetrics();

	/// <summary>
	/// Formats a value using two unnamed flags and an integer precision.
	/// </summary>
	string FormatValue(bool flag1, bool flag2, int precision);
}
