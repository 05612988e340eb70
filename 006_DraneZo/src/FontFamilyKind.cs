/// <summary>
/// Integer-backed enum with seven members, Family0 to Family6, valued 0 through 6.
/// </summary>
internal enum FontFamilyKind : int
{
    Family0 = 0,
    Family1 = 1,
    Family2 = 2,
    Family3 = 3,
    Family4 = 4,
    Family5 = 5,
    Family6 = 6,
}
