/// <summary>
/// Single-method contract for anything that can be refreshed.
/// </summary>
internal interface IRefreshable3
{
    void Refresh();
}
