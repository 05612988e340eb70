/// <summary>
/// Numbered stage kinds one to seven, with Unknown as zero.
/// </summary>
internal enum StageKind
{
    Unknown = 0,
    First = 1,
    Second = 2,
    Third = 3,
    Fourth = 4,
    Fifth = 5,
    Sixth = 6,
    Seventh = 7,
}
