/// <summary>
/// Single-method contract that hands back a LogTarget.
/// </summary>
internal interface IResultProvider2
{
    LogTarget GetResult();
}
