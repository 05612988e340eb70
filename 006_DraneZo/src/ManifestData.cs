/*
 * Holds a manifest parsed from XML: rules, alias strings, one options object, blocks and formats.
 * Loading goes from an archive lookup to a stream, then to the first top-level node with the
 * expected name. That node is handed to ReadChildren, which routes each child to a setter by its
 * local name. The getters return the stored arrays themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

sealed class ManifestData
{
  private sve[] rules;
  private string[] aliases;
  private zjk options;
  private ConfigItem[] blocks;
  private NodeContentReader[] formats;

  internal sve[] GetRules()
  {
    return rules;
  }

  internal void SetRules(sve[] a)
  {
    rules = a;
  }

  internal string[] GetAliases()
  {
    return aliases;
  }

  internal void SetAliases(string[] a)
  {
    aliases = a;
  }

  internal zjk GetOptions()
  {
    return options;
  }

  internal void SetOptions(zjk a)
  {
    options = a;
  }

  internal ConfigItem[] GetBlocks()
  {
    return blocks;
  }

  internal void SetBlocks(ConfigItem[] a)
  {
    blocks = a;
  }

  internal NodeContentReader[] GetFormats()
  {
    return formats;
  }

  internal void SetFormats(NodeContentReader[] a)
  {
    formats = a;
  }

  /// <summary>
  /// Returns null when the lookup yields no header. Otherwise it parses the stream the header opens
  /// and disposes that stream afterwards.
  /// </summary>
  internal static ManifestData Load(ItemSequence a, string b, string[] c)
  {
    CipherHeader header = ChildParser.cemc(a, b, c);
    if (header == null)
      return (ManifestData) null;
    using (woh stream = header.bkwg())
      return ManifestData.Load((Stream) stream);
  }

  internal static ManifestData Load(Stream a)
  {
    XmlDocument xmlDocument = new XmlDocument();
    // With no resolver, XmlDocument does not fetch external DTDs or entities while loading.
    xmlDocument.XmlResolver = null;
    xmlDocument.Load(a);
    // Only the document's direct children are checked, and the first one whose local name matches
    // wins. If none matches, the result is null.
    IEnumerator enumerator = xmlDocument.ChildNodes.GetEnumerator();
    try
    {
      while (enumerator.MoveNext())
      {
        XmlNode node = (XmlNode) enumerator.Current;
        if (node.LocalName.Equals(StringTable5.Lookup(-844767457), StringComparison.OrdinalIgnoreCase))
          return ManifestData.Load(node);
      }
      return (ManifestData) null;
    }
    finally
    {
      if (enumerator is IDisposable disposable)
        disposable.Dispose();
    }
  }

  internal static ManifestData Load(XmlNode a)
  {
    ManifestData data = new ManifestData();
    ManifestData.ReadChildren(a, data);
    return data;
  }

  /// <summary>
  /// Rules and alias strings accumulate and are stored once at the end, so both arrays are non-null
  /// even when empty. Options, blocks and formats are set per matching child. A later duplicate
  /// therefore replaces an earlier one, and a missing child leaves its field null.
  /// </summary>
  private static void ReadChildren(XmlNode a, ManifestData b)
  {
    List<sve> sveList = new List<sve>();
    List<string> stringList = new List<string>();
    foreach (XmlNode childNode in a.ChildNodes)
    {
      if (childNode.LocalName.Equals(StringTable5.Lookup(-844731399), StringComparison.OrdinalIgnoreCase))
        sveList.Add(sve.eyzo(childNode));
      else if (childNode.LocalName.Equals(StringTable5.Lookup(-844455410), StringComparison.OrdinalIgnoreCase))
        stringList.Add(childNode.InnerText);
      else if (childNode.LocalName.Equals(StringTable5.Lookup(-844455359), StringComparison.OrdinalIgnoreCase))
      {
        b.SetOptions(zjk.gnsf(childNode));
      }
      else if (childNode.LocalName.Equals(StringTable5.Lookup(-844181835), StringComparison.OrdinalIgnoreCase))
      {
        // Every child node becomes a block, whatever its node type.
        ConfigItem[] sriArray = new ConfigItem[childNode.ChildNodes.Count];
        for (int index = 0; index < childNode.ChildNodes.Count; ++index)
          sriArray[index] = ConfigItem.exsm(childNode.ChildNodes[index]);
        b.SetBlocks(sriArray);
      }
      else if (childNode.LocalName.Equals(StringTable5.Lookup(-844363481), StringComparison.OrdinalIgnoreCase))
      {
        b.SetFormats(ChildParser.cemp(childNode.ChildNodes));
      }
    }
    b.SetRules(sveList.ToArray());
    b.SetAliases(stringList.ToArray());
  }
}
