/// <summary>
/// Writes an object value, whole or as a start-and-count range, against an IPageInfo page.
/// </summary>
internal interface IValueWriter : jae
{
    void Write(object value, IPageInfo page);

    void WriteRange(object value, int start, int count, IPageInfo page);
}
