/// <summary>
/// Generic reader exposing HasResult, a GetResult that returns T, and Reset.
/// </summary>
internal interface IResultReader<T>
{
    bool HasResult();
    T GetResult();
    void Reset();
}
