/// <summary>
/// Replaces a double.MinValue in a transform's Angle or a text transform's TxtAngle with 0, leaving
/// any other value untouched.
/// </summary>
internal sealed class AngleDefaults
{
	public AngleDefaults()
	{
	}
	internal static void ResetAngle(Aspose.Diagram.XForm form)
	{
		if (form.Angle.Value == double.MinValue)
		{
				form.Angle.Value = 0D;
		}
	}
	internal static void ResetTextAngle(Aspose.Diagram.TextXForm form)
	{
		if (form.TxtAngle.Value == double.MinValue)
		{
				form.TxtAngle.Value = 0D;
		}
	}
}
