/// <summary>
/// Processes a page with a given IPageProcessor.
/// </summary>
internal interface IPageSetter
{
void Process(DraneZo.Page page, IPageProcessor processor);
}
