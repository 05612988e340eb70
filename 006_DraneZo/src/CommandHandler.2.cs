/// <summary>
/// An Annotation2 subclass with an empty OnStart. Execute resets the context through its
/// ITextReader view, and both Label and the writer method use code 97.
/// </summary>
internal sealed class CommandHandler : Annotation2
{
    protected internal override void OnStart(AttrNode node) { }

    public override void Execute(ContentContext innerNode)
    {
        ((ITextReader)innerNode).Reset();
    }

    public override string Label
    {
        get { return Annotation2.bxiy(97); }
    }

    public override void __nfcec6870ab2b2b4b1f6f3c35(AttributeWriter writer)
    {
        writer.cpqx(97);
    }
}
