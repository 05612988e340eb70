/// <summary>
/// Supplies a fixed fallback name to StrokeStyleBase through the GetFallbackName override.
/// </summary>
internal sealed class FontKeyProvider : StrokeStyleBase
{
	protected override string GetFallbackName()
	{
		return "115fcbe8043e31ba";
	}
}
