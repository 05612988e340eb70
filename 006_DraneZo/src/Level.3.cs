/// <summary>
/// Nine levels whose value equals their digit, from Level0 = 0 to Level8 = 8.
/// </summary>
internal enum Level
{
    Level0 = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Level6 = 6,
    Level7 = 7,
    Level8 = 8,
}
