/// <summary>
/// Priority levels where a higher number means a higher priority, from Low at 1 to Critical at 4.
/// </summary>
internal enum Priority
{
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1
}
