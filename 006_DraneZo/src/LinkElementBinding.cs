/*
 * Binds the link element type qzz. Type and CrossOrigin can be read and written as strings. Href
 * is read-only and is converted through ValueConverter, returning null when unset.
 */
using System;

internal sealed class LinkElementBinding : BindingBase<qzz>
{
    public override string TagName()
    {
        return StringTable.xmn(-74643390);
    }

    public override string NamespaceUri()
    {
        return StringTable.xmn(-74615675);
    }

    protected override void BuildAttributes(BindingContext<qzz>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74876735), ValueKind.ReadWrite, GetLinkType, SetLinkType);
        builder.fazh(StringTable.xmn(-74643339), ValueKind.ReadWrite, GetCrossOrigin, (qzz element, BindingValue value) =>
        {
            // Convert.ChangeType turns a number such as 5 into "5" and leaves null as null, so
            // this setter can clear CrossOrigin.
            element.CrossOrigin = (string)Convert.ChangeType(value.abdk(), typeof(string));
        });
        // Href gets no setter, so it stays read-only through this binding.
        builder.fazh(StringTable.xmn(-74943696), ValueKind.ReadOnly, GetHref, null);
    }

    private BindingValue GetLinkType(qzz element)
    {
        return fazb(element.Type);
    }
    private void SetLinkType(qzz element, BindingValue value)
    {
        // Uses the same string conversion as the CrossOrigin setter, so null clears Type.
        element.Type = (string)Convert.ChangeType(value.abdk(), typeof(string));
    }

    private BindingValue GetCrossOrigin(qzz element)
    {
        return fazb(element.CrossOrigin);
    }
    private void SetCrossOrigin(qzz element, BindingValue value)
    {
        element.CrossOrigin = (string)Convert.ChangeType(value.abdk(), typeof(string));
    }

    private BindingValue GetHref(qzz element)
    {
        DomNode2 node = element.Href;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }
}
