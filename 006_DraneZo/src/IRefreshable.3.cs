/// <summary>
/// Declares one parameterless Refresh call.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
