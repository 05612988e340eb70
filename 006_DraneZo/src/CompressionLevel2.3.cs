/// <summary>
/// Numbers compression levels 0 to 9. None, BestSpeed, Default and BestCompression share the values
/// 0, 1, 6 and 9 with the matching level names.
/// </summary>
internal enum CompressionLevel2
{
    None = 0,
    Level0 = 0,
    BestSpeed = 1,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Default = 6,
    Level6 = 6,
    Level7 = 7,
    Level8 = 8,
    BestCompression = 9,
    Level9 = 9,
}
