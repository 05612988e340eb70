/// <summary>
/// Tolerance values with defaults Amount 50 and Threshold 0.1, on top of LayoutBox5. The
/// constructor arguments run in the order amount, stroke width, threshold. CopyTo and DeepClone
/// copy through base.CopyChildrenTo, while CopyInto and Clone use base.CopyStateTo. Each of the
/// four then copies Amount and Threshold and assigns extraState as it is.
/// </summary>
internal sealed class ToleranceSettings : LayoutBox5
{
	internal float Amount = 50f;

	internal float Threshold = 0.1f;

	public ToleranceSettings()
	{
	}

	public ToleranceSettings(float a)
	{
		Amount = a;
	}

	public ToleranceSettings(float a, float b)
	{
		Amount = a;
		strokeWidth = b;
	}

	public ToleranceSettings(float a, float b, float c)
	{
		Amount = a;
		Threshold = c;
		strokeWidth = b;
	}

	public float GetAmount()
	{
		return Amount;
	}

	public void SetAmount(float a)
	{
		Amount = a;
	}

	public float GetThreshold()
	{
		return Threshold;
	}

	public void SetThreshold(float a)
	{
		Threshold = a;
	}

	internal void CopyTo(ToleranceSettings a)
	{
		base.CopyChildrenTo(a);
		a.Amount = Amount;
		a.Threshold = Threshold;
		a.extraState = extraState;
	}

	internal void CopyInto(ToleranceSettings a)
	{
		base.CopyStateTo(a);
		a.Amount = Amount;
		a.Threshold = Threshold;
		a.extraState = extraState;
	}

	public override LayoutBox5 DeepClone()
	{
		ToleranceSettings obj = new ToleranceSettings();
		base.CopyChildrenTo(obj);
		obj.Amount = Amount;
		obj.Threshold = Threshold;
		obj.extraState = extraState;
		return obj;
	}

	public override object Clone()
	{
		ToleranceSettings obj = new ToleranceSettings();
		base.CopyStateTo(obj);
		obj.Amount = Amount;
		obj.Threshold = Threshold;
		obj.extraState = extraState;
		return obj;
	}
}
