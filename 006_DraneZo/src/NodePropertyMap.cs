/*
 * Binds an ElementIndex node to the binding layer. RegisterMappings adds twelve numeric constants,
 * a set of properties and a set of methods, each under a name from StringTable. The private
 * adapters unpack BindingValue arguments, call the node member and wrap what comes back. Strings,
 * booleans and the node type are wrapped with fazb. Node-valued results pass through
 * ValueConverter.cill with bybm() and cilj, and a null node gives a null BindingValue. Only
 * prefix, node value and text content have setters, and each converts the incoming value to string
 * before assigning it.
 */
using System;
using Aspose.Html.Dom;


internal sealed class NodePropertyMap : BindingBase<ElementIndex> {
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetRegistryName() {
    return StringTable.xmn(-74797221);
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override string GetDisplayName() {
    return StringTable.xmn(-74626106);
  }

  protected override void RegisterMappings(BindingContext<ElementIndex>.PropertyBuilder a) {
    // Constants carry the values 1 through 12 in order, passed to bokn as doubles.
    a.fazj(StringTable.xmn(-74612916), bokn(1d));
    a.fazj(StringTable.xmn(-74612877), bokn(2d));
    a.fazj(StringTable.xmn(-74612892), bokn(3d));
    a.fazj(StringTable.xmn(-74613100), bokn(4d));
    a.fazj(StringTable.xmn(-74613059), bokn(5d));
    a.fazj(StringTable.xmn(-74613031), bokn(6d));
    a.fazj(StringTable.xmn(-74613041), bokn(7d));
    a.fazj(StringTable.xmn(-74613011), bokn(8d));
    a.fazj(StringTable.xmn(-74613232), bokn(9d));
    a.fazj(StringTable.xmn(-74613244), bokn(10d));
    a.fazj(StringTable.xmn(-74613203), bokn(11d));
    a.fazj(StringTable.xmn(-74613170), bokn(12d));
    // Read-only properties pass null as the setter together with ValueKind.Read.
    a.fazh(StringTable.xmn(-74797372), ValueKind.Read, new System.Func<ElementIndex, BindingValue>(GetNodeType), (System.Action<ElementIndex, BindingValue>)null);
    a.fazh(StringTable.xmn(-74797388), ValueKind.Read, new System.Func<ElementIndex, BindingValue>(GetLocalName), (System.Action<ElementIndex, BindingValue>)null);
    a.fazh(StringTable.xmn(-74797404), ValueKind.Read, new System.Func<ElementIndex, BindingValue>(GetNamespaceUri), (System.Action<ElementIndex, BindingValue>)null);
    // Prefix is writable: the setter reads the raw value with abdk and converts it with
    // Convert.ChangeType. A null value stays null and a string passes through. Any other
    // IConvertible value becomes its string form, and a value that is not IConvertible throws
    // InvalidCastException.
    a.fazh(StringTable.xmn(-74797365), ValueKind.ReadWrite, new System.Func<ElementIndex, BindingValue>(GetPrefix), new System.Action<ElementIndex, BindingValue>((ElementIndex node, BindingValue value) => {
      node.Prefix = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    } ));
    a.fazh(StringTable.xmn(-74797419), ValueKind.Read, new System.Func<ElementIndex, BindingValue>(GetNodeName), (System.Action<ElementIndex, BindingValue>)null);
    a.fazh(StringTable.xmn(-74623599), ValueKind.Read, new System.Func<ElementIndex, BindingValue>(GetBaseUri), (System.Action<ElementIndex, BindingValue>)null);
    a.fazh(StringTable.xmn(-74624423), ValueKind.Read, new System.Func<ElementIndex, BindingValue>(GetOwnerDocument), (System.Action<ElementIndex, BindingValue>)null);
    a.fazh(StringTable.xmn(-74613134), ValueKind.Read, new System.Func<ElementIndex, BindingValue>(GetParentNode), (System.Action<ElementIndex, BindingValue>)null);
    a.fazh(StringTable.xmn(-74613149), ValueKind.Read, new System.Func<ElementIndex, BindingValue>(GetParentElement), (System.Action<ElementIndex, BindingValue>)null);
    // Child nodes, last child and next sibling are read through inline lambdas that apply the same
    // null check and conversion as the named node getters.
    a.fazh(StringTable.xmn(-74616425), ValueKind.Read, new System.Func<ElementIndex, BindingValue>((ElementIndex node) => {
      DomNode2 b = node.ChildNodes;
      if (b == null) return null;
      return ValueConverter.cill(b, bybm()).cilj();
    } ), (System.Action<ElementIndex, BindingValue>)null);
    // Named getters cover first child and previous sibling; every node-valued property here is
    // registered with ValueKind.Read.
    a.fazh(StringTable.xmn(-74616444), ValueKind.Read, new System.Func<ElementIndex, BindingValue>(GetFirstChild), (System.Action<ElementIndex, BindingValue>)null);
    a.fazh(StringTable.xmn(-74616395), ValueKind.Read, new System.Func<ElementIndex, BindingValue>((ElementIndex node) => {
      DomNode2 b = node.LastChild;
      if (b == null) return null;
      return ValueConverter.cill(b, bybm()).cilj();
    } ), (System.Action<ElementIndex, BindingValue>)null);
    a.fazh(StringTable.xmn(-74616411), ValueKind.Read, new System.Func<ElementIndex, BindingValue>(GetPreviousSibling), (System.Action<ElementIndex, BindingValue>)null);
    a.fazh(StringTable.xmn(-74616369), ValueKind.Read, new System.Func<ElementIndex, BindingValue>((ElementIndex node) => {
      DomNode2 b = node.NextSibling;
      if (b == null) return null;
      return ValueConverter.cill(b, bybm()).cilj();
    } ), (System.Action<ElementIndex, BindingValue>)null);
    a.fazh(StringTable.xmn(-74623488), ValueKind.Read, new System.Func<ElementIndex, BindingValue>(GetAttributes), (System.Action<ElementIndex, BindingValue>)null);
    // Node value and text content are read-write, with setters that convert to string the same way
    // as the prefix setter.
    a.fazh(StringTable.xmn(-74797436), ValueKind.ReadWrite, new System.Func<ElementIndex, BindingValue>(GetNodeValue), new System.Action<ElementIndex, BindingValue>(SetNodeValue));
    a.fazh(StringTable.xmn(-74616323), ValueKind.ReadWrite, new System.Func<ElementIndex, BindingValue>((ElementIndex node) => {
      return fazb(node.TextContent);
    } ), new System.Action<ElementIndex, BindingValue>(SetTextContent));
    // Returns the boolean from elmp, ignoring any arguments.
    a.fazg(StringTable.xmn(-74616349), new System.Func<ElementIndex, BindingValue[], BindingValue>((ElementIndex node, BindingValue[] b) => {
      bool ri = node.elmp();
      return fazb((object)ri);
    } ));
    // Normalize is registered as an Action, so the call produces no result value.
    a.fazg(StringTable.xmn(-74616553), new System.Action<ElementIndex, BindingValue[]>(Normalize));
    a.fazg(StringTable.xmn(-74616569), new System.Func<ElementIndex, BindingValue[], BindingValue>(CloneNode));
    a.fazg(StringTable.xmn(-74616521), new System.Func<ElementIndex, BindingValue[], BindingValue>(IsEqualNode));
    a.fazg(StringTable.xmn(-74616539), new System.Func<ElementIndex, BindingValue[], BindingValue>(IsSameNode));
    a.fazg(StringTable.xmn(-74616502), new System.Func<ElementIndex, BindingValue[], BindingValue>(LookupPrefix));
    a.fazg(StringTable.xmn(-74616455), new System.Func<ElementIndex, BindingValue[], BindingValue>(LookupNamespaceUri));
    a.fazg(StringTable.xmn(-74616474), new System.Func<ElementIndex, BindingValue[], BindingValue>(IsDefaultNamespace));
    // Tree-changing methods return the node from the underlying call, converted like other node
    // results.
    a.fazg(StringTable.xmn(-74616689), new System.Func<ElementIndex, BindingValue[], BindingValue>(InsertBefore));
    a.fazg(StringTable.xmn(-74616654), new System.Func<ElementIndex, BindingValue[], BindingValue>(ReplaceChild));
    a.fazg(StringTable.xmn(-74616671), new System.Func<ElementIndex, BindingValue[], BindingValue>(AppendChild));
    a.fazg(StringTable.xmn(-74616617), new System.Func<ElementIndex, BindingValue[], BindingValue>(RemoveChild));
    a.fazg(StringTable.xmn(-74616635), new System.Func<ElementIndex, BindingValue[], BindingValue>(HasAttributes));
  }

  /// <summary>
  /// Boxed before wrapping, so fazb receives the node type as an object.
  /// </summary>
  private BindingValue GetNodeType(ElementIndex a) {
    return fazb((object)a.NodeType);
  }

  private BindingValue GetLocalName(ElementIndex a) {
    return fazb(a.LocalName);
  }

  private BindingValue GetNamespaceUri(ElementIndex a) {
    return fazb(a.NamespaceURI);
  }

  /// <summary>
  /// The prefix may be null; it is passed to fazb as it is.
  /// </summary>
  private BindingValue GetPrefix(ElementIndex a) {
    return fazb(a.Prefix);
  }

  private void SetPrefix(ElementIndex a, BindingValue b) {
    a.Prefix = (string)System.Convert.ChangeType(b.abdk(), typeof(string));
  }

  private BindingValue GetNodeName(ElementIndex a) {
    return fazb(a.NodeName);
  }

  private BindingValue GetBaseUri(ElementIndex a) {
    return fazb(a.BaseURI);
  }

  /// <summary>
  /// Owner document, parents, children, siblings and attributes all follow one pattern: read the
  /// node member, return null for null, otherwise convert.
  /// </summary>
  private BindingValue GetOwnerDocument(ElementIndex a) {
    DomNode2 b = a.OwnerDocument;
    if (b == null) return null;
    return ValueConverter.cill(b, bybm()).cilj();
  }

  private BindingValue GetParentNode(ElementIndex a) {
    DomNode2 b = a.ParentNode;
    if (b == null) return null;
    return ValueConverter.cill(b, bybm()).cilj();
  }

  private BindingValue GetParentElement(ElementIndex a) {
    DomNode2 b = a.ParentElement;
    if (b == null) return null;
    return ValueConverter.cill(b, bybm()).cilj();
  }

  private BindingValue GetChildNodes(ElementIndex a) {
    DomNode2 b = a.ChildNodes;
    if (b == null) return null;
    return ValueConverter.cill(b, bybm()).cilj();
  }

  private BindingValue GetFirstChild(ElementIndex a) {
    DomNode2 b = a.FirstChild;
    if (b == null) return null;
    return ValueConverter.cill(b, bybm()).cilj();
  }

  private BindingValue GetLastChild(ElementIndex a) {
    DomNode2 b = a.LastChild;
    if (b == null) return null;
    return ValueConverter.cill(b, bybm()).cilj();
  }

  private BindingValue GetPreviousSibling(ElementIndex a) {
    DomNode2 b = a.PreviousSibling;
    if (b == null) return null;
    return ValueConverter.cill(b, bybm()).cilj();
  }

  private BindingValue GetNextSibling(ElementIndex a) {
    DomNode2 b = a.NextSibling;
    if (b == null) return null;
    return ValueConverter.cill(b, bybm()).cilj();
  }

  private BindingValue GetAttributes(ElementIndex a) {
    DomNode2 b = a.Attributes;
    if (b == null) return null;
    return ValueConverter.cill(b, bybm()).cilj();
  }

  private BindingValue GetNodeValue(ElementIndex a) {
    return fazb(a.NodeValue);
  }

  private void SetNodeValue(ElementIndex a, BindingValue b) {
    // Convert.ChangeType leaves null as null, so this setter can assign null to NodeValue.
    a.NodeValue = (string)System.Convert.ChangeType(b.abdk(), typeof(string));
  }

  private BindingValue GetTextContent(ElementIndex a) {
    return fazb(a.TextContent);
  }

  private void SetTextContent(ElementIndex a, BindingValue b) {
    a.TextContent = (string)System.Convert.ChangeType(b.abdk(), typeof(string));
  }

  private BindingValue HasChildNodes(ElementIndex a, BindingValue[] b) {
    bool c = a.elmp();
    return fazb((object)c);
  }

  private void Normalize(ElementIndex a, BindingValue[] b) {
    // Any arguments are ignored; elmq is called on the node itself.
    a.elmq();
  }

  private BindingValue CloneNode(ElementIndex a, BindingValue[] b) {
    // The single argument is converted to bool. A null argument throws InvalidCastException, a
    // string such as "true" or "False" is parsed, and "yes" throws FormatException.
    bool c = (bool)System.Convert.ChangeType(b[0].abcg(), typeof(bool));
    // The clone, if any, is converted like other node results.
    DomNode2 d = a.elmr(c);
    if (d == null) return null;
    return ValueConverter.cill(d, bybm()).cilj();
  }

  private BindingValue IsEqualNode(ElementIndex a, BindingValue[] b) {
    // The argument must already be an ElementIndex or null; another type throws
    // InvalidCastException before elms runs.
    ElementIndex c = (ElementIndex)b[0].abcg();
    bool d = a.elms(c);
    return fazb((object)d);
  }

  private BindingValue IsSameNode(ElementIndex a, BindingValue[] b) {
    // Same casting rule as IsEqualNode, with the comparison done by elmt.
    ElementIndex c = (ElementIndex)b[0].abcg();
    bool d = a.elmt(c);
    return fazb((object)d);
  }

  private BindingValue LookupPrefix(ElementIndex a, BindingValue[] b) {
    // Lookup arguments are cast straight to string, so a non-string argument throws
    // InvalidCastException.
    string c = (string)b[0].abcg();
    string d = a.elmv(c);
    return fazb(d);
  }

  private BindingValue LookupNamespaceUri(ElementIndex a, BindingValue[] b) {
    string c = (string)b[0].abcg();
    string d = a.bdki(c);
    return fazb(d);
  }

  private BindingValue IsDefaultNamespace(ElementIndex a, BindingValue[] b) {
    string c = (string)b[0].abcg();
    // Returns a boxed bool from elmw for the given string.
    bool d = a.elmw(c);
    return fazb((object)d);
  }

  private BindingValue InsertBefore(ElementIndex a, BindingValue[] b) {
    // Both arguments are required and passed to elmx in the order given; a missing second argument
    // throws IndexOutOfRangeException.
    ElementIndex c = (ElementIndex)b[0].abcg();
    ElementIndex d = (ElementIndex)b[1].abcg();
    DomNode2 e = a.elmx(c, d);
    if (e == null) return null;
    return ValueConverter.cill(e, bybm()).cilj();
  }

  private BindingValue ReplaceChild(ElementIndex a, BindingValue[] b) {
    // ReplaceChild keeps the same two-argument order when calling elmy.
    ElementIndex c = (ElementIndex)b[0].abcg();
    ElementIndex d = (ElementIndex)b[1].abcg();
    DomNode2 e = a.elmy(c, d);
    if (e == null) return null;
    return ValueConverter.cill(e, bybm()).cilj();
  }

  private BindingValue AppendChild(ElementIndex a, BindingValue[] b) {
    ElementIndex c = (ElementIndex)b[0].abcg();
    // The node returned by elmz, rather than the argument, is what gets converted and returned.
    DomNode2 d = a.elmz(c);
    if (d == null) return null;
    return ValueConverter.cill(d, bybm()).cilj();
  }

  private BindingValue RemoveChild(ElementIndex a, BindingValue[] b) {
    ElementIndex c = (ElementIndex)b[0].abcg();
    // Likewise returns the converted result of elna, or null when elna returns null.
    DomNode2 d = a.elna(c);
    if (d == null) return null;
    return ValueConverter.cill(d, bybm()).cilj();
  }

  private BindingValue HasAttributes(ElementIndex a, BindingValue[] b) {
    // Takes no arguments and reports aqhq as a boxed bool.
    bool c = a.aqhq();
    return fazb((object)c);
  }
}
