/// <summary>
/// Holds the per-owner renderer, formatter and cursor. Start, Finish and IsActive pass straight to
/// the owner.
/// </summary>
internal class ContextBase3
{
    protected ScanSettings Renderer;
    protected CodecSettings Handler;
    protected SegmentedBuffer Formatter;
    protected Cursor Cache;
    protected ArchiveModel Owner;
    public ContextBase3()
    {
        this.Cache = new Cursor();
    }
    public ContextBase3(ArchiveModel owner) : this()
    {
        this.Owner = owner;
        this.Attach(owner);
    }
    public void Attach(ArchiveModel owner)
    {
        // The owner is cast to ContextBase3, so Attach throws when the owner does not derive from
        // it. The handler is cleared on every attach.
        this.Renderer = new ScanSettings((ContextBase3)owner);
        this.Handler = null;
        this.Formatter = new SegmentedBuffer(owner);
    }
    public ScanSettings GetRenderer()
    {
        return this.Renderer;
    }
    public CodecSettings GetHandler()
    {
        return this.Handler;
    }
    /// <summary>
    /// Also points the handler back to this context, so a null handler throws here.
    /// </summary>
    internal void SetHandler(CodecSettings handler)
    {
        this.Handler = handler;
        this.Handler.SetOwner(this);
    }
    public Cursor GetCache()
    {
        return this.Cache;
    }
    public SegmentedBuffer GetFormatter()
    {
        return this.Formatter;
    }
    internal ArchiveModel GetOwner()
    {
        return this.Owner;
    }
    internal virtual void Start()
    {
        this.Owner.Start();
    }
    internal virtual void Finish()
    {
        this.Owner.Finish();
    }
    internal virtual bool IsActive()
    {
        return this.Owner.IsActive();
    }
}
