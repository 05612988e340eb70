/*
 * Shading calculations: a validity check, interpolation with a result array argument, patch and
 * row subdivision, coefficient retrieval and a base color.
 */
using System.Drawing;

internal interface IShadingMath
{
	bool IsValid();

	void Interpolate(float x, float y, float t, float[] result);

	float[][][] SubdividePatches(float x0, float y0, float x1, float y1, int rows, int columns, float[][][] patches);

	float[][] SubdivideRows(float x, float y, float t, int count, float[][] top, float[][] bottom);

	float[] GetCoefficients(bool normalized);

	void SetBaseColor(Color color);
}
