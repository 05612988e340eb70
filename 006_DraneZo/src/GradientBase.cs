/*
 * Holds a gradient's color points with their weight and scale arrays. The setters store the given
 * array references without copying them or checking that their lengths match, so later changes by
 * the caller show through.
 */
using System.Numerics;

internal abstract class GradientBase : ElementBase7, IPathCollection, IDocumentState, IPaint, System.IDisposable
{
	private IColorSetting[] points;

	private float[] weights;

	private float[] scales;

	public IColorSetting[] GetPoints()
	{
		return points;
	}

	public void SetPoints(IColorSetting[] value)
	{
		points = value;
	}

	public float[] GetWeights()
	{
		return weights;
	}

	public void SetWeights(float[] value)
	{
		weights = value;
	}

	public float[] GetScales()
	{
		return scales;
	}

	public void SetScales(float[] value)
	{
		scales = value;
	}
}
