/// <summary>
/// Recyclable reference-type item with active, locked and hidden flags.
/// </summary>
internal interface IStatefulItem<T> : IRecyclable<T> where T : class
{
    bool IsActive();
    void SetActive(bool value);
    bool IsLocked();
    void SetLocked(bool value);
    bool IsHidden();
    void SetHidden(bool value);
}
