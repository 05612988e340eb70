/// <summary>
/// Maps a krd source to an IRecordSink.
/// </summary>
internal interface IStyleResolver4
{
    IRecordSink ResolveStyle(krd source);
}
