using System.Drawing;

/// <summary>
/// Holds a position and a weight; the base is given 4 and 12. The constructor argument rotate is
/// stored as the weight.
/// </summary>
internal sealed class WeightedPoint : ShapeBase
{
	#region Fields

	private PointF position;
	private double weight;

	#endregion

	#region Constructors and Destructors

	/// <summary>
	/// Initializes a new instance of the <see cref="WeightedPoint"/> class.
	/// </summary>
	/// <param name="point">The point.</param>
	/// <param name="rotate">The weight.</param>
	public WeightedPoint(PointF point, double rotate)
		: base(4, 12)
	{
		SetPosition(point);
		SetWeight(rotate);
	}

	#endregion

	#region Public Properties

	/// <summary>
	/// Gets the position.
	/// </summary>
	public PointF GetPosition()
	{
		return position;
	}

	/// <summary>
	/// Sets the specified point.
	/// </summary>
	/// <param name="point">The point.</param>
	public void SetPosition(PointF point)
	{
		position = point;
	}

	/// <summary>
	/// Gets the weight.
	/// </summary>
	public double GetWeight()
	{
		return weight;
	}

	/// <summary>
	/// Sets the weight.
	/// </summary>
	/// <param name="rotate">The weight.</param>
	public void SetWeight(double rotate)
	{
		weight = rotate;
	}

	#endregion
}
