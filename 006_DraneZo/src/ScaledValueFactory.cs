/*
 * Collects a scale and a precision (1 by default), and Create builds a phb from them together with
 * ahlg().
 */
using System;

internal sealed class ScaledValueFactory : Builder<phb>
{
	private float scale;

	private ushort precision = 1;

	public ScaledValueFactory(CreationContext context)
		: base(context)
	{
	}

	public void SetScale(float value)
	{
		scale = value;
	}

	public void SetPrecision(ushort value)
	{
		precision = value;
	}

	public void ScaleByPowerOfTen(long exponent)
	{
		// Multiplies the current scale: 1.5 with exponent 3 becomes 1500, and a negative exponent
		// divides. Scale starts at 0, so calling this before SetScale leaves it 0.
		scale *= (float)Math.Pow(10.0, exponent);
	}

	public override phb Create()
	{
		return new phb(ahlg(), scale, precision);
	}
}
