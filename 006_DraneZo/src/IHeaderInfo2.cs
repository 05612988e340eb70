/// <summary>
/// Read-only header information: an fll header, a title and an enabled flag.
/// </summary>
internal interface IHeaderInfo2
{
    fll Header();
    string Title();
    bool IsEnabled();
}
