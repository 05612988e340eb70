/// <summary>
/// Length units numbered from zero, from points through em and percent to none.
/// </summary>
internal enum LengthUnit {
  Pt = 0,
  Em = 1,
  Ex = 2,
  Percents = 3,
  Px = 4,
  In = 5,
  Cm = 6,
  Mm = 7,
  Pc = 8,
  None = 9,
}
