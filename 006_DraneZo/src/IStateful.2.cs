/// <summary>
/// Clearable contract for reference types that adds dirty, cached and hidden flags, each with a
/// setter.
/// </summary>
internal interface IStateful<T> : IClearable<T> where T : class
{
    bool IsDirty();
    void SetDirty(bool dirty);
    bool IsCached();
    void SetCached(bool cached);
    bool IsHidden();
    void SetHidden(bool hidden);
}
