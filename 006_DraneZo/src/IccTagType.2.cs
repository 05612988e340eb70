/// <summary>
/// ICC tag kinds, with seven transform kinds numbered 0 to 6 plus an Unknown value.
/// </summary>
internal enum IccTagType
{
    MatrixTrc = 0,
    Lut3D = 1,
    Lut4D = 2,
    LutNd = 3,
    NamedColor = 4,
    MultiProcessElements = 5,
    Monochrome = 6,
    Unknown = 134217727
}
