/// <summary>
/// Maps a string to an IScaleProvider through ResolveFont.
/// </summary>
internal interface IFontResolver3
{
    IScaleProvider ResolveFont(string arg0);
}
