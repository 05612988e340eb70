/// <summary>
/// Path cursor with Reset, MoveNext, an IsDone test and GetCurrent.
/// </summary>
internal interface IPathReader
{
    void Reset();

    bool MoveNext();

    bool IsDone();

    skh GetCurrent();
}
