/// <summary>
/// Severity levels where a larger int means more severe, from Low at 1 to Critical at 4. No name
/// has the value zero, so default(Severity) is unnamed.
/// </summary>
internal enum Severity : int
{
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1,
}
