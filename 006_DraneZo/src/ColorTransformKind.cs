/// <summary>
/// Lists color transform kinds, and MatrixTrc = 0, not Unknown, is the default value of an unset
/// field.
/// </summary>
internal enum ColorTransformKind
{
    MatrixTrc = 0,
    N3DLut = 1,
    N4DLut = 2,
    NdLut = 3,
    NamedColor = 4,
    Mpe = 5,
    Monochrome = 6,
    Unknown = 134217727,
}
