/// <summary>
/// Single parameterless refresh operation.
/// </summary>
internal interface IRefreshable2
{
    void Refresh();
}
