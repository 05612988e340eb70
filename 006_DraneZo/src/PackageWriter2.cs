/*
 * Builds a tree of ResourceNode parts under an empty-named root and writes each leaf's stream to a
 * zip archive at that leaf's path. The two Add methods fill fixed parts before Save is called: one
 * holds constant ASCII text, the other a small indented UTF-8 XML document.
 */
using System.Collections.Generic;
using System.Xml;
internal sealed class PackageWriter2
{
  private readonly ResourceNode root = new ResourceNode(string.Empty, null);
  private readonly List<ProjectDocument> relationships = new List<ProjectDocument>();
  private Dictionary<string, ResourceNode> partsByPath = new Dictionary<string, ResourceNode>();
  internal PackageWriter2()
  {
  }
  public ResourceNode GetRootPart()
  {
    return this.root;
  }
  public List<ProjectDocument> GetRelationships()
  {
    return this.relationships;
  }
  /// <summary>
  /// Returns null for a path that is not in the dictionary, rather than throwing.
  /// </summary>
  public ResourceNode GetPart(string path)
  {
    if (partsByPath.TryGetValue(path, out var part))
    {
      return part;
    }

    return null;
  }
  public void Save(System.IO.Stream output)
  {
    ZipWriter zip = new ZipWriter(output);
    List<ResourceNode> leaves = new List<ResourceNode>();
    root.CollectLeaves(leaves);
    foreach (var leaf in leaves)
    {
      // Writing leaves a MemoryStream positioned at its end, so each stream is rewound before it
      // is added as an entry.
      leaf.GetStream().Seek(0L, System.IO.SeekOrigin.Begin);
      zip.AddEntry(leaf.GetPath(), leaf.GetStream());
    }

    // Finish is called only after every leaf has been added.
    zip.Finish();
  }
  internal void AddDefaultContentTypes()
  {
    this.GetRootPart().GetOrCreateNode(StringDecoder2.GetString(1580670401)).SetStream(new System.IO.MemoryStream(System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580670422))));
  }
  internal void AddCorePropertiesPart()
  {
    // The part gets a fresh MemoryStream, so any content it held before is replaced.
    var part = this.GetRootPart().GetOrCreateNode(StringDecoder2.GetString(1580670459));
    part.SetStream(new System.IO.MemoryStream());
    System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(part.GetStream(), System.Text.Encoding.UTF8);
    writer.Formatting = System.Xml.Formatting.Indented;
    writer.WriteStartDocument();
    writer.WriteStartElement(StringDecoder2.GetString(1580670366), StringDecoder2.GetString(1580670382));
    writer.WriteAttributeString(StringDecoder2.GetString(1580670036), StringDecoder2.GetString(1580670058));
    writer.WriteStartElement(StringDecoder2.GetString(1580670076));
    writer.WriteStartElement(StringDecoder2.GetString(1580669964));
    writer.WriteAttributeString(StringDecoder2.GetString(1580669981), StringDecoder2.GetString(1580669997));
    writer.WriteAttributeString(StringDecoder2.GetString(1580670010), StringDecoder2.GetString(1580670149));
    writer.WriteEndElement();
    writer.WriteEndElement();
    writer.WriteEndElement();
    writer.WriteEndDocument();
    // The writer is flushed but not closed, which keeps the part's stream open for Save to read
    // later.
    writer.Flush();
  }
}
