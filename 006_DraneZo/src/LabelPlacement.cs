/// <summary>
/// Holds a point and a double on a Pair6 base built with 4 and 12. The constructor stores its angle
/// argument as the weight.
/// </summary>
internal sealed class LabelPlacement : Pair6
{
	private System.Drawing.PointF position;

	private double weight;

	public LabelPlacement(System.Drawing.PointF location, double angleValue)
		: base(4, 12)
	{
		SetPosition(location);
		SetWeight(angleValue);
	}

	public System.Drawing.PointF GetPosition()
	{
		return position;
	}

	public void SetPosition(System.Drawing.PointF value)
	{
		position = value;
	}

	public double GetWeight()
	{
		return weight;
	}

	public void SetWeight(double value)
	{
		weight = value;
	}
}
