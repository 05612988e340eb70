/// <summary>
/// Contract giving a symbol character with its float width and height.
/// </summary>
internal interface IMeasureSource
{
    float GetWidth();

    char GetSymbol();

    float GetHeight();
}
