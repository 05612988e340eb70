/// <summary>
/// A parsed symbol with its glyph location, value info, scale, and a start-and-length span.
/// </summary>
internal interface IParsedValue
{
    char GetSymbol();

    Glyph GetLocation();

    ValueInfo GetInfo();

    double GetScale();

    int GetStart();

    int GetLength();
}
