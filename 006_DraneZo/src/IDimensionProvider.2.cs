/// <summary>
/// Supplies integer width, height, depth and margin.
/// </summary>
internal interface IDimensionProvider
{
    int GetWidth();

    int GetHeight();

    int GetDepth();

    int GetMargin();
}
