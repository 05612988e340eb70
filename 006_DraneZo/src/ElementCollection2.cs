/*
 * Builds a name-keyed map of document nodes from the child elements of an XML element and offers
 * lookup, addition and enumeration over it. LoadEntries picks the node kind from each child's
 * local name: five names share OpacityElement.Create, one builds a ClipElement, and one builds a
 * ChildElement from a matrix. The same map is shared by LoadEntries, AddEntry, TryGetEntry and the
 * enumerator, so names added by either path must not collide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

internal sealed class ElementCollection2 : IEnumerable<DocumentNode2>, IEnumerable
{
  protected readonly DocumentContext4 owner;
  protected readonly XmlElement element;
  private IDictionary<string, DocumentNode2> entries = new Dictionary<string, DocumentNode2>();

  internal ElementCollection2(DocumentContext4 context)
  {
    this.owner = context;
  }

  internal void LoadEntries(XmlElement parent)
  {
    foreach (XmlNode xmlNode in parent)
    {
      XmlElement xmlElement = xmlNode as XmlElement;
      if (xmlElement == null)
        continue;
      // A missing or empty name attribute throws, naming the offending element.
      string name = xmlElement.Attributes[StringTable5.Lookup(-844207309)] != null ? xmlElement.Attributes[StringTable5.Lookup(-844207309)].Value : null;
      if (string.IsNullOrEmpty(name))
        throw new ArgumentException(string.Format(StringTable5.Lookup(-844207161), xmlElement.Name));
      DocumentNode2 node = null;
      string localName = xmlElement.LocalName;
      if (localName == StringTable5.Lookup(-845082097)
          || localName == StringTable5.Lookup(-844220419)
          || localName == StringTable5.Lookup(-845079824)
          || localName == StringTable5.Lookup(-845081932)
          || localName == StringTable5.Lookup(-845081958))
      {
        node = OpacityElement.Create(xmlElement, this.owner);
      }
      else if (localName == StringTable5.Lookup(-845080025))
      {
        node = new ClipElement(xmlElement, this.owner);
      }
      else if (localName == StringTable5.Lookup(-844207635))
      {
        // A null matrix from bmhb rejects the element; otherwise its six values go to the
        // ChildElement in the order shown.
        AffineMatrix matrix = ChildElement.bmhb(xmlElement, this.owner);
        if (matrix == null)
          throw new ArgumentException(string.Format(StringTable5.Lookup(-844207161), name));
        node = new ChildElement(this.owner, matrix.ceyr(), matrix.ceys(), matrix.ceyt(), matrix.ceyu(), matrix.ceyv(), matrix.ceyw());
      }
      // Elements whose local name matches no branch leave node null and are skipped without error.
      if (node == null)
        continue;
      node.blvu(name);
      // Dictionary.Add throws ArgumentException on a repeated name, whether it came from another
      // child here or from AddEntry.
      this.entries.Add(name, node);
    }
  }

  internal bool TryGetEntry(string name, out DocumentNode2 node)
  {
    node = null;
    // An empty map returns false without a lookup; on a miss node stays null.
    return this.entries.Count != 0 && this.entries.TryGetValue(name, out node);
  }

  internal void AddEntry(string name, DocumentNode2 node)
  {
    this.entries.Add(name, node);
  }

  public IEnumerator<DocumentNode2> GetEnumerator()
  {
    return this.entries.Values.GetEnumerator();
  }

  IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
}
