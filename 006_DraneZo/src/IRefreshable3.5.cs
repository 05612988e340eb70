/// <summary>
/// Single refresh call with no arguments and no result.
/// </summary>
internal interface IRefreshable3
{
    void Refresh();
}
