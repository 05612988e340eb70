/// <summary>
/// Reads symbols one character at a time and also reports scale and ratio values.
/// </summary>
internal interface ISymbolReader
{
    float GetScale();
    char ReadSymbol();
    float GetRatio();
}
