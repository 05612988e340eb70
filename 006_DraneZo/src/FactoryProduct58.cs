/// <summary>
/// Stroke style whose fallback name is one entry fetched from the shared string table.
/// </summary>
internal sealed class FactoryProduct58 : StrokeStyleBase
{
    /// <inheritdoc />
    override protected string GetFallbackName()
    {
        return StringTable5.Lookup(-844704197);
    }
}
