/// <summary>
/// Handler tied to code 97: both its display name and its writer output use 97. Visiting casts the
/// context to IBitmapReader, and Reset does nothing.
/// </summary>
internal sealed class NodeVisitor : AttributeBase
{
    protected internal override void Reset(Attribute2 attribute)
    {
    }

    public override void VisitElement(IWriterContext context)
    {
        ((IBitmapReader)context).__n9fd00b749f21176173eec4c5();
    }

    public override string DisplayName()
    {
        return AttributeBase.eoii(97);
    }

    public override void VisitAttribute(AttributeWriter2 writer)
    {
        writer.gnhs(97);
    }
}
