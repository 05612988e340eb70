/// <summary>
/// Single-method provider that returns a ContentInfo.
/// </summary>
internal interface IContentProvider2
{
    ContentInfo GetContent();
}
