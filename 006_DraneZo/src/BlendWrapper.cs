/*
 * Wraps a System.Drawing Blend so its factor and position arrays can be read and replaced through
 * methods; GetBlend returns the wrapped Blend itself.
 */
using System.Drawing.Drawing2D;

internal sealed class BlendWrapper
{
	private Blend _blend;

	internal BlendWrapper(Blend blend)
	{
		_blend = blend;
	}

	public BlendWrapper()
	{
		_blend = new Blend();
	}

	/// <summary>
	/// Blend(count) sizes both the factor and position arrays to count elements.
	/// </summary>
	public BlendWrapper(int count)
	{
		_blend = new Blend(count);
	}

	internal Blend GetBlend()
	{
		return _blend;
	}

	public float[] GetFactors()
	{
		return _blend.Factors;
	}

	public void SetFactors(float[] value)
	{
		_blend.Factors = value;
	}

	public float[] GetPositions()
	{
		return _blend.Positions;
	}

	public void SetPositions(float[] value)
	{
		_blend.Positions = value;
	}
}
