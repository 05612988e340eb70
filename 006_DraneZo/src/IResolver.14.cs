/// <summary>
/// Try-style resolution of a string within an IPropertyMap and a LookupScope. It returns a bool and
/// gives an ITextRun, an IPdfPage and a string as out values. TryResolveWithOptions adds an
/// IReadyCheck.
/// </summary>
internal interface IResolver
{
    bool TryResolve(string p0, IPropertyMap p1, LookupScope p2, bool p3, bool p4, out ITextRun p5, out IPdfPage p6, out string p7);
    bool TryResolveWithOptions(string p0, IPropertyMap p1, LookupScope p2, bool p3, bool p4, IReadyCheck p5, out ITextRun p6, out IPdfPage p7, out string p8);
}
