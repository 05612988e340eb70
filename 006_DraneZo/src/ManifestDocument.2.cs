/*
 * Loads an XML manifest from a ManifestSource into a list of attachment items, a list of resource
 * names, a list of version links and a DocumentMetadata, and can write them back into the source's
 * stream. The constructor keeps the stream bound through Subscriptions.StreamBindings while it
 * parses. It hands each recognised element found under "header" to a reader method, which loops
 * over its own children and skips unknown ones. FindMainItem and GetGroupedItems query the parsed
 * lists. Save replaces the source's stream with a new MemoryStream before writing to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class ManifestDocument
{
  /// <summary>
  /// May be null, in which case nothing is parsed and baseLink stays null.
  /// </summary>
  private ManifestSource source;
  /// <summary>
  /// Built from source.eidj() and used to resolve each attachment's path attribute.
  /// </summary>
  private Hyperlink2 baseLink;
  /// <summary>
  /// Attachment items, in document order across all attachments sections.
  /// </summary>
  private readonly List<ManifestDocument.ManifestItem> items = new List<ManifestDocument.ManifestItem>();
  /// <summary>
  /// Values of the xfdf-full attribute on resource elements, in document order; GetGroupedItems
  /// uses them to pick items.
  /// </summary>
  private readonly List<string> names = new List<string>();
  private readonly List<ManifestDocument.ManifestLink> links = new List<ManifestDocument.ManifestLink>();
  /// <summary>
  /// Starts empty and is replaced on each xml-encoding element, so only the last such section is
  /// kept.
  /// </summary>
  private DocumentMetadata metadata = new DocumentMetadata();

  public ManifestDocument(ManifestSource source, CreationContext context)
  {
    if (source != null)
      this.baseLink = new Hyperlink2(source.eidj(), Constants.avkm.Href);
    this.source = source;
    // With no source or no stream from gsnk, the lists stay empty and the metadata stays default.
    if (this.source == null || this.source.gsnk() == null)
      return;
    // The using block disposes the binding once parsing ends, even if a reader throws.
    using (Subscriptions.StreamBindings.BindStreamWithFlag(context.ActiveDocument, context, this.source.gsnk(), true))
    {
      XmlAttributeReader reader = new XmlAttributeReader(this.source.gsnk());
      // Each pass handles one element found by MoveToNamedElement("header"), and the loop ends
      // when it returns false.
      while (reader.MoveToNamedElement("header"))
      {
        // Repeated attachments, form or pdf-version sections add to their lists: two attachments
        // sections holding 2 and 3 attachments give 5 items.
        switch (reader.GetLocalName())
        {
          case "attachments":
            this.ReadAttachments(reader);
            continue;
          case "form":
            this.ReadForm(reader);
            continue;
          case "pdf-version":
            this.ReadVersions(reader);
            continue;
          case "xml-encoding":
            this.ReadMetadata(reader);
            continue;
          default:
            // Skipping the whole unknown element keeps its inner elements from being read as
            // header entries.
            reader.SkipElement();
            continue;
        }
      }
    }
  }

  internal List<ManifestDocument.ManifestItem> GetItems() => this.items;

  internal List<string> GetNames() => this.names;

  internal List<ManifestDocument.ManifestLink> GetLinks() => this.links;

  internal DocumentMetadata GetMetadata() => this.metadata;

  internal ManifestSource GetSourceFile() => this.source;

  internal void SetSourceFile(ManifestSource value) => this.source = value;

  private void ReadAttachments(XmlAttributeReader reader)
  {
    while (reader.MoveToNamedElement("attachments"))
    {
      if (reader.GetLocalName() == "attachment")
      {
        // Attribute mapping is id to name, path to href, description to category and name to role.
        // A missing attribute leaves that field null, and the item is added anyway.
        ManifestDocument.ManifestItem item = new ManifestDocument.ManifestItem();
        while (reader.MoveToNextNonNamespaceAttribute())
        {
          switch (reader.GetLocalName())
          {
            case "id":
              item.SetName(reader.GetValue());
              continue;
            case "path":
              // baseLink is always set here, because parsing only runs when source is non-null.
              item.SetHref(new Hyperlink2(reader.GetValue(), this.baseLink.Href));
              continue;
            case "description":
              item.SetCategory(reader.GetValue());
              continue;
            case "name":
              item.SetRole(reader.GetValue());
              continue;
            default:
              continue;
          }
        }
        this.items.Add(item);
      }
      else
        reader.SkipElement();
    }
  }

  private void ReadMetadata(XmlAttributeReader reader)
  {
    // Resetting means values from an earlier xml-encoding section are not carried over.
    this.metadata = new DocumentMetadata();
    while (reader.MoveToNamedElement("xml-encoding"))
    {
      switch (reader.GetLocalName())
      {
        case "copyright":
          this.metadata.dkrj(reader.ReadText());
          continue;
        case "encoding-declaration":
          this.metadata.dkrn(reader.ReadText());
          continue;
        case "header-comment":
          this.metadata.dkrp(reader.ReadText());
          continue;
        case "indentation":
          this.metadata.dkrr(reader.ReadText());
          continue;
        case "new-line":
          // The attributes are read first and then the element text; is-switch-on becomes the
          // name, new-line-symbol the description and the text the uri.
          ItemInfo newLineInfo = new ItemInfo();
          while (reader.MoveToNextNonNamespaceAttribute())
          {
            switch (reader.GetLocalName())
            {
              case "is-switch-on":
                newLineInfo.SetName(reader.GetValue());
                continue;
              case "new-line-symbol":
                newLineInfo.SetDescription(reader.GetValue());
                continue;
              default:
                continue;
            }
          }
          newLineInfo.SetUri(reader.ReadText());
          this.metadata.dkrl(newLineInfo);
          continue;
        case "new-line-symbol":
          // Uses the same mapping as new-line, but entries are appended to the dkrs list, so
          // several are kept in document order.
          ItemInfo symbolInfo = new ItemInfo();
          while (reader.MoveToNextNonNamespaceAttribute())
          {
            switch (reader.GetLocalName())
            {
              case "is-switch-on":
                symbolInfo.SetName(reader.GetValue());
                continue;
              case "new-line-symbol":
                symbolInfo.SetDescription(reader.GetValue());
                continue;
              default:
                continue;
            }
          }
          symbolInfo.SetUri(reader.ReadText());
          this.metadata.dkrs().Add(symbolInfo);
          continue;
        case "pdf-doc-remarks":
          this.metadata.dkru(reader.ReadText());
          continue;
        case "save-empty-values":
          this.metadata.dkrw(reader.ReadText());
          continue;
        case "save-invisible-form-elements":
          this.metadata.dkry(reader.ReadText());
          continue;
        case "save-original-metadata":
          this.metadata.dksa(reader.ReadText());
          continue;
        case "use-absolute-html-paths":
          this.metadata.dkse(reader.ReadText());
          continue;
        case "use-tag-values":
          this.metadata.dksg(reader.ReadText());
          continue;
        case "use-absolute-form-paths":
          this.metadata.dksi(reader.ReadText());
          continue;
        case "use-note-tooltips":
          this.metadata.dksk(reader.ReadText());
          continue;
        default:
          reader.SkipElement();
          continue;
      }
    }
  }

  private void ReadForm(XmlAttributeReader reader)
  {
    while (reader.MoveToNamedElement("form"))
    {
      if (reader.GetLocalName() == "resource")
      {
        // A resource without an xfdf-full attribute adds nothing to names.
        string str = null;
        while (reader.MoveToNextNonNamespaceAttribute())
        {
          if (reader.GetLocalName() == "xfdf-full")
            str = reader.GetValue();
        }
        if (str != null)
          this.names.Add(str);
      }
      else
        reader.SkipElement();
    }
  }

  private void ReadVersions(XmlAttributeReader reader)
  {
    while (reader.MoveToNamedElement("pdf-version"))
    {
      if (reader.GetLocalName() == "description")
      {
        // The name attribute becomes the id, path becomes the kind and style becomes the href.
        // Unlike attachment paths, these stay raw strings and are not resolved against baseLink.
        ManifestDocument.ManifestLink link = new ManifestDocument.ManifestLink();
        while (reader.MoveToNextNonNamespaceAttribute())
        {
          switch (reader.GetLocalName())
          {
            case "name":
              link.SetId(reader.GetValue());
              continue;
            case "path":
              link.SetKind(reader.GetValue());
              continue;
            case "style":
              link.SetHref(reader.GetValue());
              continue;
            default:
              continue;
          }
        }
        this.links.Add(link);
      }
      else
        reader.SkipElement();
    }
  }

  /// <summary>
  /// A role match of "1.6" in the first pass wins over any name match, even one earlier in the
  /// list. For items [A named "created", B with role "1.6"], B is returned. The comparisons ignore
  /// case, and null fields just fail to match.
  /// </summary>
  public ManifestDocument.ManifestItem FindMainItem()
  {
    foreach (ManifestDocument.ManifestItem item in this.items)
    {
      if (string.Equals(item.GetRole(), "1.6", StringComparison.OrdinalIgnoreCase))
        return item;
    }
    foreach (ManifestDocument.ManifestItem item in this.items)
    {
      if (string.Equals(item.GetName(), "created", StringComparison.OrdinalIgnoreCase))
        return item;
    }
    return null;
  }

  /// <summary>
  /// The result follows the order of names and takes the first item whose name matches exactly. A
  /// name with no item is dropped, and a repeated name repeats its item. With names ["x", "y", "x"]
  /// and only an item named x, the result is that item twice.
  /// </summary>
  public ManifestDocument.ManifestItem[] GetGroupedItems()
  {
    List<ManifestDocument.ManifestItem> itemList = new List<ManifestDocument.ManifestItem>();
    foreach (string str in this.names)
    {
      foreach (ManifestDocument.ManifestItem item in this.items)
      {
        if (item.GetName() == str)
        {
          itemList.Add(item);
          break;
        }
      }
    }
    return itemList.ToArray();
  }

  public void Save()
  {
    // The writer is built on whatever gsnk returns after this call, so it writes into the fresh
    // MemoryStream.
    this.GetSourceFile().gsnl(new MemoryStream());
    XmlTextWriter xmlTextWriter = new XmlTextWriter(this.GetSourceFile().gsnk(), Encoding.UTF8);
    xmlTextWriter.Formatting = Formatting.Indented;
    xmlTextWriter.WriteStartDocument();
    xmlTextWriter.WriteStartElement("xfdf", "http://ns.adobe.com/xfdf/");
    xmlTextWriter.WriteAttributeString("xmlns", "xfc", null, "http://ns.adobe.com/xfdf-transition/");
    xmlTextWriter.WriteAttributeString("xmlns", "xfa", null, "http://www.xfa.org/schema/xfa-data/1.0/");
    xmlTextWriter.WriteAttributeString("version", "1.0");
    xmlTextWriter.WriteAttributeString("space", "preserve");
    xmlTextWriter.WriteAttributeString("lang", "de-DE");
    // Each metadata value below is written only when it is non-null.
    xmlTextWriter.WriteStartElement("header");
    if (this.metadata.dkri() != null)
      xmlTextWriter.WriteElementString("xfa", "user", "http://www.pdfa.org/schemas/pdfa-xfa/2006/application/sets", this.metadata.dkri());
    if (this.metadata.dksd() != null)
    {
      xmlTextWriter.WriteStartElement("xfa", "copyright", "http://www.pdfa.org/schemas/pdfa-xfa/2006/application/sets");
      xmlTextWriter.WriteString(this.metadata.dksd());
      xmlTextWriter.WriteEndElement();
    }
    if (this.metadata.dkrz() != null)
    {
      xmlTextWriter.WriteStartElement("xfa", "xml-encoding", "http://www.pdfa.org/schemas/pdfa-xfa/2006/application/sets");
      xmlTextWriter.WriteAttributeString("name", "xmlns:xfa");
      xmlTextWriter.WriteString(this.metadata.dkrz());
      xmlTextWriter.WriteEndElement();
    }
    if (this.metadata.dkrm() != null)
    {
      xmlTextWriter.WriteStartElement("xfa", "encoding-declaration", "http://www.pdfa.org/schemas/pdfa-xfa/2006/application/sets");
      xmlTextWriter.WriteString(this.metadata.dkrm());
      xmlTextWriter.WriteEndElement();
    }
    if (this.metadata.dkro() != null)
    {
      xmlTextWriter.WriteStartElement("xfa", "header-comment", "http://www.pdfa.org/schemas/pdfa-xfa/2006/application/sets");
      xmlTextWriter.WriteString(this.metadata.dkro());
      xmlTextWriter.WriteEndElement();
    }
    if (this.metadata.dkrt() != null)
    {
      xmlTextWriter.WriteStartElement("xfa", "indentation", "http://www.pdfa.org/schemas/pdfa-xfa/2006/application/sets");
      xmlTextWriter.WriteString(this.metadata.dkrt());
      xmlTextWriter.WriteEndElement();
    }
    if (this.metadata.dksl() != null)
    {
      xmlTextWriter.WriteStartElement("definition");
      xmlTextWriter.WriteAttributeString("name", "use-note-tooltips");
      xmlTextWriter.WriteString(this.metadata.dksl());
      xmlTextWriter.WriteEndElement();
    }
    // The single dkrk entry and every dkrs entry are all written as new-line-symbol elements with
    // the same attribute layout.
    if (this.metadata.dkrk() != null)
    {
      xmlTextWriter.WriteStartElement("xfa", "new-line-symbol", "http://www.pdfa.org/schemas/pdfa-xfa/2006/application/sets");
      xmlTextWriter.WriteAttributeString("is-switch-on", this.metadata.dkrk().GetName());
      xmlTextWriter.WriteAttributeString("new-line-symbol", this.metadata.dkrk().GetDescription());
      xmlTextWriter.WriteString(this.metadata.dkrk().GetUri());
      xmlTextWriter.WriteEndElement();
    }
    foreach (ItemInfo info in this.metadata.dkrs())
    {
      xmlTextWriter.WriteStartElement("xfa", "new-line-symbol", "http://www.pdfa.org/schemas/pdfa-xfa/2006/application/sets");
      xmlTextWriter.WriteAttributeString("is-switch-on", info.GetName());
      xmlTextWriter.WriteAttributeString("new-line-symbol", info.GetDescription());
      xmlTextWriter.WriteString(info.GetUri());
      xmlTextWriter.WriteEndElement();
    }
    // Closes header, so attachments, form and pdf-version are written after it, directly under the
    // root.
    xmlTextWriter.WriteEndElement();
    xmlTextWriter.WriteStartElement("attachments");
    foreach (ManifestDocument.ManifestItem item in this.GetItems())
    {
      xmlTextWriter.WriteStartElement("attachment");
      xmlTextWriter.WriteAttributeString("id", item.GetName());
      // The path attribute is taken from the Href of the item's Hyperlink2.
      xmlTextWriter.WriteAttributeString("path", item.GetHref().Href);
      xmlTextWriter.WriteAttributeString("description", item.GetCategory());
      // Only the role is guarded by a null check before its attribute is written.
      if (item.GetRole() != null)
        xmlTextWriter.WriteAttributeString("name", item.GetRole());
      xmlTextWriter.WriteEndElement();
    }
    xmlTextWriter.WriteEndElement();
    xmlTextWriter.WriteStartElement("form");
    xmlTextWriter.WriteAttributeString("type", "xfdf-full");
    foreach (string name in this.GetNames())
    {
      xmlTextWriter.WriteStartElement("resource");
      xmlTextWriter.WriteAttributeString("xfdf-full", name);
      xmlTextWriter.WriteEndElement();
    }
    xmlTextWriter.WriteEndElement();
    xmlTextWriter.WriteStartElement("pdf-version");
    foreach (ManifestDocument.ManifestLink link in this.GetLinks())
    {
      xmlTextWriter.WriteStartElement("description");
      xmlTextWriter.WriteAttributeString("name", link.GetId());
      xmlTextWriter.WriteAttributeString("path", link.GetKind());
      xmlTextWriter.WriteAttributeString("style", link.GetHref());
      xmlTextWriter.WriteEndElement();
    }
    xmlTextWriter.WriteEndElement();
    xmlTextWriter.WriteEndElement();
    xmlTextWriter.WriteEndDocument();
    // The writer is flushed but not closed, so the stream returned by gsnk stays open for the
    // caller.
    xmlTextWriter.Flush();
  }

  /// <summary>
  /// Data holder for one attachment element; the constructor's attribute mapping decides which
  /// attribute fills each field.
  /// </summary>
  internal sealed class ManifestItem
  {
    private string name;
    private Hyperlink2 href;
    private string category;
    private string role;

    public string GetName() => this.name;

    public void SetName(string value) => this.name = value;

    public Hyperlink2 GetHref() => this.href;

    public void SetHref(Hyperlink2 value) => this.href = value;

    public string GetCategory() => this.category;

    public void SetCategory(string value) => this.category = value;

    public string GetRole() => this.role;

    public void SetRole(string value) => this.role = value;
  }

  /// <summary>
  /// Data holder for one description element under pdf-version, with all three values kept as plain
  /// strings.
  /// </summary>
  internal sealed class ManifestLink
  {
    private string id;
    private string kind;
    private string href;

    public string GetId() => this.id;

    public void SetId(string value) => this.id = value;

    public string GetKind() => this.kind;

    public void SetKind(string value) => this.kind = value;

    public string GetHref() => this.href;

    public void SetHref(string value) => this.href = value;
  }
}
