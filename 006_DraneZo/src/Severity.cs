/// <summary>
/// Declared from most to least severe, but the numbers rise with severity, so Critical &gt; Low.
/// </summary>
internal enum Severity
{
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1
}
