/// <summary>
/// Carries a fixed text and always reports its result kind as Text.
/// </summary>
internal sealed class NameProvider3 : IResultSource
{
    private string text;

    public NameProvider3(string text)
    {
        this.text = text;
    }

    public ArgumentKind GetResult() => ArgumentKind.Text;

    public string GetText() => text;
}
