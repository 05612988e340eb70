/// <summary>
/// Stores one fixed string on a Pair6 built with 0 and 6.
/// </summary>
internal sealed class TextValue6 : Pair6
{
    private readonly string text;

    public TextValue6(string text) : base(0, 6) => this.text = text;

    public string GetText() => text;
}
