/// <summary>
/// Cursor contract returning frames by index, a catalog, and text ranges between two indexes or two
/// frames.
/// </summary>
internal interface IPageAccessor : ICursor
{
    IFrame GetPage(int index);
    IFrame GetPageAt(int index);
    IDisplayProvider GetCatalog();
    string GetRange(int start, int end);
    string GetRange(IFrame start, IFrame end);
}
