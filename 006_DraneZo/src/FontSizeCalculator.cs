/// <summary>
/// Turns a percentage into a size scaled from the parent Canvas's font size. It falls back to 16
/// when the scope is not a Canvas or has no parent; 150 percent, for example, gives 1.5 times the
/// converted size.
/// </summary>
internal sealed class FontSizeCalculator : ProjectorRegistry
{
	protected override Quantity2 ComputeSize(ISessionScope scope, double percent)
	{
		Canvas fontObj = null;
		if (scope is Canvas fo)
		{
			fontObj = fo.GetParent();
		}

		Quantity2 fontSize = fontObj == null ? Measurement.CreateHzmSeventh(16.0) : fontObj.GetSurface().GetFontSize();
		return Measurement.CreateHzmSixth(percent / 100.0 * fontSize.ConvertTo(TagKind.Option14));
	}
}
