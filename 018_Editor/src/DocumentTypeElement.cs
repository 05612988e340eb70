/// <summary>
/// Element with tag name "meta" in the Metadata, Flow and Phrasing categories. Its child check
/// rejects null children, children of its own type, and any child that has neither the Phrasing nor
/// the Flow category. Cloning copies attributes only.
/// </summary>
internal sealed class DocumentTypeElement : Element3
{
    public DocumentTypeElement()
    {
    }
    public override string TagName
    {
        get
        {
            return "meta";
        }
    }
    public override ElementCategory Categories
    {
        get
        {
            return ElementCategory.Metadata | ElementCategory.Flow | ElementCategory.Phrasing;
        }
    }
    protected internal override void PrependText<T>(T child)
    {
        // This check runs first so that the GetType call below never runs on a null child.
        if (ValueValidator2.IsNull((object)child))
        {
            throw new System.ArgumentNullException("child");
        }
        // This type check is needed because this type carries Flow and Phrasing itself and would
        // otherwise pass the category check below.
        if (child.GetType() == GetType())
        {
            throw new System.ArgumentException("Cannot include another meta element within this element.",
                "child");
        }
        // Throws only when both flags are missing: a child with only Metadata is rejected, while a
        // child with only Flow passes.
        if ((((HtmlNode)child).Categories & ElementCategory.Phrasing) != ElementCategory.Phrasing &&
            (((HtmlNode)child).Categories & ElementCategory.Flow) != ElementCategory.Flow)
        {
            throw new System.ArgumentException(string.Format(
                "<{0}> elements can only contain Phrasing or Flow elements. The element <{1}> allows {2} {3}",
                new object[] { "meta", "meta", (((HtmlNode)child).TagName.ToUpperInvariant()), (object)
                ((HtmlNode)child).Categories }), "child");
        }
    }
    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
    }
    public override HtmlNode CloneNode()
    {
        DocumentTypeElement clone = new DocumentTypeElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), (string[])null);
        return clone;
    }
}
