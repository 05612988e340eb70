/*
 * Holds an optional origin, a scale where -1 means unset, and x and y offsets. It writes and reads
 * them as comma-separated text in the order origin, scale, x, y. Clone copies the origin with Copy
 * so the clone does not share it.
 */
using System;
using System.Text;
using System.Globalization;

sealed class PositionSpec
{
	public PositionSpec(TaggedNumber pType, float rfCrd, float dX, float dY)
		:
	this(pType, rfCrd)
	{
		offsetX = dX;
		offsetY = dY;
	}
	public PositionSpec(float rfCrd, float dX, float dY)
		:
	this(rfCrd)
	{
		offsetX = dX;
		offsetY = dY;
	}
	private float scale = -1;
	private float offsetX = 0, offsetY = 0;
	public PositionSpec(float dX, float dY)
	{
		offsetX = dX;
		offsetY = dY;
	}
	public PositionSpec(float rfCrd)
	{
		scale = rfCrd;
	}
	public PositionSpec(TaggedNumber pType, float rfCrd)
		:
	this(rfCrd)
	{
		origin = pType;
	}
	public PositionSpec(TaggedNumber pType)
	{
		origin = pType;
	}
	private TaggedNumber origin;

	public TaggedNumber GetOrigin()
	{
		return origin;
	}

	public float GetScale()
	{
		return scale;
	}

	public float GetOffsetX()
	{
		return offsetX;
	}
	public float GetOffsetY()
	{
		return offsetY;
	}

	public override String ToString()
	{
		return BuildText().ToString();
	}
	/// <summary>
	/// Offsets smaller than 0.005 in size are left out, since at two decimals they would print as
	/// zero. The commas before any later field still appear, so positions stay fixed. Example: no
	/// origin, no scale, x 0 and y 3 gives ",,,3.00".
	/// </summary>
	internal StringBuilder BuildText()
	{

		Boolean bXValueSignificant = offsetX >= 0.005 || offsetX <= -0.005;
		Boolean bYValueSignificant = offsetY >= 0.005 || offsetY <= -0.005;


		StringBuilder sb = new StringBuilder();
		if (origin != null)
		{
			sb.Append(origin.ToString());
		}
		if (!scale.Equals(-1f) || bXValueSignificant || bYValueSignificant)
			sb.Append(',');
		if (scale > -1)
			sb.Append(FormatValue(scale));
		if (bXValueSignificant || bYValueSignificant)
			sb.Append(',');
		if (bXValueSignificant)
			sb.Append(FormatValue(offsetX));
		if (bYValueSignificant)
			sb.Append(',').Append(FormatValue(offsetY));


		return sb;
	}

	private static String FormatValue(float value)
	{
		String s = ((double)value).ToString("F2", CultureInfo.InvariantCulture);
		return s.Equals("-0.00") ? "-0" : s;
	}

	public PositionSpec Clone()
	{
		return new PositionSpec(origin == null ? null : origin.Copy(), scale, offsetX, offsetY);
	}

	/// <summary>
	/// Returns null for an empty string. Missing or empty fields after the first keep the defaults
	/// -1, 0 and 0, and fields past the fourth are ignored.
	/// </summary>
	internal static PositionSpec Parse(String lastCrd)
	{
		String[] arr = lastCrd.Split(',');
		if (String.IsNullOrEmpty(arr[0]) && arr.Length == 1)
			return null;

		TaggedNumber pType = TaggedNumber.Parse(arr[0]);

		float rfCrd = -1;
		float dX = 0;
		float dY = 0;

		if (arr.Length > 1 && !String.IsNullOrEmpty(arr[1]))
			rfCrd = SvgParser.ParseFloat(arr[1]);
		if (arr.Length > 2 && !String.IsNullOrEmpty(arr[2]))
			dX = SvgParser.ParseFloat(arr[2]);
		if (arr.Length > 3 && !String.IsNullOrEmpty(arr[3]))
			dY = SvgParser.ParseFloat(arr[3]);
		return new PositionSpec(pType, rfCrd, dX, dY);
	}
}
