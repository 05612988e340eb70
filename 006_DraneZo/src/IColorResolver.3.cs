/// <summary>
/// Maps a color name together with a System.Drawing.Color value to an ITextNameSource.
/// </summary>
internal interface IColorResolver
{
    ITextNameSource ResolveColor(string name, System.Drawing.Color color);
}
