/// <summary>
/// Measures the width of the text passed as fontName and returns 0 when that text is null or empty
/// or when no metrics are found. Weight is clamped to 100–900 in steps of 100, so 450 becomes 400.
/// Metrics are requested at fontSize × 0.75 × 1000, rounded, and the measured width is divided by
/// 0.75.
/// </summary>
internal sealed class TextMeasurer5 : IMetricCalculator2
{
    private readonly IElementFactory fontService;

    public TextMeasurer5(IElementFactory fontManagerService)
	{
		fontService = fontManagerService;
	}

	public double Calculate(string fontName, string fontFamilyName, double fontSize, int weight, bool italic)
	{
		if (string.IsNullOrEmpty(fontName))
		{
			return 0.0;
		}
		int num = global::System.Math.Max(100, global::System.Math.Min(900, weight / 100 * 100));
		TextRequest request = new TextRequest(fontFamilyName, (int)global::System.Math.Round(fontSize * 0.75 * 1000.0), italic ? ColorValue2.Italic : ColorValue2.Normal, (FontWeight2)num);
		ITextMetrics metrics = fontService.__n3add2a5f81fe67a48277bc2d(request);
		if (metrics == null)
		{
			return 0.0;
		}
		double num2 = metrics.MeasureString(fontName);
		return num2 / 0.75;
	}
}
