/// <summary>
/// Converts each of the five RenderQuality members to the GDI+ SmoothingMode of the same name.
/// </summary>
internal static class RenderQualityExtensions
{
	internal static System.Drawing.Drawing2D.SmoothingMode ToSmoothingMode(this RenderQuality quality)
	{
		System.Drawing.Drawing2D.SmoothingMode result;
		switch (quality)
		{
		default:
			// Reached for any value outside the five cases, such as an integer cast to the enum.
			// The message is the value's text followed by a decoded suffix.
			throw new System.Exception(quality.ToString() + StringDecoder2.GetString(1580219368));
		case RenderQuality.Default:
			result = System.Drawing.Drawing2D.SmoothingMode.Default;
			break;
		case RenderQuality.HighSpeed:
			result = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
			break;
		case RenderQuality.HighQuality:
			result = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			break;
		case RenderQuality.None:
			result = System.Drawing.Drawing2D.SmoothingMode.None;
			break;
		case RenderQuality.AntiAlias:
			result = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			break;
		}
		return result;
	}
}
