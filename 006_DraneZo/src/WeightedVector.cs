/*
 * Stores a float component array and a separate value, and formats them as a prefix, an optional
 * 'a', then the components in parentheses. Subclasses supply the prefix, the mode and
 * per-component scaling. Format needs SetWeights to have been called first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

internal abstract class WeightedVector : IColorProfile2
{
	private float[] weights;

	private float magnitude;

	public abstract RgbaColor2 GetColorSpace();

	protected abstract ColorSpace2 ReadMode();

	protected abstract string GetPrefix();

	protected WeightedVector(float value)
	{
		SetMagnitude(value);
	}

	[SpecialName]
	public ColorSpace2 GetMode()
	{
		return ReadMode();
	}

	[SpecialName]
	public float[] GetWeights()
	{
		return weights;
	}

	protected void SetWeights(float[] values)
	{
		weights = values;
	}

	[SpecialName]
	public float GetThreshold()
	{
		return magnitude;
	}

	protected void SetMagnitude(float value)
	{
		magnitude = value;
	}

	public override string ToString()
	{
		return Format(includeAlpha: false, useRawValues: true, 3);
	}

	public string Format(bool includeAlpha, bool useRawValues, int decimals)
	{
		StringBuilder stringBuilder = StringBuilderPool.Rent();
		stringBuilder.Append(GetPrefix());
		if (includeAlpha)
		{
			stringBuilder.Append('a');
		}
		stringBuilder.Append('(');
		for (int i = 0; i < GetWeights().Length; i++)
		{
			float component = AdjustComponent(GetWeights()[i]);
			// A component is divided by GetStep only when raw values are off and IsScaled holds;
			// with the default step of 0.01, 0.5 becomes 50 before rounding and gets a '%' suffix.
			bool isPercent = !useRawValues && IsScaled(i);
			if (isPercent)
			{
				component /= GetStep(i);
			}
			stringBuilder.AppendFormat(Resources2.Culture, StringDecoder2.GetString(1580725153), Math.Round(component, decimals));
			if (isPercent)
			{
				stringBuilder.Append('%');
			}
			if (i < GetWeights().Length - 1)
			{
				stringBuilder.Append(StringDecoder2.GetString(1580704150));
			}
		}
		// The trailing value is the one set by SetMagnitude, rounded to the same decimals.
		if (includeAlpha)
		{
			stringBuilder.AppendFormat(Resources2.Culture, StringDecoder2.GetString(1580338389), Math.Round(GetThreshold(), decimals));
		}
		stringBuilder.Append(')');
		string result = stringBuilder.ToString();
		// The result string is taken before the builder is handed back to the pool.
		StringBuilderPool.Return(stringBuilder);
		return result;
	}

	protected virtual float GetStep(int index)
	{
		return 0.01f;
	}

	protected virtual bool IsScaled(int index)
	{
		return true;
	}

	protected virtual float AdjustComponent(float value)
	{
		return value;
	}
}
