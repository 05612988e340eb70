/*
 * Exposes an ArgumentNode to the binding layer: twelve numeric entries, read-only and read-write
 * properties, and methods for comparing nodes, resolving namespaces and editing children.
 * Node-valued properties and methods get a DomNode, wrap it through NodeFactory.eizw with the
 * ashb() context and then eizu, and return null when there is no node. Scalars and strings go
 * straight to dvgx, with value types boxed first. Setters read the incoming value through aabt.
 * Method arguments are read through aabo and either converted with Convert.ChangeType or cast
 * directly.
 */
using System;

internal sealed class NodeBinding : BindingBase<ArgumentNode>
{
    public NodeBinding(BindingContext context) : base(context)
    {
    }

    public override string GetElementName()
    {
        return StringTable.xmu(1666649850);
    }

    public override string GetNamespaceUri()
    {
        return StringTable.xmu(1666250015);
    }

    protected override void RegisterMembers(BindingRegistry<ArgumentNode>.Registrar registrar)
    {
        // The twelve entries carry consecutive values 1.0 through 12.0, each passed to bzjo under
        // a distinct name key.
        registrar.dvhd(StringTable.xmu(1666244245), bzjo(1.0));
        registrar.dvhd(StringTable.xmu(1666244258), bzjo(2.0));
        registrar.dvhd(StringTable.xmu(1666244285), bzjo(3.0));
        registrar.dvhd(StringTable.xmu(1666244173), bzjo(4.0));
        registrar.dvhd(StringTable.xmu(1666244196), bzjo(5.0));
        registrar.dvhd(StringTable.xmu(1666244216), bzjo(6.0));
        registrar.dvhd(StringTable.xmu(1666244118), bzjo(7.0));
        registrar.dvhd(StringTable.xmu(1666244148), bzjo(8.0));
        registrar.dvhd(StringTable.xmu(1666244545), bzjo(9.0));
        registrar.dvhd(StringTable.xmu(1666244573), bzjo(10.0));
        registrar.dvhd(StringTable.xmu(1666244596), bzjo(11.0));
        registrar.dvhd(StringTable.xmu(1666244503), bzjo(12.0));
        // Only prefix, node value and text content are registered with ValueKind.ReadWrite and a
        // setter. Every other property passes ValueKind.ReadOnly and null.
        registrar.dvhb(StringTable.xmu(1666649629), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetNodeType), null);
        registrar.dvhb(StringTable.xmu(1666649709), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetLocalName), null);
        registrar.dvhb(StringTable.xmu(1666649725), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetNodeNamespaceUri), null);
        registrar.dvhb(StringTable.xmu(1666649610), ValueKind.ReadWrite, new Func<ArgumentNode, ResultValue>(GetPrefix), new Action<ArgumentNode, ResultValue>(SetPrefix));
        registrar.dvhb(StringTable.xmu(1666649676), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetNodeName), null);
        registrar.dvhb(StringTable.xmu(1666249536), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetBaseUri), null);
        registrar.dvhb(StringTable.xmu(1666249720), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetOwnerDocument), null);
        registrar.dvhb(StringTable.xmu(1666244515), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetParentNode), null);
        registrar.dvhb(StringTable.xmu(1666244530), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetParentElement), null);
        registrar.dvhb(StringTable.xmu(1666244430), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetChildNodes), null);
        registrar.dvhb(StringTable.xmu(1666244445), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetFirstChild), null);
        registrar.dvhb(StringTable.xmu(1666244460), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetLastChild), null);
        registrar.dvhb(StringTable.xmu(1666244476), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetPreviousSibling), null);
        registrar.dvhb(StringTable.xmu(1666244374), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetNextSibling), null);
        registrar.dvhb(StringTable.xmu(1666250705), ValueKind.ReadOnly, new Func<ArgumentNode, ResultValue>(GetAttributes), null);
        registrar.dvhb(StringTable.xmu(1666649693), ValueKind.ReadWrite, new Func<ArgumentNode, ResultValue>(GetNodeValue), new Action<ArgumentNode, ResultValue>(SetNodeValue));
        registrar.dvhb(StringTable.xmu(1666244388), ValueKind.ReadWrite, new Func<ArgumentNode, ResultValue>(GetTextContent), new Action<ArgumentNode, ResultValue>(SetTextContent));
        // Normalize is the only method registered as an Action, so it yields no value. Every other
        // method returns a ResultValue.
        registrar.dvha(StringTable.xmu(1666244402), new Func<ArgumentNode, ResultValue[], ResultValue>(HasChildNodes));
        registrar.dvha(StringTable.xmu(1666243790), new Action<ArgumentNode, ResultValue[]>(Normalize));
        registrar.dvha(StringTable.xmu(1666243806), new Func<ArgumentNode, ResultValue[], ResultValue>(CloneNode));
        registrar.dvha(StringTable.xmu(1666243822), new Func<ArgumentNode, ResultValue[], ResultValue>(IsSameNode));
        registrar.dvha(StringTable.xmu(1666243836), new Func<ArgumentNode, ResultValue[], ResultValue>(IsEqualNode));
        registrar.dvha(StringTable.xmu(1666243723), new Func<ArgumentNode, ResultValue[], ResultValue>(LookupPrefix));
        registrar.dvha(StringTable.xmu(1666243736), new Func<ArgumentNode, ResultValue[], ResultValue>(LookupNamespaceUri));
        registrar.dvha(StringTable.xmu(1666243775), new Func<ArgumentNode, ResultValue[], ResultValue>(IsDefaultNamespace));
        registrar.dvha(StringTable.xmu(1666243670), new Func<ArgumentNode, ResultValue[], ResultValue>(InsertBefore));
        registrar.dvha(StringTable.xmu(1666243683), new Func<ArgumentNode, ResultValue[], ResultValue>(ReplaceChild));
        registrar.dvha(StringTable.xmu(1666243696), new Func<ArgumentNode, ResultValue[], ResultValue>(RemoveChild));
        registrar.dvha(StringTable.xmu(1666243598), new Func<ArgumentNode, ResultValue[], ResultValue>(AppendChild));
        registrar.dvha(StringTable.xmu(1666243612), new Func<ArgumentNode, ResultValue[], ResultValue>(HasAttributes));
    }

    private ResultValue GetNodeType(ArgumentNode node)
    {
        // NodeType is boxed before dvgx. The string properties below pass their string directly,
        // including null.
        return dvgx((object) node.NodeType);
    }

    private ResultValue GetLocalName(ArgumentNode node)
    {
        return dvgx(node.LocalName);
    }

    private ResultValue GetNodeNamespaceUri(ArgumentNode node)
    {
        return dvgx(node.NamespaceURI);
    }

    private ResultValue GetPrefix(ArgumentNode node)
    {
        return dvgx(node.Prefix);
    }

    private void SetPrefix(ArgumentNode node, ResultValue value)
    {
        // Convert.ChangeType to string formats non-string values, so a number 5 becomes "5", and a
        // null value yields null rather than throwing. The node value and text content setters
        // convert the same way.
        node.Prefix = (string) Convert.ChangeType(value.aabt(), typeof(string));
    }

    private ResultValue GetNodeName(ArgumentNode node)
    {
        return dvgx(node.NodeName);
    }

    private ResultValue GetBaseUri(ArgumentNode node)
    {
        return dvgx(node.BaseURI);
    }

    private ResultValue GetOwnerDocument(ArgumentNode node)
    {
        // From here on, each node-valued getter returns null when its property is null and wraps
        // only an actual DomNode.
        DomNode result = node.OwnerDocument;
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue GetParentNode(ArgumentNode node)
    {
        DomNode result = node.ParentNode;
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue GetParentElement(ArgumentNode node)
    {
        DomNode result = node.ParentElement;
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue GetChildNodes(ArgumentNode node)
    {
        // ChildNodes is a DomNode here too, so the whole list is wrapped like a single node rather
        // than converted item by item.
        DomNode result = node.ChildNodes;
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue GetFirstChild(ArgumentNode node)
    {
        DomNode result = node.FirstChild;
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue GetLastChild(ArgumentNode node)
    {
        DomNode result = node.LastChild;
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue GetPreviousSibling(ArgumentNode node)
    {
        DomNode result = node.PreviousSibling;
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue GetNextSibling(ArgumentNode node)
    {
        DomNode result = node.NextSibling;
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue GetAttributes(ArgumentNode node)
    {
        // Attributes is wrapped the same way, and a null attribute set reads as null rather than
        // as a wrapped node.
        DomNode result = node.Attributes;
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue GetNodeValue(ArgumentNode node)
    {
        return dvgx(node.NodeValue);
    }

    private void SetNodeValue(ArgumentNode node, ResultValue value)
    {
        node.NodeValue = (string) Convert.ChangeType(value.aabt(), typeof(string));
    }

    private ResultValue GetTextContent(ArgumentNode node)
    {
        return dvgx(node.TextContent);
    }

    private void SetTextContent(ArgumentNode node, ResultValue value)
    {
        node.TextContent = (string) Convert.ChangeType(value.aabt(), typeof(string));
    }

    private ResultValue HasChildNodes(ArgumentNode node, ResultValue[] args)
    {
        // The bool from dfnz is boxed for dvgx, and the argument array is ignored.
        bool result = node.dfnz();
        return dvgx((object) result);
    }

    private void Normalize(ArgumentNode node, ResultValue[] args)
    {
        // Normalize runs dfoa only for its effect and, being an Action, returns nothing to the
        // caller.
        node.dfoa();
    }

    private ResultValue CloneNode(ArgumentNode node, ResultValue[] args)
    {
        // The deep flag goes through Convert.ChangeType, so 1 becomes true, 0 becomes false, and
        // "true" parses. A null value throws InvalidCastException, and an empty array throws
        // IndexOutOfRangeException.
        bool deep = (bool) Convert.ChangeType(args[0].aabo(), typeof(bool));
        DomNode result = node.dfob(deep);
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue IsSameNode(ArgumentNode node, ResultValue[] args)
    {
        // The other node is cast directly, so a value that is not an ArgumentNode throws
        // InvalidCastException, while null passes on to dfoc. IsEqualNode reads its argument the
        // same way for dfod.
        ArgumentNode other = (ArgumentNode) args[0].aabo();
        bool result = node.dfoc(other);
        return dvgx((object) result);
    }

    private ResultValue IsEqualNode(ArgumentNode node, ResultValue[] args)
    {
        ArgumentNode other = (ArgumentNode) args[0].aabo();
        bool result = node.dfod(other);
        return dvgx((object) result);
    }

    private ResultValue LookupPrefix(ArgumentNode node, ResultValue[] args)
    {
        // The namespace URI is cast to string, not converted, so a number throws
        // InvalidCastException instead of becoming text. LookupNamespaceUri reads its prefix and
        // IsDefaultNamespace reads its URI the same way.
        string namespaceUri = (string) args[0].aabo();
        string result = node.dfof(namespaceUri);
        return dvgx(result);
    }

    private ResultValue LookupNamespaceUri(ArgumentNode node, ResultValue[] args)
    {
        string prefix = (string) args[0].aabo();
        // The string from anbw goes to dvgx without a null check, so a null lookup result is
        // handed on to dvgx as null.
        string result = node.anbw(prefix);
        return dvgx(result);
    }

    private ResultValue IsDefaultNamespace(ArgumentNode node, ResultValue[] args)
    {
        string namespaceUri = (string) args[0].aabo();
        // The bool from dfog is boxed before dvgx, as in the other bool-returning methods.
        bool result = node.dfog(namespaceUri);
        return dvgx((object) result);
    }

    private ResultValue InsertBefore(ArgumentNode node, ResultValue[] args)
    {
        // The new child comes first and the reference child second, and dfoh receives them in that
        // order.
        ArgumentNode newChild = (ArgumentNode) args[0].aabo();
        ArgumentNode refChild = (ArgumentNode) args[1].aabo();
        // InsertBefore returns the wrapped DomNode that dfoh hands back, which is not necessarily
        // newChild itself.
        DomNode result = node.dfoh(newChild, refChild);
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue ReplaceChild(ArgumentNode node, ResultValue[] args)
    {
        // ReplaceChild also takes the new child first and the old child second, in the order dfoi
        // receives them.
        ArgumentNode newChild = (ArgumentNode) args[0].aabo();
        ArgumentNode oldChild = (ArgumentNode) args[1].aabo();
        DomNode result = node.dfoi(newChild, oldChild);
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue RemoveChild(ArgumentNode node, ResultValue[] args)
    {
        ArgumentNode child = (ArgumentNode) args[0].aabo();
        // The DomNode returned by dfoj is wrapped for the caller, and a null return comes back as
        // null.
        DomNode result = node.dfoj(child);
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue AppendChild(ArgumentNode node, ResultValue[] args)
    {
        ArgumentNode child = (ArgumentNode) args[0].aabo();
        DomNode result = node.dfok(child);
        if (result == null)
            return null;
        return NodeFactory.eizw(result, ashb()).eizu();
    }

    private ResultValue HasAttributes(ArgumentNode node, ResultValue[] args)
    {
        // HasAttributes ignores its arguments and boxes the bool from cyip for dvgx.
        bool result = node.cyip();
        return dvgx((object) result);
    }
}
