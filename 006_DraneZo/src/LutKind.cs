/// <summary>
/// LUT kinds numbered 0 to 6, with Unknown set far apart at 134217727.
/// </summary>
internal enum LutKind
{
    MatrixTrc,
    N3DLut,
    N4DLut,
    NdLut,
    NamedColor,
    Mpe,
    Monochrome,
    Unknown = 134217727
}
