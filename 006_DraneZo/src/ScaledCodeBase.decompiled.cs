/*
 * Keeps a float scale and a ushort code for a value holder. The constructor resets them to scale 0
 * and code 1.
 */
using System;

internal abstract class ScaledCodeBase<T0> : ValueHolder25<T0>
{
	private float scale;

	private ushort code;

	protected ScaledCodeBase(DocumentSession2 X_0)
		: base(X_0)
	{
		ResetDefaults();
	}

	protected float GetScale()
	{
		return scale;
	}

	private void SetScale(float value)
	{
		scale = value;
	}

	protected ushort GetCode()
	{
		return code;
	}

	private void SetCode(ushort value)
	{
		code = value;
	}

	public virtual void ApplyScale(float A_0)
	{
		SetScale(A_0);
	}

	public void SetCodeValue(ushort A_0)
	{
		SetCode(A_0);
	}

	/// <summary>
	/// Multiplies the scale by ten to the given power, e.g. 2.5 with power 3 becomes 2500. A scale
	/// still at its reset value of 0 stays 0.
	/// </summary>
	public void ScaleByPower(long A_0)
	{
		SetScale(GetScale() * (float)Math.Pow(10.0, A_0));
	}

	public void ResetDefaults()
	{
		SetScale(0f);
		SetCode(1);
	}
}
