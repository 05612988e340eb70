/*
 * Exposes a NodeList with the same length and item name keys the attribute list binding uses. Each
 * item is wrapped through NodeFactory, and child setup adds the registry's NodeList and ChildRule
 * entry after the base step.
 */
using System;

internal sealed class NodeListBinding : BindingBase<NodeList>
{
    public NodeListBinding(BindingContext context) : base(context)
    {
    }

    public override string GetElementName()
    {
        return StringTable.xmu(1666648011);
    }

    protected override void RegisterMembers(BindingRegistry<NodeList>.Registrar registrar)
    {
        registrar.dvhb(StringTable.xmu(1666493240), ValueKind.ReadOnly, new Func<NodeList, ResultValue>(GetLength), null);
        registrar.dvha(StringTable.xmu(1666568919), new Func<NodeList, ResultValue[], ResultValue>(GetItem));
    }

    private ResultValue GetLength(NodeList list)
    {
        return dvgx((object) list.Length);
    }

    private ResultValue GetItem(NodeList list, ResultValue[] args)
    {
        int index = (int) Convert.ChangeType(args[0].aabo(), typeof(int));
        // The indexer result is tested with as DomNode, so an entry of another type reads as null,
        // just like an empty slot.
        DomNode node = (object) list[index] as DomNode;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    protected override void ConfigureChildren(ResultValue value)
    {
        base.ConfigureChildren(value);
        value.biyd(ashb().afww<ServiceRegistry>().bkzj<NodeList, ChildRule>());
    }
}
