/// <summary>
/// Creates cells and contexts and exposes a painter and an export target.
/// </summary>
internal interface IRenderFactory
{
    IDocumentProcessor CreateCell(EvalContext context, ushort kind, string name);

    ITextSerializer CreateContext();

    FontMatch GetPainter();

    IExportTarget GetExportTarget();
}
