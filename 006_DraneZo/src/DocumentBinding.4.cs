/*
 * Exposes one method on Document. It reads a root node, a flag set and a filter from its three
 * arguments, calls bahk, and wraps any DomNode result.
 */
using System;

internal sealed class DocumentBinding : BindingBase<Document>
{
    public DocumentBinding(BindingContext context) : base(context)
    {
    }

    public override string GetElementName()
    {
        return StringTable.xmu(1666229209);
    }

    protected override void RegisterMembers(BindingRegistry<Document>.Registrar registrar)
    {
        registrar.dvha(StringTable.xmu(1666250336), new Func<Document, ResultValue[], ResultValue>(CreateTraversal));
    }

    private ResultValue CreateTraversal(Document document, ResultValue[] args)
    {
        ArgumentNode root = (ArgumentNode) args[0].aabo();
        // The flag argument becomes an int, then a ushort, then a NodeFlag; in an unchecked
        // context 70000 would wrap to 4464.
        NodeFlag flags = (NodeFlag) (ushort) (int) Convert.ChangeType(args[1].aabo(), typeof(int));
        object filter = args[2].aabo();
        DomNode node = (object) document.bahk(root, flags, filter) as DomNode;
        if (node == null)
            return null;
        return NodeFactory.eizw(node, ashb()).eizu();
    }
}
