/// <summary>
/// Severity ranks from Low (1) to Critical (4); the default value 0 is unnamed.
/// </summary>
internal enum SeverityLevel
{
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1,
}
