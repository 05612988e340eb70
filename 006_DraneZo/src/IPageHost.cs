/// <summary>
/// Gives page info, opens and closes, and records a modified flag.
/// </summary>
internal interface IPageHost
{
    PageInfo GetPage();
    void Open();
    void Close();
    void SetModified(bool modified);
}
