/// <summary>
/// Five pattern kinds numbered zero to four; unlike BrushKind, PathGradient here is 4, not 5.
/// </summary>
internal enum PatternKind {
  Solid = 0,
  Hatch = 1,
  Texture = 2,
  LinearGradient = 3,
  PathGradient = 4,
}
