/// <summary>
/// Names a filter and tests whether it accepts a PDF object.
/// </summary>
internal interface IFilterSource
{
    string GetFilterName();

    bool Accepts(IPdfObject pdfObject);
}
