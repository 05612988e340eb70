/// <summary>
/// Seven brush fill kinds, numbered from zero, running from solid colour through hatch, texture and
/// gradients to tiling.
/// </summary>
internal enum BrushKind {
  Solid = 0,
  Hatch = 1,
  Texture = 2,
  LinearGradient = 3,
  RadialGradient = 4,
  PathGradient = 5,
  Tiling = 6,
}
