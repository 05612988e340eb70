/// <summary>
/// Font contract giving the program, glyphs and encoding, plus TryGetMetrics for one char, which
/// returns its metrics through an out parameter.
/// </summary>
internal interface IFontProvider
{
    npv GetFontProgram();
    npt Glyphs();
    wai GetEncoding();
    bool TryGetMetrics(ICompressionFactory p0, IShapeFactory p1, char p2, IPageResources p3, out IFontMetrics p4);
}
