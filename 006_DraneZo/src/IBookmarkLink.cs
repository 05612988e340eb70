/// <summary>
/// Hyperlink info that can also get and set a vnf bookmark value.
/// </summary>
internal interface IBookmarkLink : IHyperlinkInfo
{
    vnf GetBookmark();
    void SetBookmark(vnf bookmark);
}
