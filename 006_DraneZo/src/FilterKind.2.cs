/// <summary>
/// Seven levels, Level0 through Level6, each valued at its own number.
/// </summary>
internal enum FilterKind
{
    Level0 = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Level6 = 6
}
