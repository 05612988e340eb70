/// <summary>
/// A font-face lookup whose creation step delegates to LoadFace.
/// </summary>
internal sealed class FontLookup : ResourceLookup<FontFace>
{
    protected override FontFace CreateFontFace(IRenderContext context, string name)
    {
        return this.LoadFace(context, name);
    }
}
