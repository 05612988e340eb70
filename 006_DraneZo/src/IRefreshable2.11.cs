/// <summary>
/// Contract with a single parameterless Refresh method.
/// </summary>
interface IRefreshable2
{
    void Refresh();
}
