/*
 * Builds a style sheet of rules from XML. The stream overload loads the document and takes the
 * first top-level node whose local name matches a fixed string, ignoring case. Parse then collects
 * one StyleRule2 for each matching child. The sequence overload first locates an entry by name and
 * extensions, returning null when none exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class StyleSheet2
{
  private StyleRule2[] regions;

  internal StyleRule2[] GetRules()
  {
    StyleSheet2 master = this;
    return master.regions;
  }

  internal void SetRules(StyleRule2[] regions)
  {
    this.regions = regions;
  }

  internal static StyleSheet2 FindByName(ItemSequence sequence, String name, String[] extensions)
  {
    CipherHeader header = ChildParser.Find(sequence, name, extensions);
    if (header == null)
      return null;

    // The stream is disposed once parsing returns.
    using (ResourceStream s = header.OpenStream())
    {
      return FindByName(s);
    }
  }

  internal static StyleSheet2 FindByName(Stream stream)
  {
    XmlDocument doc = new XmlDocument();
    // With a null resolver, loading does not fetch external resources such as DTDs.
    doc.XmlResolver = null;
    doc.Load(stream);
    foreach (XmlNode node in doc.ChildNodes)
    {
      if (!node.LocalName.Equals(StringTable5.Lookup(-844111774), StringComparison.OrdinalIgnoreCase))
        continue;

      StyleSheet2 regions = Parse(node);

      return regions;
    }
    // Null when no top-level node matches.
    return null;
  }

  internal static StyleSheet2 Parse(XmlNode node)
  {
    StyleSheet2 styleSheet = new StyleSheet2();
    Load(node, styleSheet);
    return styleSheet;
  }

  private static void Load(XmlNode node, StyleSheet2 styleSheet)
  {
    List<StyleRule2> regions = new List<StyleRule2>();

    foreach (XmlNode childNode in node.ChildNodes)
    {
      if (!childNode.LocalName.Equals(StringTable5.Lookup(-844767457), StringComparison.OrdinalIgnoreCase))
        continue;

      regions.Add(StyleRule2.FromNode(childNode));
    }

    // Non-matching children are skipped; if none match, the rules array is empty rather than null.
    styleSheet.SetRules(regions.ToArray());
  }
}
