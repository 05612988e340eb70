/// <summary>
/// Adds an enabled flag, with a getter and a setter, to a page.
/// </summary>
internal interface IToggleable4 : IPage
{
    bool IsEnabled();

    void SetEnabled(bool enabled);
}
