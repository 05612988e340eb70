/// <summary>
/// Flow element with a fixed tag name whose child check is empty, so Element3 insertions accept any
/// child. Attribute sync does nothing, and cloning copies attributes only, leaving children to
/// DeepClone.
/// </summary>
internal sealed class FragmentElement : Element3
{
    public FragmentElement()
    {
    }

    public override string TagName
    {
        get { return StringResolver.GetString(-1069089815); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow; }
    }

    protected internal override void PrependText<T>(T child)
    {
    }

    protected internal override void SyncAttributes(ISerializationOptions options)
    {
    }

    public override HtmlNode CloneNode()
    {
        FragmentElement clone = new FragmentElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), null);
        return clone;
    }
}
