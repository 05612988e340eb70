/// <summary>
/// Reports frame and retry counts; the plain mutable TimingRecord class is declared alongside.
/// </summary>
internal interface IMetricsSource {
    int GetFrameCount();
    int GetRetryCount();
}
internal class TimingRecord {
    public int Frames;
    public long Bytes;
    public int Retries;
    public long Elapsed;
}
