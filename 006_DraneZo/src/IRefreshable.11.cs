/// <summary>
/// Single parameterless Refresh call.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
