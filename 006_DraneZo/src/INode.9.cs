/// <summary>
/// Node contract that gives its content context, target, read-only child list, info, four state
/// flags and parent layout.
/// </summary>
internal interface INode
{
    ContentElement GetContext();
    TargetInfo GetTarget();
    ReadOnlyList<ContentRef> GetChildren();
    NodeInfo GetInfo();
    bool IsEnabled();
    bool IsVisible();
    bool IsActive();
    bool IsLocked();
    ContentLayout GetParent();
}
