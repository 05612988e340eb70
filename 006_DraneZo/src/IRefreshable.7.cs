/// <summary>
/// Single parameterless Refresh operation with no return value.
/// </summary>
interface IRefreshable
{
    void Refresh();
}
