/// <summary>
/// Accepts status reports and returns the current status as text.
/// </summary>
internal interface IStatusReporter
{
    void Report(StatusInfo status);

    string GetStatus();
}
