/// <summary>
/// Resolves a GlyphRequest at an int index into an IBoundaryCheck.
/// </summary>
internal interface IGlyphResolver
{
    IBoundaryCheck Resolve(GlyphRequest request, int index);
}
