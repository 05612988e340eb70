/// <summary>
/// Kinds of fill, numbered 0 to 4: solid, hatch, texture, linear gradient and path gradient.
/// </summary>
internal enum FillType2 : int
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    PathGradient = 4,
}
