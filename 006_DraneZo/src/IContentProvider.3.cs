/// <summary>
/// Supplies an IContent through a single GetContent call.
/// </summary>
internal interface IContentProvider
{
    IContent GetContent();
}
