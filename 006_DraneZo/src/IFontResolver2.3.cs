/// <summary>
/// Maps a font name to a single tlj result.
/// </summary>
internal interface IFontResolver2
{
    tlj ResolveFont(string name);
}
