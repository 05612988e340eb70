/*
 * Exposes an HtmlDataListElement as a DataList value holder. The element's Options list is wrapped
 * once, in the constructor, in an AttributeCollection tied to the same parent.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Element)]
internal sealed class OptionsHost : ValueHolder11<HtmlDataListElement>
{
    private AttributeCollection options;

    public OptionsHost(HtmlDataListElement parent) : base(parent, ComponentInfo3.DataList)
    {
        SetOptions(new AttributeCollection(parent, (ItemList10)parent.Options));
    }

    public AttributeCollection GetOptions()
    {
        var result = options;
        return result;
    }

    private void SetOptions(AttributeCollection value)
    {
        this.options = value;
    }
}
