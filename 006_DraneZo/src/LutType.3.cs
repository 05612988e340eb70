/// <summary>
/// Lookup-table kinds numbered 0 to 6, with Unknown placed at a separate high value.
/// </summary>
internal enum LutType : int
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
