/// <summary>
/// Declares Refresh and Flush, neither taking arguments nor returning results.
/// </summary>
interface IRefreshable2
{
    void Refresh();
    void Flush();
}
