/// <summary>
/// Ordered levels zero to six, with None at -1 below them all.
/// </summary>
internal enum Level
{
    None = -1,
    Level0 = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Level6 = 6
}
