/// <summary>
/// Member kinds numbered 0 to 6 in sequence; None is 0, so a default-initialized value reads as
/// None.
/// </summary>
internal enum MemberKind
{
    None = 0,
    Get = 1,
    Set = 2,
    Init = 3,
    Constructor = 4,
    Method = 5,
    Property = 6
}
