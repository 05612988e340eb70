/// <summary>
/// Names profile tag types numbered zero to six, plus a separate Unknown value.
/// </summary>
internal enum ProfileTagType
{
    MatrixTrc = 0,
    N3DLut = 1,
    N4DLut = 2,
    NdLut = 3,
    NamedColor = 4,
    Mpe = 5,
    Monochrome = 6,
    Unknown = 0x7FFFFFF
}
