/// <summary>
/// Mutable page state with get and set pairs for state value, mode, lock, options, dirty flag,
/// settings and name; BaseFilter.Accept takes the same PageStateValue type.
/// </summary>
internal interface IPageState
{
    PageStateValue GetState();
    void SetState(PageStateValue state);
    PageMode GetMode();
    void SetMode(PageMode mode);
    bool IsLocked();
    void SetLocked(bool locked);
    PageOptions GetOptions();
    void SetOptions(PageOptions options);
    bool IsDirty();
    void SetDirty(bool dirty);
    IQueryContext GetSettings();
    void SetSettings(IQueryContext settings);
    string GetName();
    void SetName(string name);
}
