/// <summary>
/// Receives aaay reports through its single Report method.
/// </summary>
internal interface IReportSink
{
    void Report(aaay report);
}
