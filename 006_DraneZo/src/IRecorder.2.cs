/// <summary>
/// Start, Record and Stop members for collecting IRecordItem values.
/// </summary>
internal interface IRecorder
{
    void Start();
    void Record(IRecordItem item);
    void Stop();
}
