/// <summary>
/// Holds one string, passing 0 and 1 to the Pair6 base constructor.
/// </summary>
internal sealed class TextValue7 : Pair6
{
    private string text;

    public TextValue7(string text) : base(0, 1)
    {
        this.text = text;
    }

    public string GetText()
    {
        return text;
    }
}
