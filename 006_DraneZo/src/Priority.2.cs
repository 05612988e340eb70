/// <summary>
/// Priorities ranked from Low 1 to Critical 4, so larger values mean higher priority; the default
/// value 0 has no name.
/// </summary>
internal enum Priority : int
{
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1,
}
