/// <summary>
/// Holds an unchanging text string; GetFontSource always returns ProviderKind's default value.
/// </summary>
internal sealed class TextNode5 : IResourceHolder
{
    private readonly string text;

    public ProviderKind GetFontSource() => default(ProviderKind);

    public TextNode5(string text)
    {
      this.text = text;
    }

    public string GetText() => this.text;
}
