/// <summary>
/// Lists nine blend modes, numbered implicitly from Normal at 0 to HardLight at 8.
/// </summary>
internal enum BlendMode
{
    Normal,

    Multiply,

    Screen,

    Overlay,

    Darken,

    Lighten,

    ColorDodge,

    ColorBurn,

    HardLight
}
