/*
 * Exposes an AttributeList as a length property and an item method. Nodes read from the list are
 * wrapped through NodeFactory.eizw and eizu. Child setup runs the base step first, then adds the
 * registry's bkzj entry for AttributeList with ArgumentNode.
 */
using System;

internal sealed class AttributeListBinding : BindingBase<AttributeList>
{
    public AttributeListBinding(BindingContext context) : base(context)
    {
    }

    public override string GetElementName()
    {
        return StringTable.xmu(1666244228);
    }

    protected override void RegisterMembers(BindingRegistry<AttributeList>.Registrar registrar)
    {
        registrar.dvhb(StringTable.xmu(1666493240), ValueKind.ReadOnly, new Func<AttributeList, ResultValue>(GetLength), null);
        registrar.dvha(StringTable.xmu(1666568919), new Func<AttributeList, ResultValue[], ResultValue>(GetItem));
    }

    private ResultValue GetLength(AttributeList list)
    {
        return dvgx((object) list.Length);
    }

    private ResultValue GetItem(AttributeList list, ResultValue[] args)
    {
        // The index goes through Convert.ChangeType, so 1.5 rounds to 2 and 2.5 also rounds to 2.
        // An empty argument array throws IndexOutOfRangeException.
        int index = (int) Convert.ChangeType(args[0].aabo(), typeof(int));
        DomNode node = list[index];
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }

    protected override void ConfigureChildren(ResultValue value)
    {
        base.ConfigureChildren(value);
        value.biyd(ashb().afww<ServiceRegistry>().bkzj<AttributeList, ArgumentNode>());
    }
}
