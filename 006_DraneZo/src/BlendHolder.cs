using System.Drawing.Drawing2D;

/// <summary>
/// This class wraps access to <see cref="System.Drawing.Drawing2D.Blend"/>'s
/// methods and properties.
/// </summary>
internal sealed class BlendHolder
{
	/// <summary>
	/// The wrapped Blend is held by reference. Changes made through this holder are seen by anyone
	/// holding the same instance.
	/// </summary>
	private Blend blend;
	/// <summary>
	/// Creates a new instance of this class with an existing Blend instance.
	/// </summary>
	/// <param name="blend">
	/// The blend object to be wrapped.
	/// </param>
	internal BlendHolder(Blend blend)
	{
		// The given instance is wrapped as is, not copied.
		this.blend = blend;
	}
	/// <summary>
	/// Creates a new instance of this class with a new Blend instance.
	/// </summary>
	public BlendHolder()
	{
		blend = new Blend();
	}
	/// <summary>
	/// Creates a new instance of this class with a new Blend instance.
	/// </summary>
	/// <param name="points">The number of blend point.</param>
	public BlendHolder(int points)
	{
		// The Blend is created with points entries in both its Factors and Positions arrays.
		blend = new Blend(points);
	}
	/// <summary>
	/// Return the internal System.Drawing.Blend instance.
	/// </summary>
	/// <returns>System.Drawing.Blend</returns>
	internal Blend GetBlend()
	{
		return blend;
	}
	/// <summary>
	/// For multicolor blends, find out or change the relative weights of the colors
	/// at the position of the corresponding entry in the Positions array.
	/// </summary>
	public float[] GetFactors()
	{
		return blend.Factors;
	}
	/// <summary>
	/// For multicolor blends, find out or change the relative weights of the colors
	/// at the position of the corresponding entry in the Positions array.
	/// </summary>
	public void SetFactors(float[] weights)
	{
		// Factors and Positions must have the same length, one factor per position, for the blend
		// to be usable.
		blend.Factors = weights;
	}
	/// <summary>
	/// For multicolor blends, find out or change positions of the colors interpolated
	/// by the Factors array.
	/// </summary>
	public float[] GetPositions()
	{
		return blend.Positions;
	}
	/// <summary>
	/// For multicolor blends, find out or change positions of the colors interpolated
	/// by the Factors array.
	/// </summary>
	public void SetPositions(float[] positions)
	{
		blend.Positions = positions;
	}
}
