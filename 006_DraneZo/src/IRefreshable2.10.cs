/// <summary>
/// Single parameterless Refresh call that returns nothing.
/// </summary>
interface IRefreshable2 {
    void Refresh();
}
