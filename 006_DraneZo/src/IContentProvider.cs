/// <summary>
/// Render node that can also hand out its content as a ckj through GetContent.
/// </summary>
internal interface IContentProvider : IRenderNode {
    ckj GetContent();
}
