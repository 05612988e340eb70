/// <summary>
/// Abstract ItemArgs with public link and parent-node fields.
/// </summary>
internal abstract class LinkedNode : ItemArgs
{
public TargetHolder3 PrimaryLink;
public LayoutNode6 ParentNode;
}
