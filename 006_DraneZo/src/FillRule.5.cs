/// <summary>
/// Fill rule for closed shapes, either alternate or winding. Zero names neither rule.
/// </summary>
internal enum FillRule : int {
  Alternate = 1,
  Winding = 2
}
