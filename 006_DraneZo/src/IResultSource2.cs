/// <summary>
/// Pairs a ResultData getter with a completion flag.
/// </summary>
internal interface IResultSource2
{
    ResultData GetResult();
    bool IsComplete();
}
