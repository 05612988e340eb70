/// <summary>
/// A fluent builder: each method returns IFontBuilder so that calls chain, and named bounds can be
/// given as ints or floats.
/// </summary>
internal interface IFontBuilder : IDocumentBuilder
{
    IFontBuilder WithName(string name);

    IFontBuilder WithIntBounds(string name, int left, int top, int right, int bottom);

    IFontBuilder WithFloatBounds(string name, float left, float top, float right, float bottom);
}
