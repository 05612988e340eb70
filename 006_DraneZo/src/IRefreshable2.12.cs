/// <summary>
/// A single parameterless Refresh method.
/// </summary>
internal interface IRefreshable2
{
    void Refresh();
}
