/// <summary>
/// Four levels valued 1 (Low) to 4 (Critical); default 0 matches no member.
/// </summary>
internal enum Priority
{
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1
}
