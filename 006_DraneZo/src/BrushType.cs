/// <summary>
/// Five brush kinds numbered zero to four, from Solid to PathGradient.
/// </summary>
internal enum BrushType
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    PathGradient = 4
}
