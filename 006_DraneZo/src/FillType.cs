/// <summary>
/// Seven fill kinds numbered zero to six; Solid is zero, so an unset FillType reads as Solid.
/// </summary>
internal enum FillType
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    RadialGradient = 4,
    PathGradient = 5,
    Tiling = 6,
}
