/// <summary>
/// Defines the severity of the problem found in a PDF document.
/// </summary>
internal enum Severity
{
    /// <summary>
    /// The most serious.
    /// </summary>
    Critical = 4,

    /// <summary>
    /// Next to the worst.
    /// </summary>
    High = 3,

    /// <summary>
    /// Values rise with severity and none is 0, so default(Severity) matches no named member.
    /// </summary>
    Medium = 2,

    /// <summary>
    /// Least serious.
    /// </summary>
    Low = 1
}
