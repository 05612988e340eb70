/// <summary>
/// An item with an active flag, a get and set pair for ClipMode settings, and an object tag.
/// </summary>
internal interface IStatefulItem
{
    bool IsActive();

    void SetActive(bool active);

    ClipMode GetSettings();

    void SetSettings(ClipMode settings);

    object GetTag();
}
