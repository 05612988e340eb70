/*
 * Exposes an Attr to the binding layer under one element name, with a numeric entry built from
 * 13.0 and a read-only owner-element property whose getter wraps the owner node.
 */
using System;

internal sealed class AttrBinding : BindingBase<Attr>
{
    public AttrBinding(BindingContext context) : base(context)
    {
    }

    public override string GetElementName()
    {
        return StringTable.xmu(1666229133);
    }

    protected override void RegisterMembers(BindingRegistry<Attr>.Registrar registrar)
    {
        registrar.dvhd(StringTable.xmu(1666229144), bzjo(13.0));
        registrar.dvhb(StringTable.xmu(1666649759), ValueKind.ReadOnly, new Func<Attr, ResultValue>(GetOwnerElement), null);
    }

    private ResultValue GetOwnerElement(Attr attribute)
    {
        DomNode node = attribute.OwnerElement;
        // With no owner element the property returns null and NodeFactory.eizw is never called.
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }
}
