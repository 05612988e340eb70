/// <summary>
/// Mutable record of font name, index, marker character, width, height and text.
/// </summary>
internal sealed class MarkerInfo
{
    public string FontName;
    public int Index;
    public char Marker;
    public int Width;
    public int Height;
    public string Text;
}
