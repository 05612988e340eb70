using System.Collections.Generic;

internal sealed class ConfigReader2
{
	private TransformMatrix6 _matrix;

	private List<PathSegmentGroup> _segments;

	/// <summary>
	/// Each matrix cell is set only when its key is present, so absent keys leave the earlier value
	/// in place. Values are trimmed before parsing.
	/// </summary>
	internal void ReadOptions(StringTable aValues)
	{
		if (aValues.HasEntry(StringDecoder2.GetString(1579320438)))
		{
			this._matrix.M11 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579320438)).Trim());
		}
		if (aValues.HasEntry(StringDecoder2.GetString(1579320327)))
		{
			this._matrix.M12 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579320327)).Trim());
		}
		if (aValues.HasEntry(StringDecoder2.GetString(1579320340)))
		{
			this._matrix.M13 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579320340)).Trim());
		}
		if (aValues.HasEntry(StringDecoder2.GetString(1579320355)))
		{
			this._matrix.M14 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579320355)).Trim());
		}
		if (aValues.HasEntry(StringDecoder2.GetString(1579320521)))
		{
			this._matrix.M21 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579320521)).Trim());
		}
		if (aValues.HasEntry(StringDecoder2.GetString(1579320536)))
		{
			this._matrix.M22 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579320536)).Trim());
		}
		if (aValues.HasEntry(StringDecoder2.GetString(1579320554)))
		{
			this._matrix.M23 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579320554)).Trim());
		}
		if (aValues.HasEntry(StringDecoder2.GetString(1579320571)))
		{
			this._matrix.M24 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579320571)).Trim());
		}
		if (aValues.HasEntry(StringDecoder2.GetString(1579320453)))
		{
			this._matrix.M31 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579320453)).Trim());
		}
		if (aValues.HasEntry(StringDecoder2.GetString(1579320468)))
		{
			this._matrix.M32 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579320468)).Trim());
		}
		if (aValues.HasEntry(StringDecoder2.GetString(1579320480)))
		{
			this._matrix.M33 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579320480)).Trim());
		}
		if (aValues.HasEntry(StringDecoder2.GetString(1579321166)))
		{
			this._matrix.M34 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579321166)).Trim());
		}
		if (aValues.HasEntry(StringDecoder2.GetString(1579321182)))
		{
			this._matrix.M41 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579321182)).Trim());
		}
		if (aValues.HasEntry(StringDecoder2.GetString(1579321189)))
		{
			this._matrix.M42 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579321189)).Trim());
		}
		// This key also writes M42, so when both keys are present this one wins, and M43 and M44
		// are never set here.
		if (aValues.HasEntry(StringDecoder2.GetString(1579321207)))
		{
			this._matrix.M42 = LayoutUtils.ParseMeasurement(aValues.GetEntry(StringDecoder2.GetString(1579321207)).Trim());
		}
	}
}
