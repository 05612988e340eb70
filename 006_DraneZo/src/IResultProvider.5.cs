/// <summary>
/// Returns a result object through its single parameterless GetResult method.
/// </summary>
internal interface IResultProvider
{
    cik GetResult();
}
