/// <summary>
/// Abstract node that re-declares ApplyStyle as abstract, so subclasses must supply it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.Dispatch)]
internal abstract class ReadOnlyNode : NodeBase
{
    public abstract override void ApplyStyle(StyleTarget target);

}
