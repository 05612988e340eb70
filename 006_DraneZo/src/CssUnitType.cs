/// <summary>
/// Categories of CSS units, numbered from 1, so the default value zero names no category.
/// </summary>
internal enum CssUnitType : int {
  FontRelative = 1,
  ViewportRelative = 2,
  Length = 3,
  Angle = 4,
  Time = 5,
  Frequency = 6,
  Resolution = 7,
  Percentage = 8
}
