/// <summary>
/// An attachment that is marked attached as soon as it is constructed, and whose Attach and Detach
/// overrides do nothing.
/// </summary>
internal sealed class Attachment2 : AttachmentBase {
    public Attachment2(string name, ExecutionContext context)
    {
        this.name = name;
        this.context = context;
        attached = true;
    }
    public override void Attach(ExecutionContext context)
    {
    }
    public override void Detach()
    {
    }
}
