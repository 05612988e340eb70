/// <summary>
/// Sets per-style state, tracks enabled and active flags, resets, and exposes an int-keyed
/// FontEntry map.
/// </summary>
internal interface IStateManager {
    bool IsEnabled();
    void SetState(IElementStyle2 style, bool state);
    void Reset();
    System.Collections.Generic.Dictionary<int, FontEntry> GetMap();
    bool IsActive();
    void SetActive(bool active);
}
