/// <summary>
/// Contract exposing an int width and an int height.
/// </summary>
internal interface IDimensionPair
{
    int GetWidth();
    int GetHeight();
}
