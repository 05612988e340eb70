/// <summary>
/// Handles page open and close events.
/// </summary>
interface IPageEventHandler
{
    void OnPageOpen(PageEvent pageEvent);
    void OnPageClose(PageEvent pageEvent);
}
