/*
 * Exposes an element's attributes to script as a named node map and keeps no attribute state of
 * its own. Every read goes back to the owning element's current attribute list, so counts and
 * lookups reflect later changes. Lookups and inserts hand off to the element's attribute-node
 * methods. Removals first find an index and then detach the node at that index, throwing when
 * nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Scriptable]
[Tag("NamedNodeMap")]
[Scope((ElementKind)3)]
internal sealed class AttributeNodeMap : ObservableModel
{
  private readonly Element6 owner;

  internal AttributeNodeMap(Element6 element) => this.owner = element;

  [Tag("length")]
  public int Length
  {
    get
    {
      // A missing attribute list counts as zero attributes, so such an element reports Length 0.
      ItemSet5 file = this.owner.GetAttributeList();
      return file != null ? file.Count() : 0;
    }
  }

  [Tag("item")]
  public DomAttribute this[int index]
  {
    get
    {
      // An index below zero or at or past the count yields null rather than throwing.
      if (index < 0 || index >= this.Length)
        return null;
      LookupKey2 key = this.owner.GetAttributeList().GetItem(index);
      // The node comes from the element, using the entry's scope, rather than being built here.
      return Element6.GetOrCreateAttributeNode(this.owner, key.GetScope());
    }
  }

  public DomAttribute this[string name] => this.GetNamedItem(name);

  [DomOperation]
  [Tag("getNamedItem")]
  public DomAttribute GetNamedItem(string name) => this.owner.GetAttributeNode(name);

  [Tag("getNamedItemNS")]
  public DomAttribute GetNamedItemNS(string namespaceUri, string localName)
  {
    return this.owner.GetAttributeNodeNS(namespaceUri, localName);
  }

  [Tag("setNamedItem")]
  public DomAttribute SetNamedItem(DomAttribute attribute) => this.owner.SetAttributeNode(attribute);

  [Tag("setNamedItemNS")]
  public DomAttribute SetNamedItemNS(DomAttribute attribute) => this.owner.SetAttributeNodeNS(attribute);

  [Tag("removeNamedItem")]
  public DomAttribute RemoveNamedItem(string name)
  {
    // Removal throws when the owner reports no attributes, before any lookup by name.
    if (!this.owner.HasAttributes())
      ThrowHelper.ThrowError8();
    // The name is resolved through the owning document's name table before the index search, and a
    // name that gives index -1 throws.
    NullableText qualifiedName = this.owner.OwnerDocument.Context.GetNameTable().GetName(name);
    int index = Element6.GetAttributeIndex(this.owner, qualifiedName);
    if (index == -1)
      ThrowHelper.ThrowError8();
    return Element6.TakeAttributeNodeAt(this.owner, index);
  }

  [Tag("removeNamedItemNS")]
  public DomAttribute RemoveNamedItemNS(string namespaceUri, string localName)
  {
    if (!this.owner.HasAttributes())
      ThrowHelper.ThrowError8();
    int index = Element6.GetAttributeIndexNS(this.owner, namespaceUri, localName);
    if (index == -1)
      ThrowHelper.ThrowError8();
    return Element6.TakeAttributeNodeAt(this.owner, index);
  }

  internal IEnumerable<string> GetAttributeNames()
  {
    ItemSet5 file = this.owner.GetAttributeList();
    int length = file != null ? file.Count() : 0;
    bool flag = Accessors.IsDefaultEnabled(this.owner);
    List<NullableText> source = new List<NullableText>();
    // A null list gives length 0, so the loop never dereferences it.
    for (int index = 0; index < length; ++index)
    {
      ComponentKey key = file.GetItem(index).GetScope().GetKey();
      NullableText localName = key.Component3;
      // When the default-enabled check passes for the owner, an entry is kept only if its
      // Component5 equals its Component3, and other entries are skipped.
      if (flag)
      {
        NullableText ns = key.Component5;
        if (!ns.Equals(localName))
          continue;
        localName = ns;
      }
      // Duplicates are dropped and the first occurrence is kept, so entries a, b, a yield a then
      // b.
      if (!source.Contains(localName))
        source.Add(localName);
    }
    return source.Select(node => node.GetText());
  }
}
