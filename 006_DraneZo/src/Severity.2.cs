internal enum Severity
{
    /// <summary>
    /// Values run from Low 1 to Critical 4; the default of zero matches no member.
    /// </summary>
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1
}
