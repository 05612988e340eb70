/// <summary>
/// Two parameterless, result-less operations; any state they act on lives in the implementer.
/// </summary>
internal interface IBufferSink
{
    void Reset();

    void Commit();
}
