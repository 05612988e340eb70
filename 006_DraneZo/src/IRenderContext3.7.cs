/// <summary>
/// Render context that exposes its element, target, session, state, read-only list of parts and
/// owning layout.
/// </summary>
internal interface IRenderContext3
{
    ContentElement GetContext();
    TargetInfo GetTarget();
    ContentMeta GetSession();
    RenderState GetState();
    ReadOnlyList<RenderPart> GetItems();
    ContentLayout GetOwner();
}
