/*
 * Shading helper with a validity check, per-point Compute into a caller-supplied array, grid
 * interpolation over columns and rows, batch Transform, and a Color setter.
 */
using System.Drawing;

#pragma warning disable CS1591
internal interface IShadingBuilder
{
	bool IsValid();

	void Compute(float x, float y, float t, float[] result);

	float[][][] Interpolate(float x0, float y0, float x1, float y1, int columns, int rows, float[][][] values);

	float[][] Transform(float x, float y, float t, int count, float[][] source, float[][] target);

	float[] GetFloats(bool normalized);

	void SetColor(Color color);
}
#pragma warning restore CS1591
