internal sealed partial class ColorAdjuster : ColorTransform2
{
	/// <summary>
	/// Stores the options through evai; TransformColor and AdjustChannel then read the adjustment
	/// factor back through evah().clxa().
	/// </summary>
	public ColorAdjuster(AdjustmentOptions options)
	{
		this.evai(options);
	}

	/// <summary>
	/// Adjusts the three channels read by fhvr, fhvs and fhvt, and passes the component from fhvq
	/// through unchanged as the first constructor argument.
	/// </summary>
	public override ActionType TransformColor(ActionType color)
	{
		int a_ = this.AdjustChannel(color.fhvr());
		int b_ = this.AdjustChannel(color.fhvs());
		int c_ = this.AdjustChannel(color.fhvt());
		return new ActionType(color.fhvq(), a_, b_, c_);
	}

	private int AdjustChannel(int value)
	{
		double num = ChannelMath.eghs(value);
		double num2 = this.evah().clxa();
		// A positive factor f maps v to v*f+(1-f), so 0.5 with f=0.2 gives 0.9; otherwise v is
		// scaled by 1+f, so f=-0.2 gives 0.4.
		if (num2 > 0.0)
		{
			num = num * num2 + (1.0 - num2);
		}
		else
		{
			num *= 1.0 + num2;
		}
		return ChannelMath.eght(num);
	}

	protected override ColorTransform2 CloneFilter()
	{
		return new ColorAdjuster();
	}
}
