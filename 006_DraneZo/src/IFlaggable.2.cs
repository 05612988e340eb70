/// <summary>
/// A generic flag holder over class types, with get and set pairs for the enabled, hidden and fixed
/// states.
/// </summary>
internal interface IFlaggable<T>
    : IFlagBase<T> where T : class
{
    bool IsEnabled();

    void SetEnabled(bool enabled);

    bool IsHidden();

    void SetHidden(bool hidden);

    bool IsFixed();

    void SetFixed(bool isFixed);
}
