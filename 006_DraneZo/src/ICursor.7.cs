/// <summary>
/// Moves forward or backward, reports begin and end positions, and can be duplicated, copied,
/// cloned or disposed.
/// </summary>
internal interface ICursor : IListenerHost, System.ICloneable, System.IDisposable
{
    bool IsBegin();
    bool IsEnd();
    ICursor MoveNext();
    ICursor MovePrevious();
    ICursor Duplicate();
    ICursor Copy();
}
