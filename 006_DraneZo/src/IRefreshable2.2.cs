/// <summary>
/// Anything that can be told to refresh itself through a parameterless call.
/// </summary>
internal interface IRefreshable2 {
    void Refresh();
}
