/*
 * Produces gradient data: fills stepped ranges, interpolates sample grids between two points,
 * blends two arrays of samples, creates weights in either direction and takes a base color.
 */
using System.Drawing;

internal interface IGradientPainter
{
	bool IsComplete();

	void FillRange(float start, float end, float step, float[] values);

	float[][][] Interpolate(float x0, float y0, float x1, float y1, int columns, int rows, float[][][] samples);

	float[][] Blend(float start, float end, float step, int count, float[][] first, float[][] second);

	float[] CreateWeights(bool reverse);

	void SetColor(Color color);
}
