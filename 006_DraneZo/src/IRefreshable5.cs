/// <summary>
/// Single parameterless Refresh operation with no result.
/// </summary>
internal interface IRefreshable5 {
    void Refresh();
}
