using System;
using System.Text;

internal sealed class FloatPairOperator : AttributeBase
{
	#region Fields

	/// <summary>
	/// -32770 lies outside the accepted open range (-32769, 32768), so an offset that is never set
	/// is neither applied nor written by ToString.
	/// </summary>
	private float xOffset = -32770f;
	private float yOffset = -32770f;
	public bool UseDefault = false;

	#endregion

	#region Public Methods and Operators

	/// <summary>
	/// Gets the name of the property.
	/// </summary>
	/// <returns>The name of the property.</returns>
	[System.Runtime.CompilerServices.SpecialName]
	public override string OperationName()
	{
		return StringTable2.GetString2(2121777028);
	}

	/// <summary>
	/// Gets the horizontal offset.
	/// </summary>
	/// <returns></returns>
	public float GetXOffset()
	{
		return xOffset;
	}

	/// <summary>
	/// Sets the horizontal offset.
	/// </summary>
	public void SetXOffset(float horizontalResolution)
	{
		xOffset = horizontalResolution;
	}

	/// <summary>
	/// Gets the vertical offset.
	/// </summary>
	/// <returns></returns>
	public float GetYOffset()
	{
		return yOffset;
	}

	/// <summary>
	/// Sets the vertical offset.
	/// </summary>
	public void SetYOffset(float verticalResolution)
	{
		yOffset = verticalResolution;
	}

	/// <summary>
	/// Parses the offsets from the given string data.
	/// </summary>
	public override int Parse(string data)
	{
		//Checks whether parameter value is passed.
		if (data.Length > 2)
		{
			// The text after the two-character prefix holds two separated numbers, parsed with the
			// shared FormatProvider. Shorter data sets UseDefault instead and leaves both offsets
			// as they were.
			StringTokenizer proxy = new StringTokenizer(data.Substring(2), StringTable2.GetString2(2121777037));

			xOffset = Single.Parse(proxy.NextToken(), AttributeBase.FormatProvider);
			yOffset = Single.Parse(proxy.NextToken(), AttributeBase.FormatProvider);
		}
		else
		{
			UseDefault = true;
		}

		return 0;
	}

	/// <summary>
	/// Realize visit on the specified context.
	/// </summary>
	/// <param name="context">The context.</param>
	public override void Apply(IOutputBuffer context)
	{
		context.GetHeader().GetColor().SetEnabled(false);

		// Defaults are applied before the explicit offsets, so a valid offset overrides the
		// default level and shift.
		if (UseDefault)
		{
			context.GetHeader().GetPenState().SetLevel(
				DefaultMetrics.DefaultLevel,
				context.GetHeader().IsClipped());

			context.GetHeader().GetColor().SetScale(1f);
			context.GetHeader().GetColor().SetShift(0.0f);
		}

		// yOffset sets the pen level and xOffset sets the color shift; values at or beyond either
		// bound are skipped.
		if (yOffset > -32769f && yOffset < 32768f)
		{
			float value = FloatFormatter.Normalize(yOffset);
			context.GetHeader().GetPenState().SetLevel(
				value,
				context.GetHeader().IsClipped());
		}

		if (xOffset > -32769f && xOffset < 32768f)
		{
			float value = FloatFormatter.Normalize(xOffset);
			context.GetHeader().GetColor().SetShift(value);
		}
	}

	/// <summary>
	/// Returns a <see cref="System.String"/> that represents this instance.
	/// </summary>
	/// <returns>
	///   A <see cref="System.String"/> that represents this instance.
	/// </returns>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder(StringTable2.GetString2(2121777028));
		if (xOffset >= -32769.0f)
		{
			sb.Append(xOffset.ToString(AttributeBase.FormatProvider));
			sb.Append(',');
		}
		if (yOffset >= -32769.0f)
		{
			sb.Append(yOffset.ToString(AttributeBase.FormatProvider));
		}
		// A trailing comma remains when x is written and y is not. Example: x 1.5 with y unset
		// yields the prefix, then "1.5;".
		if (sb[sb.Length - 1] == ',')
		{
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append(';');
		return sb.ToString();
	}

	#endregion
}
