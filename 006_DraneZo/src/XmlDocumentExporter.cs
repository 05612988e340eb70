/*
 * Serializes a list of pages to indented UTF-8 XML. The output holds a root element with the page
 * count and a document id element, then each page as written by a per-page visitor. The visitor
 * emits page, image, font and text elements. Image and font bytes are gathered as named resources,
 * deduplicated through lists kept on the exporter. The resources are then written either as
 * separate files beside the XML or packed together with the XML into one archive. While visiting
 * text, neighbouring blocks are merged into one text element, and near-identical overlapping
 * blocks are dropped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Xml;
using System.Runtime;

#nullable disable
internal sealed class XmlDocumentExporter
{
  /// <summary>
  /// Set by each WriteXml call and written to directly by the nested visitor.
  /// </summary>
  private XmlTextWriter writer;
  /// <summary>
  /// These collections live as long as the exporter, so deduplication spans every page and every
  /// call on the same instance. Resource names are built from positions in these lists.
  /// </summary>
  private Dictionary<string, TextFont> fonts = new Dictionary<string, TextFont>();
  private List<SizedStream> images = new List<SizedStream>();
  private List<KeyedStream> fontStreams = new List<KeyedStream>();

  /// <summary>
  /// The XML content goes in first under entryName, then each resource under its own key, and
  /// finally ftop is given the output stream.
  /// </summary>
  private void WriteArchive(Stream output, string entryName, byte[] content, Dictionary<string, byte[]> resources)
  {
    ArchiveWriter2 archive = new ArchiveWriter2();
    archive.ftml(entryName, string.Empty, content);
    foreach (KeyValuePair<string, byte[]> keyValuePair in resources)
      archive.ftml(keyValuePair.Key, string.Empty, keyValuePair.Value);
    archive.ftop(output);
  }

  private void WriteXml(List<SizedItem> pages, string documentId, Stream output, out Dictionary<string, byte[]> resources)
  {
    resources = new Dictionary<string, byte[]>();
    this.writer = new XmlTextWriter(output, Encoding.UTF8);
    this.writer.Formatting = Formatting.Indented;
    int pageNumber = 0;
    this.writer.WriteStartDocument();
    this.writer.WriteStartElement(StringDecoder2.GetString(1580669762));
    this.writer.WriteAttributeString(StringDecoder2.GetString(1580669776), pages.Count.ToString());
    this.writer.WriteElementString(StringDecoder2.GetString(1580717654), documentId);
    // ShowGrid is set just below, so each page is laid out again before it is visited.
    TextLayoutSettings settings = new TextLayoutSettings();
    settings.SetShowGrid(true);
    settings.SetJustify(true);
    foreach (SizedItem page in pages)
    {
      // A fresh visitor per page resets the font, colour, text and link state at every page, while
      // the image and font lists on the owner stay shared.
      XmlDocumentExporter.XmlExportVisitor visitor = new XmlDocumentExporter.XmlExportVisitor(this, documentId);
      if (settings.GetShowGrid())
      {
        SizedItem layoutPage = new SizedItem(page.GetWidth(), page.GetHeight());
        // Page numbers are 1-based because of the pre-increment. The laid-out element is placed on
        // a blank page of the original size.
        ContainerNode8 container = AsyncDocumentLoader.LoadWithRetry(page, ++pageNumber, settings, 2, true);
        layoutPage.AddChild(container.GetElement());
        layoutPage.__n8434553e4cedd6c23429b2a2((NodeVisitor8) visitor);
      }
      else
      {
        page.__n8434553e4cedd6c23429b2a2((NodeVisitor8) visitor);
      }
      // Dictionary.Add throws on a repeated key. New images and fonts get the next 1-based index
      // in a list that only grows, which keeps their names distinct.
      foreach (KeyValuePair<string, byte[]> keyValuePair in visitor.Resources)
        resources.Add(keyValuePair.Key, keyValuePair.Value);
    }
    this.writer.WriteEndElement();
    this.writer.WriteEndDocument();
    this.writer.Flush();
  }

  public void SaveDocumentToFile(List<SizedItem> pages, string path, string documentId)
  {
    using (FileStream stream = new FileStream(path, FileMode.Create))
    {
      Dictionary<string, byte[]> resources;
      this.WriteXml(pages, documentId, (Stream) stream, out resources);
      // Resource files go to a location built from the XML file's directory plus a fixed string,
      // normalised by Environment2, with each file named by its resource key. They are written
      // while the XML stream is still open.
      string folder = Environment2.NormalizeSeparators(Path.GetDirectoryName(path) + StringDecoder2.GetString(1580711810));
      foreach (KeyValuePair<string, byte[]> keyValuePair in resources)
      {
        using (FileStream fileStream = new FileStream(folder + keyValuePair.Key, FileMode.Create))
          fileStream.Write(keyValuePair.Value, 0, keyValuePair.Value.Length);
      }
    }
  }

  public void WriteDocumentArchive(List<SizedItem> pages, Stream output, string documentId)
  {
    // The XML is buffered in memory so its bytes can be stored as an archive entry named
    // documentId plus a fixed suffix.
    using (MemoryStream buffer = new MemoryStream())
    {
      Dictionary<string, byte[]> resources;
      this.WriteXml(pages, documentId, (Stream) buffer, out resources);
      this.WriteArchive(output, documentId + StringDecoder2.GetString(1580669796), UtilityHelpers.ReadAllBytes((Stream) buffer), resources);
    }
  }

  private sealed class XmlExportVisitor : NodeVisitor8
  {
    private TextFont currentFont;
    /// <summary>
    /// Starting values for the colour and the previous-block bounds, so the first text block always
    /// opens a font element.
    /// </summary>
    private ColorValue9 currentColor = ColorValue9.ggdg;
    private RectangleF lastBounds = RectangleF.Empty;
    private StringBuilder pendingText = new StringBuilder();
    private RectangleF textBounds = RectangleF.Empty;
    private bool fontElementOpen;
    private bool hasPendingText;
    /// <summary>
    /// The border of the last text block. FlushText emits it as a link element after the text and
    /// then clears it.
    /// </summary>
    private ElementKey pendingLink;
    private string documentId;
    public Dictionary<string, byte[]> Resources = new Dictionary<string, byte[]>();
    private XmlDocumentExporter owner;

    public XmlExportVisitor(XmlDocumentExporter owner, string documentId)
    {
      this.owner = owner;
      this.documentId = documentId;
    }

    public override void VisitHk(EditableImage picture)
    {
      // Pending text is flushed first so that elements appear in the order they were visited.
      if (this.hasPendingText)
        this.FlushText();
      this.owner.writer.WriteStartElement(StringDecoder2.GetString(1580669134));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580719855), FormatNumber(picture.GetLocation().X));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580719866), FormatNumber(picture.GetLocation().Y));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580724628), FormatNumber(picture.GetSize().Width));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580725828), FormatNumber(picture.GetSize().Height));
      // The entry pairs the image size with its bytes; EqualsSized compares it against images
      // already stored.
      SizedStream entry = new SizedStream(picture.GetSize(), (Stream) new MemoryStream(picture.GetBytes()));
      bool found = false;
      int index = 0;
      while (index < this.owner.images.Count)
      {
        if (this.owner.images[index].EqualsSized(entry))
        {
          found = true;
          break;
        }
        ++index;
      }
      string extension = StringDecoder2.GetString(1580697593);
      if (picture.GetFormatKind() == ImageKind2.Jpeg)
        extension = StringDecoder2.GetString(1580727223);
      // After the loop, index is the match position, or Count when there is no match; the
      // increment makes it 1-based. With two images stored, a new one gets number 3.
      string fileName = string.Format(StringDecoder2.GetString(1580669120), (object) this.documentId, (object) (++index), (object) extension);
      if (!found)
      {
        this.Resources.Add(fileName, picture.GetBytes());
        this.owner.images.Add(entry);
      }
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580717636), Path.GetFileName(fileName));
      this.owner.writer.WriteEndElement();
    }

    /// <summary>
    /// This element stays open until LeaveEos, so all of the page's output nests inside it.
    /// </summary>
    public override void EnterEos(SizedItem page)
    {
      this.owner.writer.WriteStartElement(StringDecoder2.GetString(1580719449));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580724628), FormatNumber(page.GetWidth()));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580725828), FormatNumber(page.GetHeight()));
    }

    public override void LeaveEos(SizedItem page)
    {
      // Closing order is pending text, then any open font element, then the page, which keeps text
      // inside font inside page.
      if (this.hasPendingText)
        this.FlushText();
      if (this.fontElementOpen)
        this.owner.writer.WriteEndElement();
      this.owner.writer.WriteEndElement();
    }

    /// <summary>
    /// Rounds to three decimals and formats with the invariant culture, so the decimal separator is
    /// always a dot; 12.34567 becomes "12.346".
    /// </summary>
    private static string FormatNumber(float value)
    {
      return ((float) Math.Round((double) value, 3)).ToString((IFormatProvider) CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// b is moved onto a's vertical span so that only horizontal overlap counts; the result is 0
    /// when the two do not overlap horizontally.
    /// </summary>
    private float HorizontalOverlap(RectangleF a, RectangleF b)
    {
      return RectangleF.Intersect(a, new RectangleF(b.X, a.Y, b.Width, a.Height)).Width;
    }

    public override void VisitZkg(TextBlock2 block)
    {
      if (!this.owner.fonts.ContainsKey(block.GetFont().GetFontName()))
        this.owner.fonts.Add(block.GetFont().GetFontName(), block.GetFont());
      StringBuilder escaped = new StringBuilder();
      int visibleCount = 0;
      string source = block.GetText();
      // Counts characters other than space, CR and LF, and escapes &, < and > because FlushText
      // writes the text with WriteRaw.
      for (int index = 0; index < source.Length; ++index)
      {
        char ch = source[index];
        if (ch != ' ' && ch != '\r' && ch != '\n')
          ++visibleCount;
        if (ch == '&')
          escaped.Append(StringDecoder2.GetString(1580669167));
        else if (ch == '<')
          escaped.Append(StringDecoder2.GetString(1580669155));
        else if (ch == '>')
          escaped.Append(StringDecoder2.GetString(1580669172));
        else
          escaped.Append(ch);
      }
      // Blocks made only of spaces and line breaks produce no output.
      if (visibleCount == 0)
        return;
      float spaceWidth = block.GetFont().GetCharWidth(' ');
      // When the font reports no width for a space, half the width of 'A' is used as the unit for
      // the gap tests.
      if (spaceWidth == 0f)
        spaceWidth = block.GetFont().GetCharWidth('A') * 0.5f;
      bool fontChanged = false;
      // A change in name, size, style or colour (GetTransform) starts a new font element.
      if (this.currentFont == null || this.currentFont.GetFontName() != block.GetFont().GetFontName() || this.currentFont.GetSize() != block.GetFont().GetSize() || this.currentFont.GetStyle() != block.GetFont().GetStyle() || this.currentColor != block.GetTransform())
      {
        fontChanged = true;
        this.currentFont = block.GetFont();
        this.currentColor = block.GetTransform();
      }
      bool duplicate = false;
      RectangleF bounds = new RectangleF(block.GetLocation(), block.GetSize());
      RectangleF overlap = RectangleF.Intersect(bounds, this.lastBounds);
      // Only blocks whose overlap with the previous block covers more than half their own area are
      // checked. They count as duplicates when their text matches the pending text with spaces
      // ignored, so "A B" matches "AB".
      if (!overlap.IsEmpty && overlap.Width * overlap.Height > 0.5f * bounds.Width * bounds.Height)
      {
        string current = escaped.ToString();
        string previous = this.pendingText.ToString();
        int currentIndex = 0;
        int previousIndex = 0;
        while (currentIndex < current.Length && previousIndex < this.pendingText.Length)
        {
          if (current[currentIndex] == ' ')
          {
            ++currentIndex;
          }
          else if (previous[previousIndex] == ' ')
          {
            ++previousIndex;
          }
          else
          {
            if (current[currentIndex] != previous[previousIndex])
              break;
            ++currentIndex;
            ++previousIndex;
          }
        }
        duplicate = currentIndex == current.Length && previousIndex == previous.Length;
      }
      double gap = bounds.Left - this.lastBounds.Right;
      bool join = false;
      bool addSpace = false;
      float overlapWidth = this.HorizontalOverlap(bounds, this.lastBounds);
      bool sameLine = (this.lastBounds.Top <= bounds.Top && this.lastBounds.Bottom >= bounds.Top || bounds.Top <= this.lastBounds.Top && bounds.Bottom >= this.lastBounds.Top) && overlapWidth > 0f;
      // On the same Y with a gap between -spaceWidth and 0.75*spaceWidth, the block is joined
      // directly. Otherwise, on vertically overlapping lines, a gap below 2.4*spaceWidth also
      // joins it, and a space is inserted when the gap reaches 0.75*spaceWidth. With spaceWidth 4,
      // a gap of 2 joins directly and a gap of 5 joins with a space. A font change always prevents
      // joining.
      if (block.GetLocation().Y == this.lastBounds.Y && gap > -spaceWidth && gap < 0.75 * spaceWidth)
      {
        if (!fontChanged)
          join = true;
      }
      else if (sameLine && gap > -spaceWidth && gap < 2.4 * spaceWidth)
      {
        if (!fontChanged)
          join = true;
        if (gap >= 0.75 * spaceWidth)
          addSpace = true;
      }
      join &= block.GetBorder() == null && this.pendingLink == null;
      duplicate &= block.GetBorder() == null && this.pendingLink == null;
      if (join)
        bounds = RectangleF.Union(this.lastBounds, bounds);
      if (!join)
      {
        // A duplicate discards the pending text unwritten and the new block takes its place;
        // otherwise the pending run is written out.
        if (duplicate)
          this.hasPendingText = false;
        else if (this.hasPendingText)
          this.FlushText();
      }
      // Joining is impossible when the font changed, so by this point the earlier run has already
      // been written inside the old font element.
      if (fontChanged)
      {
        if (this.fontElementOpen)
          this.owner.writer.WriteEndElement();
        this.owner.writer.WriteStartElement(StringDecoder2.GetString(1580697201));
        this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580717151), FormatNumber(this.currentFont.GetSize()));
        this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580669065), this.currentFont.GetFont().fuyr());
        if (this.currentColor != ColorValue9.Black)
        {
          // The ARGB value is formatted and its first two characters are dropped before it is
          // inserted into the attribute's format.
          int argb = this.currentColor.ToArgbInt();
          this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580696711), string.Format(StringDecoder2.GetString(1580669058), (object) argb.ToString(StringDecoder2.GetString(1580669079)).Substring(2)));
        }
        // Style bit 2 and style bit 1 each add their own attribute.
        if (((int) this.currentFont.GetStyle() & 2) == 2)
          this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580697696), StringDecoder2.GetString(1580669102));
        if (((int) this.currentFont.GetStyle() & 1) == 1)
          this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580697670), StringDecoder2.GetString(1580669102));
        // Fonts are deduplicated the same way as images, and the font stream is opened again to
        // read the bytes only for a new font.
        KeyedStream key = new KeyedStream(this.currentFont.GetFont().fvax().__nca85de61dbd5f0b7cc04b3a5(), this.currentFont.GetFontName());
        bool found = false;
        int index = 0;
        while (index < this.owner.fontStreams.Count)
        {
          if (this.owner.fontStreams[index].IsKeyEqual(key))
          {
            found = true;
            break;
          }
          ++index;
        }
        string fileName = string.Format(StringDecoder2.GetString(1580669091), (object) this.documentId, (object) (++index));
        if (!found)
        {
          using (Stream stream = this.currentFont.GetFont().fvax().__nca85de61dbd5f0b7cc04b3a5())
          {
            byte[] content = UtilityHelpers.ReadAllBytes(stream);
            this.Resources.Add(fileName, content);
          }
          this.owner.fontStreams.Add(key);
        }
        this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580717636), Path.GetFileName(fileName));
        this.fontElementOpen = true;
      }
      // A new run starts here: the previous text buffer and bounds are cleared.
      if (!this.hasPendingText)
      {
        this.pendingText.Remove(0, this.pendingText.Length);
        this.textBounds = RectangleF.Empty;
      }
      if (addSpace)
        this.pendingText.Append(' ');
      this.pendingText.Append(escaped);
      this.hasPendingText = true;
      // When the block is joined, bounds already holds the union, so textBounds covers the whole
      // run.
      this.lastBounds = this.textBounds = bounds;
      this.pendingLink = block.GetBorder();
    }

    /// <summary>
    /// Writes the pending run as one text element with its bounds and raw escaped text, using
    /// absolute widths. If a link is pending, it is written next as its own element with its bounds
    /// and destination name, and then cleared.
    /// </summary>
    private void FlushText()
    {
      this.owner.writer.WriteStartElement(StringDecoder2.GetString(1580669769));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580719855), FormatNumber(this.textBounds.X));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580719866), FormatNumber(this.textBounds.Y));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580724628), FormatNumber(Math.Abs(this.textBounds.Width)));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580725828), FormatNumber(this.textBounds.Height));
      this.owner.writer.WriteRaw(this.pendingText.ToString());
      this.owner.writer.WriteEndElement();
      this.hasPendingText = false;
      if (this.pendingLink == null)
        return;
      this.owner.writer.WriteStartElement(StringDecoder2.GetString(1580664554));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580719855), FormatNumber(this.pendingLink.GetBounds().X));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580719866), FormatNumber(this.pendingLink.GetBounds().Y));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580724628), FormatNumber(Math.Abs(this.pendingLink.GetBounds().Width)));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580725828), FormatNumber(this.pendingLink.GetBounds().Height));
      this.owner.writer.WriteAttributeString(StringDecoder2.GetString(1580670134), this.pendingLink.GetDestinationName());
      this.owner.writer.WriteEndElement();
      this.pendingLink = (ElementKey) null;
    }
  }
}
