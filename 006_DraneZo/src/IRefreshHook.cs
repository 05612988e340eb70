/// <summary>
/// Single parameterless Invalidate call that returns nothing.
/// </summary>
interface IRefreshHook {
    void Invalidate();
}
