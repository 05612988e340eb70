/// <summary>
/// Declares a single parameterless Refresh call.
/// </summary>
internal interface IRefreshable2
{
    void Refresh();
}
