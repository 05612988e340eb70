internal sealed partial class Workspace : WorkspaceBase
{
    /// <summary>
    /// Passes owner to the base class and keeps context.
    /// </summary>
    public Workspace(WorkspaceOwner owner, WorkspaceContext context) : base(owner)
    {
        this.context = context;
    }
}
