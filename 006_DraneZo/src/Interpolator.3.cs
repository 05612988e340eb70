/*
 * Works on float values. Interpolate takes three floats and an array and returns nothing.
 * InterpolateGrid and InterpolateRows take and return jagged float arrays, and SetColor accepts a
 * Color.
 */
using System.Drawing;

internal interface Interpolator
{
	bool IsInitialized();
	void Interpolate(float p0, float p1, float p2, float[] p3);
	float[][][] InterpolateGrid(float p0, float p1, float p2, float p3, int p4, int p5, float[][][] p6);
	float[][] InterpolateRows(float p0, float p1, float p2, int p3, float[][] p4, float[][] p5);
	float[] GetValues(bool p0);

	void SetColor(Color p0);
}
