/// <summary>
/// Tracks an interval of width extent starting at origin, along with a current position (initially
/// origin), a step (initially extent) and a pending offset. IsWithinSnap accepts a value within a
/// tolerance of the interval and also handles a negative extent, where the bounds are reversed.
/// ClampToSnap adds the pending offset, then pulls the result strictly inside the span between
/// current and current + step, by a small margin, for either sign of step. For example, with
/// current 0, step 10 and no offset, 12 becomes just under 10.
/// </summary>
internal sealed class SnapSlider : FunctionBase, FontTableEntry
{
	private double origin;

	private double extent;

	private double current;

	private double step;

	private double pendingOffset;

	public SnapSlider(double min, double port)
	{
		this.origin = min;
		this.extent = port;
		this.current = min;
		this.step = port;
	}

	public double GetOrigin()
	{
		return this.origin;
	}

	public double GetExtent()
	{
		return this.extent;
	}

	public double GetCurrent()
	{
		return this.current;
	}

	public void SetCurrent(double value)
	{
		this.current = value;
	}

	public double GetPendingOffset()
	{
		return this.pendingOffset;
	}

	public void SetPendingOffset(double value)
	{
		this.pendingOffset = value;
	}

	public double GetStep()
	{
		return this.step;
	}

	public void SetStep(double value)
	{
		this.step = value;
	}

	public bool IsWithinSnap(double value)
	{
		if (value >= this.origin - Precision.lsg().lsn() && value <= this.origin + this.extent + Precision.lsg().lsn())
		{
			return true;
		}
		if (value <= this.origin + Precision.lsg().lsn())
		{
			return value >= this.origin + this.extent - Precision.lsg().lsn();
		}
		return false;
	}

	public double ClampToSnap(double value)
	{
		double num = value + this.pendingOffset;
		if (this.step > 0.0)
		{
			if (num > this.current + this.step)
			{
				num = this.current + this.step - Precision.lsg().lsl();
			}
			else if (num < this.current)
			{
				num = this.current + Precision.lsg().lsl();
			}
		}
		else
		{
			if (num < this.current + this.step)
			{
				num = this.current + this.step + Precision.lsg().lsl();
			}
			if (num > this.current)
			{
				num = this.current - Precision.lsg().lsl();
			}
		}
		return num;
	}
}
