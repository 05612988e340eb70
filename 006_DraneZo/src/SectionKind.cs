/// <summary>
/// Numbered section kinds one to six, with Unknown as zero.
/// </summary>
internal enum SectionKind
{
    Unknown = 0,
    First = 1,
    Second = 2,
    Third = 3,
    Fourth = 4,
    Fifth = 5,
    Sixth = 6,
}
