/// <summary>
/// PDF object that exposes named start and end page values.
/// </summary>
internal interface IPageSource2 : IPdfObject
{
    INamedValue GetStartPage();
    INamedValue GetEndPage();
}
