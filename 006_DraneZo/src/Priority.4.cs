/// <summary>
/// Levels numbered from Low = 1 to Critical = 4; the default value 0 matches no member.
/// </summary>
internal enum Priority
{
  Critical = 4,
  High = 3,
  Medium = 2,
  Low = 1,
}
