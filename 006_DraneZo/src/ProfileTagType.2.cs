/// <summary>
/// Lists color profile tag kinds; Unknown sits far apart from the consecutive 0 to 6 values.
/// </summary>
internal enum ProfileTagType : int {
    MatrixTrc = 0,
    Lut3D = 1,
    Lut4D = 2,
    LutND = 3,
    NamedColor = 4,
    MultiProcessElement = 5,
    Monochrome = 6,
    Unknown = 134217727
}
