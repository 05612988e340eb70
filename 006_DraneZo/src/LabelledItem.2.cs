/// <summary>
/// A stroke style whose fallback name comes from the string table.
/// </summary>
internal sealed class LabelledItem : StrokeStyleBase
{
	protected override string GetFallbackName()
	{
		return StringTable5.Lookup(-844704139);
	}
}
