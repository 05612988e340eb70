/// <summary>
/// Font description; the constructor sets only Name, other fields keep defaults.
/// </summary>
internal sealed class TextStyle3
{
    public int Size;
    public System.Drawing.FontStyle Style;
    public string Name;
    public string AlternateName;

    public TextStyle3(string value)
    {
        this.Name = value;
    }
}
