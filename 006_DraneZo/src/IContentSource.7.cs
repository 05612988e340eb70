/// <summary>
/// Returns the content data held by a source.
/// </summary>
internal interface IContentSource
{
    ContentData GetContent();
}
