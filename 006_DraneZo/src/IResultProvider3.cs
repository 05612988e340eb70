/// <summary>
/// Supplies one result, a FontConfig.
/// </summary>
internal interface IResultProvider3
{
    FontConfig GetResult();
}
