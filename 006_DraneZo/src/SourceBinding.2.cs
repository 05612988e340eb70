/// <summary>
/// An abstract component that keeps the document visitor it is bound to; one constructor passes
/// that visitor to the base and the other passes an existing Handler, and CreateWrapper wraps any
/// value in a new Handler tied to this binding's handler.
/// </summary>
[global::System.Serializable]
internal abstract class SourceBinding : BaseComponent
{
    public SourceBinding(IDocumentVisitor2 source) : base(source)
    {
        this.SetSource(source);
    }

    protected SourceBinding(IDocumentVisitor2 source, Handler handler) : base(handler)
    {
        this.SetSource(source);
    }

    public IDocumentVisitor2 GetSource()
    {
        return this.source;
    }

    public void SetSource(IDocumentVisitor2 value)
    {
        this.source = value;
    }

    public Result CreateWrapper<T>(T value)
    {
        return new Handler(value, GetHandler());
    }

    public abstract void Bind(IDocumentVisitor2 visitor);

    public override string GetDisplayName()
    {
        return StringTable.Get(-1036476426);
    }

    private IDocumentVisitor2 source;
}
