/// <summary>
/// Reads ead items whose type argument T must derive from vxx.
/// </summary>
internal interface IEventSink<T> where T : vxx
{
    void Read(ead<T> item);
}
