/// <summary>
/// Supplies content as an nre value through one getter.
/// </summary>
internal interface IContentProvider
{
    nre GetContent();
}
