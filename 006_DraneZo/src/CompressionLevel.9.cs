/*
 * Compression levels from 0 to 9, where several names share one number.
 */
#pragma warning disable 1591

internal enum CompressionLevel
{
    /// <summary>
    /// None and Level0 are both 0, and Default and Level6 are both 6. Parsing or printing a shared
    /// value can therefore give either name.
    /// </summary>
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

    Level9 = 9
}
