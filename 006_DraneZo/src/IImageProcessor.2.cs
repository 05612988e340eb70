/*
 * Image processor with a readiness check, color mapping into a float array, jagged-array
 * Transform3D and Interpolate results, sample retrieval and a background color.
 */
using System.Drawing;

internal interface IImageProcessor
{
	bool IsReady();

	void MapColor(float red, float green, float blue, float[] mappings);

	float[][][] Transform3D(float r1, float g1, float b1, float r2, int numColors, int steps, float[][][] uv);

	float[][] Interpolate(float r1, float g1, float b1, int steps, float[][] a1, float[][] a2);

	float[] GetSamples(bool normalized);

	void SetBackground(Color color);
}
