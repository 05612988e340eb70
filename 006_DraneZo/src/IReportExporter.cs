/// <summary>
/// Named exporter that writes a report for a Document using a kuv argument.
/// </summary>
internal interface IReportExporter
{
    string GetReportName();
    void Export(DraneZo.Document p0, kuv p1);
}
