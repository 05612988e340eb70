/// <summary>
/// Horizontal text alignment. NormalHorizontal is 0, so it is the default value.
/// </summary>
internal enum TextAlignment : int {
  NormalHorizontal = 0,
  Left = 1,
  Centre = 2,
  Right = 3,
  ContinuousHorizontal = 4
}
