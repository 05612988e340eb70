/// <summary>
/// Two-method contract offering Refresh and Reset, neither taking arguments nor returning results.
/// </summary>
internal interface IRefreshable3 {
    void Refresh();
    void Reset();
}
