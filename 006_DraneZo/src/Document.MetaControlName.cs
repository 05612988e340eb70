/// <summary>
/// Converts a list of pages into an indented UTF-8 XML document rooted at MetaControl, plus named
/// binary resources for the images and fonts it refers to. WriteDocument opens the shared writer,
/// flattens each page through BatchDispatcher.ExecuteWithRetry and walks it with a fresh
/// ExportVisitor. The visitor writes Page, Paragraph, Line, Hyperlink and Image elements through
/// that writer and collects the bytes of newly seen resources. Images and fonts are deduplicated
/// through lists on the exporter, which persist across calls on one instance. ExportToFile saves
/// the resources as files beside the XML, while ExportToStream packs the XML and resources together
/// via WritePackage.
/// </summary>
internal sealed class XmlExporter
{
    /// <summary>
    /// Adds the XML bytes first under resourceName, then each resource under its own key, each with
    /// an empty second value, and saves the whole sequence to argStream.
    /// </summary>
    private void WritePackage(System.IO.Stream argStream, string resourceName, byte[] resourceBuffer, System.Collections.Generic.Dictionary<string, byte[]> documentResources)
    {
        ItemSequence sequence = new ItemSequence();
        sequence.AddEntry(resourceName, string.Empty, resourceBuffer);
        foreach (System.Collections.Generic.KeyValuePair<string, byte[]> kvp in documentResources)
        {
            sequence.AddEntry(kvp.Key, string.Empty, kvp.Value);
        }
        sequence.Save(argStream);
    }

    /// <summary>
    /// Set by each WriteDocument call; visitors write through it via their owner reference while
    /// the MetaControl element is open.
    /// </summary>
    private System.Xml.XmlTextWriter writer;
    /// <summary>
    /// Keyed by font name, so only the first font seen under a name is kept.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, StyledFont> fonts = new System.Collections.Generic.Dictionary<string, StyledFont>();
    /// <summary>
    /// Images already stored; a new image is compared with each entry by IsSameAs, and the matching
    /// position numbers its resource name.
    /// </summary>
    private System.Collections.Generic.List<ImageResource2> images = new System.Collections.Generic.List<ImageResource2>();
    /// <summary>
    /// Plays the same role for fonts, compared by IsEquivalentTo; the key streams added here stay
    /// open.
    /// </summary>
    private System.Collections.Generic.List<KeyedStream> fontSources = new System.Collections.Generic.List<KeyedStream>();

    private void WriteDocument(
      System.Collections.Generic.List<ResizableBox> pages,
      string outputPath,
      System.IO.Stream outStream,
      out System.Collections.Generic.Dictionary<string, byte[]> documentResources)
    {
        // Dictionary.Add throws on a repeated key; resource names come from counters that grow
        // with the image and font lists, so each stored name is new.
        documentResources = new System.Collections.Generic.Dictionary<string, byte[]>();
        this.writer = new System.Xml.XmlTextWriter(outStream, System.Text.Encoding.UTF8);
        this.writer.Formatting = System.Xml.Formatting.Indented;
        this.writer.WriteStartDocument();
        this.writer.WriteStartElement("MetaControl");
        this.writer.WriteAttributeString("pageCount", pages.Count.ToString());
        this.writer.WriteElementString("sourceName", outputPath);
        ExportOptions2 argParams = new ExportOptions2();
        argParams.SetFlattenContent(true);
        argParams.SetEmbedResources(true);
        int pageIndex = 0;
        foreach (ResizableBox argPage in pages)
        {
            // A new visitor per page resets the current font, colour, open paragraph and pending
            // line, so the first visible text on each page opens a Paragraph.
            XmlExporter.ExportVisitor visitor = new XmlExporter.ExportVisitor(this, outputPath);
            if (argParams.GetFlattenContent())
            {
                // An empty box of the page's size carries the shape from ExecuteWithRetry;
                // pageIndex is pre-incremented, so pages are numbered from 1.
                ResizableBox flattened = new ResizableBox(argPage.GetWidth(), argPage.GetHeight());
                LayoutNode2 shape = BatchDispatcher.ExecuteWithRetry(argPage, ++pageIndex, argParams, 2, true);
                flattened.SetShape(shape.GetShape());
                flattened.Accept((ElementVisitor)visitor);
            }
            else
            {
                argPage.Accept((ElementVisitor)visitor);
            }
            // Only resources first stored on this page are in visitor.entries.
            foreach (System.Collections.Generic.KeyValuePair<string, byte[]> entry in visitor.entries)
                documentResources.Add(entry.Key, entry.Value);
        }
        // Closes MetaControl and flushes, so all XML has reached outStream before the caller reads
        // or closes it.
        this.writer.WriteEndElement();
        this.writer.WriteEndDocument();
        this.writer.Flush();
    }

    public void ExportToFile(
      System.Collections.Generic.List<ResizableBox> pages,
      string path,
      string filePart)
    {
        System.Collections.Generic.Dictionary<string, byte[]> documentResources;
        using (System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create))
        {
            this.WriteDocument(pages, filePart, fileStream, out documentResources);
            // Each resource becomes a file in the XML file's directory named by its key, e.g.
            // filePart "doc" gives "doc_image10" and "doc_font1.ttf".
            string directory = PlatformHelper.NormalizeSlashes(System.IO.Path.GetDirectoryName(path) + "/");
            foreach (System.Collections.Generic.KeyValuePair<string, byte[]> entry in documentResources)
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(directory + entry.Key, System.IO.FileMode.Create))
                    fs.Write(entry.Value, 0, entry.Value.Length);
            }
        }
    }

    public void ExportToStream(
      System.Collections.Generic.List<ResizableBox> pages,
      System.IO.Stream zipStream,
      string filePart)
    {
        System.Collections.Generic.Dictionary<string, byte[]> argResources;
        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            this.WriteDocument(pages, filePart, memoryStream, out argResources);
            // The XML is stored under filePart + ".xml" in the same package as the resources.
            this.WritePackage(zipStream, filePart + ".xml", StreamCopier.ReadAllBytes(memoryStream), argResources);
        }
    }

    /// <summary>
    /// Buffers consecutive text pieces into one Line, groups lines under a Paragraph for each run
    /// of font, size, style and colour, and records resource bytes in entries.
    /// </summary>
    private sealed class ExportVisitor : ElementVisitor
    {
        /// <summary>
        /// Font and colour of the open Paragraph; a piece differing in name, size, style or colour
        /// starts a new one.
        /// </summary>
        private StyledFont currentFont;
        private ColorValue6 currentColor = ColorValue6.Empty;
        private bool paragraphOpen;
        /// <summary>
        /// True while lineText holds text that FlushLine has not yet written.
        /// </summary>
        private bool linePending;
        /// <summary>
        /// Link of the last text piece, written as a Hyperlink after its line; any link prevents
        /// joining.
        /// </summary>
        private ActionReader pendingLink;
        /// <summary>
        /// Bounds of the last text piece, widened by union when pieces join; used for the gap, row
        /// and duplicate tests.
        /// </summary>
        private System.Drawing.RectangleF lastBounds = System.Drawing.RectangleF.Empty;
        private System.Text.StringBuilder lineText = new System.Text.StringBuilder();
        private System.Drawing.RectangleF lineBounds = System.Drawing.RectangleF.Empty;
        private string filePrefix;
        private XmlExporter owner;

        /// <summary>
        /// Resources first stored while visiting this page, keyed by resource name.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, byte[]> entries = new System.Collections.Generic.Dictionary<string, byte[]>();

        public ExportVisitor(XmlExporter owner, string filePrefix)
        {
            this.owner = owner;
            this.filePrefix = filePrefix;
        }

        public override void VisitImage(ImageElement5 image)
        {
            // A buffered line is written before the image so text order is kept; the Image element
            // nests in the open Paragraph, if any.
            if (this.linePending)
                this.FlushLine();
            this.owner.writer.WriteStartElement("Image");
            this.owner.writer.WriteAttributeString("left", FormatNumber(image.GetLocation().X));
            this.owner.writer.WriteAttributeString("top", FormatNumber(image.GetLocation().Y));
            this.owner.writer.WriteAttributeString("width", FormatNumber(image.GetSize().Width));
            this.owner.writer.WriteAttributeString("height", FormatNumber(image.GetSize().Height));
            ImageResource2 newImage = new ImageResource2(image.GetSize(), new System.IO.MemoryStream(image.GetBytes()));
            bool found = false;
            int i;
            // On a match i holds the matching position; otherwise the loop ends with i equal to
            // the list count.
            for (i = 0; i < this.owner.images.Count; ++i)
            {
                ImageResource2 existing = this.owner.images[i];
                if (existing.IsSameAs(newImage))
                {
                    found = true;
                    break;
                }
            }
            // Suffix "1" marks a Jpeg image, "0" any other kind.
            string suffix = "0";
            if (image.GetImageInfo() == ImageKind.Jpeg)
                suffix = "1";
            // The pre-increment numbers from 1: a new non-Jpeg image with two already stored
            // becomes prefix_image30, and a match at position 0 reuses prefix_image10.
            string imageName = string.Format("{0}_image{1}{2}", this.filePrefix, ++i, suffix);
            // Bytes are stored only for a new image; a repeat refers to the earlier name.
            if (!found)
            {
                this.entries.Add(imageName, image.GetBytes());
                this.owner.images.Add(newImage);
            }
            this.owner.writer.WriteAttributeString("src", System.IO.Path.GetFileName(imageName));
            this.owner.writer.WriteEndElement();
        }

        public override void VisitPageStart(ResizableBox page)
        {
            this.owner.writer.WriteStartElement("Page");
            this.owner.writer.WriteAttributeString("width", FormatNumber(page.GetWidth()));
            this.owner.writer.WriteAttributeString("height", FormatNumber(page.GetHeight()));
        }

        public override void VisitPageEnd(ResizableBox page)
        {
            // Writes any buffered line, then closes the Paragraph and the Page in nesting order.
            if (this.linePending)
                this.FlushLine();
            if (this.paragraphOpen)
                this.owner.writer.WriteEndElement();
            this.owner.writer.WriteEndElement();
        }

        /// <summary>
        /// Rounds to three decimals in the invariant culture, so 12.34567 becomes "12.346" whatever
        /// the system locale.
        /// </summary>
        private static string FormatNumber(float value)
        {
            return ((float)System.Math.Round((double)value, 3)).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Moves second into first's vertical band so only horizontal extents count; first spanning
        /// x 0 to 10 and second 8 to 20 give 2, disjoint spans give 0.
        /// </summary>
        private float HorizontalOverlap(System.Drawing.RectangleF first, System.Drawing.RectangleF second)
        {
            return System.Drawing.RectangleF.Intersect(first, new System.Drawing.RectangleF(second.X, first.Y, second.Width, first.Height)).Width;
        }

        public override void VisitText(TextElement text)
        {
            bool styleChanged = false;
            // A later font with the same name does not replace the first.
            if (!this.owner.fonts.ContainsKey(text.GetFont().FontName()))
                this.owner.fonts.Add(text.GetFont().FontName(), text.GetFont());
            System.Text.StringBuilder escaped = new System.Text.StringBuilder();
            // Counts characters other than line breaks and spaces; a piece with none returns
            // before any line or paragraph state changes.
            int visibleCount = 0;
            string content = text.GetText();
            for (int index = 0; index < content.Length; ++index)
            {
                char ch = content[index];
                switch (ch)
                {
                    case '\n':
                    case '\r':
                    case ' ':
                        break;
                    default:
                        ++visibleCount;
                        break;
                }
                switch (ch)
                {
                    case '<':
                        escaped.Append('<');
                        break;
                    case '>':
                        escaped.Append('>');
                        break;
                    case '&':
                        escaped.Append('&');
                        break;
                    default:
                        escaped.Append(ch);
                        break;
                }
            }
            if (visibleCount == 0)
                return;
            float spaceWidth = text.GetFont().GetCharWidth(' ');
            // A zero space width falls back to half the width of 'A', e.g. 10 gives 5.
            if ((double)spaceWidth == 0.0)
                spaceWidth = (float)((double)text.GetFont().GetCharWidth('A') * 0.5);
            if (this.currentFont == null || this.currentFont.FontName() != text.GetFont().FontName() || (double)this.currentFont.Size() != (double)text.GetFont().Size() || this.currentFont.Style() != text.GetFont().Style() || this.currentColor != text.GetColor())
            {
                styleChanged = true;
                this.currentFont = text.GetFont();
                this.currentColor = text.GetColor();
            }
            bool duplicate = false;
            System.Drawing.RectangleF rect = new System.Drawing.RectangleF(text.GetLocation(), text.GetSize());
            System.Drawing.RectangleF overlap = System.Drawing.RectangleF.Intersect(rect, this.lastBounds);
            // Tested as a possible duplicate when its overlap with the last bounds exceeds half
            // its own area; a 10×10 piece sharing a 6×10 region qualifies, as 60 > 50.
            if (!overlap.IsEmpty && (double)overlap.Width * (double)overlap.Height > 0.5 * (double)rect.Width * (double)rect.Height)
            {
                string newText = escaped.ToString();
                string currentText = this.lineText.ToString();
                int newIndex = 0;
                int lineIndex = 0;
                // Skips spaces in both strings, so "AB" against buffered "A B" matches: A equals
                // A, the buffered space is skipped, B equals B, and both ends are reached.
                while (newIndex < newText.Length && lineIndex < this.lineText.Length)
                {
                    if (newText[newIndex] == ' ')
                    {
                        ++newIndex;
                    }
                    else
                    {
                        if (currentText[lineIndex] != ' ')
                        {
                            if (newText[newIndex] != currentText[lineIndex])
                                break;
                            ++newIndex;
                            ++lineIndex;
                        }
                        else
                            ++lineIndex;
                    }
                }
                // A duplicate needs both strings fully consumed without a mismatch.
                duplicate = newIndex == newText.Length && lineIndex == currentText.Length;
            }
            double gap = (double)rect.Left - (double)this.lastBounds.Right;
            bool newLine = false;
            bool insertSpace = false;
            float overlapWidth = this.HorizontalOverlap(rect, this.lastBounds);
            // Same row means the vertical spans overlap and the horizontal overlap is positive.
            int sameRow = ((double)this.lastBounds.Top <= (double)rect.Top && (double)this.lastBounds.Bottom >= (double)rect.Top || (double)rect.Top <= (double)this.lastBounds.Top && (double)rect.Bottom >= (double)this.lastBounds.Top) && (double)overlapWidth > 0.0 ? 1 : 0;
            // Same top with a gap above minus one space and below three quarters of one joins
            // without a space; a space width of 4 allows gaps from -4 to 3.
            if ((double)text.GetLocation().Y == (double)this.lastBounds.Y && gap > -(double)spaceWidth && gap < 0.75 * (double)spaceWidth)
            {
                // A style change never joins, so newLine stays false.
                if (!styleChanged)
                    newLine = true;
            }
            else if (sameRow != 0 && gap > -(double)spaceWidth && gap < 2.4 * (double)spaceWidth)
            {
                // On the same row gaps up to 2.4 spaces also join, with a space inserted from 0.75
                // of a space upward.
                if (!styleChanged)
                    newLine = true;
                if (gap >= 0.75 * (double)spaceWidth)
                    insertSpace = true;
            }
            // Joining and duplicate skipping both need no link on either piece, so linked text is
            // never merged with another piece.
            bool joinLine = newLine & text.GetLink() == null && this.pendingLink == null;
            bool skipDuplicate = duplicate & text.GetLink() == null && this.pendingLink == null;
            if (joinLine)
                rect = System.Drawing.RectangleF.Union(this.lastBounds, rect);
            if (!joinLine)
            {
                // A duplicate drops the buffered line unwritten and the current piece starts a
                // fresh buffer below; otherwise the buffered line is written.
                if (skipDuplicate)
                    this.linePending = false;
                else if (this.linePending)
                    this.FlushLine();
            }
            // A style change never joins, so the previous line is already written or dropped
            // inside the old Paragraph before it closes.
            if (styleChanged)
            {
                if (this.paragraphOpen)
                    this.owner.writer.WriteEndElement();
                this.owner.writer.WriteStartElement("Paragraph");
                this.owner.writer.WriteAttributeString("LineSpacing", FormatNumber(this.currentFont.Size()));
                this.owner.writer.WriteAttributeString("FontName", this.currentFont.Font().GetName());
                // Black gets no Foreground; other colours drop the alpha byte, so ARGB FF336699
                // becomes "#336699".
                if (this.currentColor != ColorValue6.Black)
                    this.owner.writer.WriteAttributeString("Foreground", string.Format("#{0}", this.currentColor.ToArgb().ToString("X8").Substring(2)));
                if ((this.currentFont.Style() & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
                    this.owner.writer.WriteAttributeString("Italic", "1");
                if ((this.currentFont.Style() & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
                    this.owner.writer.WriteAttributeString("Bold", "1");
                // This stream is the comparison key; it is kept in fontSources for a new font and
                // disposed otherwise.
                System.IO.Stream keyStream = this.currentFont.Font().GetSource().OpenStream();
                KeyedStream fontKey = new KeyedStream(keyStream, this.currentFont.FontName());
                bool fontFound = false;
                int fontIndex;
                for (fontIndex = 0; fontIndex < this.owner.fontSources.Count; ++fontIndex)
                {
                    KeyedStream existing = this.owner.fontSources[fontIndex];
                    if (existing.IsEquivalentTo(fontKey))
                    {
                        fontFound = true;
                        break;
                    }
                }
                // Numbered like images: match position plus one, or list count plus one for a new
                // font, so the first is prefix_font1.ttf.
                string fontName = string.Format("{0}_font{1}.ttf", this.filePrefix, ++fontIndex);
                if (!fontFound)
                {
                    // A separate stream is opened and fully read for the stored bytes; the key
                    // stream is not read here.
                    using (System.IO.Stream fontStream = this.currentFont.Font().GetSource().OpenStream())
                    {
                        byte[] fontBytes = StreamCopier.ReadAllBytes(fontStream);
                        this.entries.Add(fontName, fontBytes);
                    }
                    this.owner.fontSources.Add(fontKey);
                }
                else
                    keyStream.Dispose();
                this.owner.writer.WriteAttributeString("src", System.IO.Path.GetFileName(fontName));
                this.paragraphOpen = true;
            }
            // A new buffer starts unless text is still pending; lineBounds is overwritten just
            // below.
            if (!this.linePending)
            {
                this.lineText.Remove(0, this.lineText.Length);
                this.lineBounds = System.Drawing.RectangleF.Empty;
            }
            if (insertSpace)
                this.lineText.Append(' ');
            this.lineText.Append(escaped);
            this.linePending = true;
            // After a join rect is the union, so both bounds span the whole buffered line.
            this.lastBounds = rect;
            this.lineBounds = rect;
            // Replaces any earlier link; a set link always comes with a pending line, so the
            // earlier one was written by FlushLine first.
            this.pendingLink = text.GetLink();
        }

        private void FlushLine()
        {
            this.owner.writer.WriteStartElement("Line");
            this.owner.writer.WriteAttributeString("left", FormatNumber(this.lineBounds.X));
            this.owner.writer.WriteAttributeString("top", FormatNumber(this.lineBounds.Y));
            this.owner.writer.WriteAttributeString("width", FormatNumber(System.Math.Abs(this.lineBounds.Width)));
            this.owner.writer.WriteAttributeString("height", FormatNumber(this.lineBounds.Height));
            this.owner.writer.WriteString(this.lineText.ToString());
            this.owner.writer.WriteEndElement();
            // lineText itself is cleared by VisitText when the next line starts.
            this.linePending = false;
            // A Hyperlink follows its Line as a sibling, and the link is cleared so it is written
            // once.
            if (this.pendingLink == null)
                return;
            this.owner.writer.WriteStartElement("Hyperlink");
            this.owner.writer.WriteAttributeString("left", FormatNumber(this.pendingLink.GetBounds().X));
            this.owner.writer.WriteAttributeString("top", FormatNumber(this.pendingLink.GetBounds().Y));
            this.owner.writer.WriteAttributeString("width", FormatNumber(System.Math.Abs(this.pendingLink.GetBounds().Width)));
            this.owner.writer.WriteAttributeString("height", FormatNumber(this.pendingLink.GetBounds().Height));
            this.owner.writer.WriteAttributeString("uri", this.pendingLink.GetUri());
            this.owner.writer.WriteEndElement();
            this.pendingLink = null;
        }
    }
}
