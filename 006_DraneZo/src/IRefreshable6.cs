/// <summary>
/// Declares a single parameterless Refresh operation.
/// </summary>
internal interface IRefreshable6
{
    void Refresh();
}
