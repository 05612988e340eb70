/// <summary>
/// Rendering base for font resources; each subclass must report its font name through GetFontName.
/// </summary>
internal abstract class FontResourceBase : RenderingBase {
    internal abstract string GetFontName();
}
