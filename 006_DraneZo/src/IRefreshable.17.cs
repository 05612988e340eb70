/// <summary>
/// Contract with two parameterless actions, Refresh and Release.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
    void Release();
}
