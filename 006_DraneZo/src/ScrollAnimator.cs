/// <summary>
/// Holds a range starting at origin and spanning length, plus a position, a velocity and an offset;
/// position starts at origin and velocity at length. IsWithinBounds accepts values inside the range
/// widened by the shared threshold at each end, for either a positive or a negative length.
/// ConstrainOffset adds the offset to a value and treats velocity as a signed span from position. A
/// sum that falls outside that span is pulled back inside by the tolerance. For example, with
/// position 10, velocity 5 and tolerance 1, a sum of 20 returns 14.
/// </summary>
internal sealed class ScrollAnimator : INumericRange, Annotation3
{
	
	private double origin;
	
	private double position;
	
	private double velocity;
	
	private double offset;
	
	private double length;
	
	public ScrollAnimator(double origin, double length)
	{
		this.origin = origin;
		this.length = length;
		position = origin;
		velocity = length;
	}
	
	public double GetOrigin()
	{
		return origin;
	}
	
	public double GetLength()
	{
		return length;
	}
	
	public double GetPosition()
	{
		return position;
	}
	
	public void SetPosition(double value)
	{
		position = value;
	}
	
	public double GetOffset()
	{
		return offset;
	}
	
	public void SetOffset(double value)
	{
		offset = value;
	}
	
	public double GetVelocity()
	{
		return velocity;
	}
	
	public void SetVelocity(double value)
	{
		velocity = value;
	}
	
	public bool IsWithinBounds(double value)
	{
		if (value >= origin - GlobalDefaults.GetInstance().GetThreshold() && value <= origin + length + GlobalDefaults.GetInstance().GetThreshold())
		{
			return true;
		}
		if (value <= origin + GlobalDefaults.GetInstance().GetThreshold())
		{
			return value >= origin + length - GlobalDefaults.GetInstance().GetThreshold();
		}
		return false;
	}
	
	public double ConstrainOffset(double value)
	{
		double result = value + offset;
		if (velocity > 0d)
		{
			if (result > position + velocity)
			{
				result = position + velocity - GlobalDefaults.GetInstance().GetTolerance();
			}
			else if (result < position)
			{
				result = position + GlobalDefaults.GetInstance().GetTolerance();
			}
		}
		else
		{
			if (result < position + velocity)
			{
				result = position + velocity + GlobalDefaults.GetInstance().GetTolerance();
			}
			if (result > position)
			{
				result = position - GlobalDefaults.GetInstance().GetTolerance();
			}
		}
		return result;
	}
}
