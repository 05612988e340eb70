/// <summary>
/// Exposes a font file through INamespaceInfo: the prefix is the font's family name and the style
/// name is the font's own, both read from the font passed in at construction.
/// </summary>
internal sealed class DelegatingWrapper : INamespaceInfo
{
    private readonly FontFile2 font;

    public DelegatingWrapper(FontFile2 font)
    {
      this.font = font;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetPrefix()
    {
      return GetDeclaration().GetFamilyName();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetStyleName()
    {
      return GetDeclaration().GetStyleName();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public FontFile2 GetDeclaration()
    {
      return font;
    }
}
