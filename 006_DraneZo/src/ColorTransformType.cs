/// <summary>
/// Kinds of color transform; the first seven take 0 through 6 in declaration order.
/// </summary>
internal enum ColorTransformType
{
    MatrixTrc,
    ThreeDLut,
    FourDLut,
    NDimLut,
    NamedColor,
    Mpe,
    Monochrome,
    /// <summary>
    /// Unknown is set apart at 134217727, which is 2^27 - 1, so it does not follow Monochrome in
    /// sequence.
    /// </summary>
    Unknown = 134217727
}
