/// <summary>
/// Enumerates five layer blend modes, numbered from Normal at 0 through Darken at 4.
/// </summary>
internal enum BlendMode
{
    Normal = 0,
    Multiply = 1,
    Screen = 2,
    Overlay = 3,
    Darken = 4,
}
