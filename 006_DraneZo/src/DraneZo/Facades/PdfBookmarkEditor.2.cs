using System;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Xml;
using DraneZo;
using DraneZo.Annotations;

namespace DraneZo.Facades
{
    /// <summary>
    /// This class is used to edit bookmarks of document. It can create, delete 
    /// or modify bookmarks. Besides it can get a title-indexed list of 
    /// all bookmarks or import/export a bookmark set as an XML file.
    /// </summary>
    public sealed class PdfBookmarkEditor : SaveableFacade
    {	
		/// <summary>
		/// Every bookmark at every depth whose trimmed title equals the trimmed search title is
		/// renamed. The match is case-sensitive, and the new title is stored as given. Recursion
		/// depth equals the outline's nesting depth.
		/// </summary>
		private static void ChangeBookmarkTitle(OutlineItemCollection outlineItem, string sTitle, string dTitle)
		{
			for (OutlineItemCollection curItem = outlineItem; curItem != null; curItem = curItem.Next) 
			{
				if (curItem.Title.Trim().Equals(sTitle.Trim())) 
				{
					curItem.Title = dTitle;
				}
				if (curItem.First != null) 
				{
					ChangeBookmarkTitle(curItem.First, sTitle, dTitle);
				}
			}
		}

        private static void ExportOutlineItems(XmlTextWriter writer, OutlineItemCollection outlineItem, String fileName)
        {
            // An empty level writes nothing, so no empty lr element appears.
            if (outlineItem == null) return;
            writer.WriteStartElement("lr");
            for (; outlineItem != null; outlineItem = outlineItem.Next)
            {
                writer.WriteStartElement("s");
                // Indentation is off while the link element is written, so no whitespace is
                // added around it or its title. It is turned back on before a nested list and
                // after each item.
                writer.Formatting = Formatting.None;
                writer.WriteStartElement("a");
                if (outlineItem.Destination != null)
                {
                    ExportDestinationInfo(writer, outlineItem.Destination, fileName);
                }
                else if (outlineItem.Action is GoToRemoteAction)
                {
                    GoToRemoteAction gotoRemote = outlineItem.Action as GoToRemoteAction;
                    // Falls back to the exported PDF's own name when the remote file specification
                    // has no name.
                    string strFileName = fileName;
                    if (gotoRemote.File.Name != null)
                        strFileName = gotoRemote.File.Name;
                    ExportDestinationInfo(writer, gotoRemote.Destination, strFileName);
                }
                else if (outlineItem.Action is GoToAction)
                {
                    GoToAction gotoAction = outlineItem.Action as GoToAction;
                    ExportDestinationInfo(writer, gotoAction.Destination, fileName);
                }
                else if (outlineItem.Action is GoToURIAction)
                {
                    writer.WriteAttributeString("href", (outlineItem.Action as GoToURIAction).URI);
                }
                else if (outlineItem.Action is LaunchAction)
                {
                    writer.WriteAttributeString("href", (outlineItem.Action as LaunchAction).File);
                }
                StringBuilder style = new StringBuilder();
                if (outlineItem.Bold)
                    style.Append("font-weight: bold; ");
                if (outlineItem.Italic)
                    style.Append("font-style: italic; ");
                if (style.Length > 0)
                    writer.WriteAttributeString("style", style.ToString());

                writer.WriteString(outlineItem.Title.Trim());
                writer.WriteEndElement(); // a
                if (outlineItem.First != null)
                {
                    writer.Formatting = Formatting.Indented;
                    ExportOutlineItems(writer, outlineItem.First, fileName);
                }
                writer.WriteEndElement();
                writer.Formatting = Formatting.Indented;
            }
            writer.WriteEndElement();
        }

        private static void ExportDestinationInfo(XmlTextWriter writer, IAppointment destination, String fileName)
        {
            if (destination is ExplicitDestination)
            {
                // Produces links such as "book.pdf#page=3" or, for a named destination,
                // "book.pdf#nameddest=intro".
                writer.WriteAttributeString("href", fileName + "#page=" + ((destination) as ExplicitDestination).Page.Number);
            }
            else if (destination is NamedDestination)
            {
                writer.WriteAttributeString("href", fileName + "#nameddest=" + (destination as NamedDestination).Name);
            }
        }

        private static void ExportOutlineItemsToXML(XmlTextWriter writer, OutlineItemCollection outlineItem)
        {
            for (; outlineItem != null; outlineItem = outlineItem.Next)
            {
                writer.WriteStartElement("bookmark");
                // Import also accepts "italicbold" for both flags.
                if (outlineItem.Italic && outlineItem.Bold)
                    writer.WriteAttributeString("style", "bolditalic");
                else if (outlineItem.Italic && !outlineItem.Bold)
                    writer.WriteAttributeString("style", "italic");
                else if (!outlineItem.Italic && outlineItem.Bold)
                    writer.WriteAttributeString("style", "bold");
                // Colors with alpha 0 are left out. On import the color is always built opaque
                // from the three components.
                if (outlineItem.Color.A != 0)
                {
                    System.Drawing.Color color = outlineItem.Color;
                    // Components are scaled to 0..1. For R=255, G=128, B=0 this writes "1
                    // 0.5019608 0". Alpha is not written.
                    string colorString = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", color.R / 255.0f, color.G / 255.0f, color.B / 255.0f);
                    writer.WriteAttributeString("color", colorString);
                }
                if (outlineItem.Destination != null)
                {
                    ExportDestination(writer, outlineItem.Destination);
                    writer.WriteAttributeString("target_type", "local");
                }
                else
                {
                    if (outlineItem.Action is GoToRemoteAction)
                    {
                        GoToRemoteAction gotoRemote = outlineItem.Action as GoToRemoteAction;
                        writer.WriteAttributeString("new_window", gotoRemote.NewWindow.ToString());
                        writer.WriteAttributeString("file_name", gotoRemote.File.Name);
                        ExportDestination(writer, gotoRemote.Destination);
                        writer.WriteAttributeString("target_type", "remote");
                    }
                    else if (outlineItem.Action is GoToAction)
                    {
                        GoToAction gotoAction = outlineItem.Action as GoToAction;
                        ExportDestination(writer, gotoAction.Destination);
                        writer.WriteAttributeString("target_type", "local");
                    }
                    else if (outlineItem.Action is GoToURIAction)
                    {
                        writer.WriteAttributeString("url", (outlineItem.Action as GoToURIAction).URI);
                        writer.WriteAttributeString("target_type", "url");
                    }
                    else if (outlineItem.Action is LaunchAction)
                    {
                        writer.WriteAttributeString("file_name", (outlineItem.Action as LaunchAction).File);
                        writer.WriteAttributeString("target_type", "launch");
                    }
                }
                
                // The open state is written only for bookmarks that have children, and import
                // reads it only when it is present.
                bool hasChildren = outlineItem.First != null;
                if (hasChildren)
                    writer.WriteAttributeString("open", outlineItem.Open.ToString());
                // The title must come before the child bookmarks, because import takes the first
                // node after the start tag as the title and only then looks for children.
                WriteXMLTitle(writer, outlineItem.Title.Trim());
                if (hasChildren)
                    ExportOutlineItemsToXML(writer, outlineItem.First);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Characters below 0x20 or above 0x7f are written as hexadecimal character references, so
        /// U+00E9 becomes "&amp;#x00e9;". This keeps the title text independent of the file's
        /// encoding.
        /// </summary>
        private static void WriteXMLTitle(XmlTextWriter writer, String title)
        {
            foreach (char ch in title)
            {
                if (ch < 0x20 || ch > 0x7f)
                {
                    // WriteRaw is needed because WriteString would escape the ampersand and emit
                    // the reference as literal text.
                    writer.WriteRaw("&#x" + ((int)ch).ToString("x4", CultureInfo.InvariantCulture) + ";");
                }
                else
                {
                    writer.WriteString(ch.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
        private static void ExportDestination(XmlTextWriter writer, IAppointment destination)
        {
            if (destination is ExplicitDestination)
            {
                writer.WriteAttributeString("dest_page", destination.ToString());
            }
            else if (destination is NamedDestination)
            {
                writer.WriteAttributeString("dest_name", destination.ToString());
            }
        }

        private static void ImportOutlineItems(XmlTextReader reader, Document doc, OutlineItemCollection container)
        {
            do
            {
                // An end tag named bookmark ends the current nesting level and returns to the
                // caller that recursed into it.
                if (reader.Name == "bookmark")
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {

                        OutlineItemCollection item = new OutlineItemCollection(doc.Outlines);
                        string style = reader.GetAttribute("style");
                        if (style != null)
                        {
                            switch (style)
                            {
                                case "italic": item.Italic = true; break;
                                case "bold": item.Bold = true; break;
                                case "bolditalic":
                                case "italicbold":
                                    item.Italic = true;
                                    item.Bold = true;
                                    break;
                            }
                        }
                        string color = reader.GetAttribute("color");
                        if (color != null)
                        {
                            string[] values = color.Split(new char[] { ' ' });
                            // Anything other than exactly three space-separated tokens leaves the
                            // default color. A doubled space counts as an extra empty token.
                            if (values.Length == 3)
                            {
                                // Adding 0.5 rounds to nearest, so 0.5019608 * 255 + 0.5 = 128.5
                                // truncates back to 128. Values outside 0..1 give components
                                // outside 0..255, which FromArgb rejects with ArgumentException.
                                // Non-numeric text makes float.Parse throw FormatException.
                                int r = (int)(float.Parse(values[0], CultureInfo.InvariantCulture) * 255 + 0.5);
                                int g = (int)(float.Parse(values[1], CultureInfo.InvariantCulture) * 255 + 0.5);
                                int b = (int)(float.Parse(values[2], CultureInfo.InvariantCulture) * 255 + 0.5);
                                item.Color = System.Drawing.Color.FromArgb(r, g, b);
                            }
                        }
                        if (reader.MoveToAttribute("target_type"))
                        {
                            string targetType = reader.GetAttribute("target_type");
                            switch (targetType)
                            {
                                // Only local targets get a destination on import. Other target
                                // types leave a bookmark with its title, style, color and open
                                // state but no target.
                                case "local": item.Destination = ImportDestination(reader, doc); break;
                            }
                        }
                        if (reader.MoveToAttribute("open"))
                        {
                            // Export writes bool.ToString(), which is "True" or "False", and
                            // Boolean.Parse accepts both. Any other text throws FormatException.
                            item.Open = Boolean.Parse(reader.GetAttribute("open"));
                        }
                        reader.MoveToElement();
                        if (reader.IsEmptyElement)
                        {
                            // A null container means the bookmark is top level.
                            if (container == null)
                                doc.Outlines.Add(item);
                            else
                                container.Add(item);
                        }
                        else
                        {
                            reader.Read();
                            // A bookmark with content is added only when its first node is the
                            // title text. Child bookmarks are read only right after that text.
                            if (reader.NodeType == XmlNodeType.Text)
                            {
                                item.Title = reader.Value;
                                if (container == null)
                                    doc.Outlines.Add(item);
                                else
                                    container.Add(item);
                                // After the title text the reader sits on either the first child
                                // bookmark or this item's own end tag. The loop's Read then steps
                                // past that end tag, so only a parent's end tag reaches the return
                                // below.
                                reader.Read();
                                if (reader.Name == "bookmark" && reader.NodeType == XmlNodeType.Element)
                                {
                                    ImportOutlineItems(reader, doc, item);
                                }

                            }
                        }

                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        return;
                    }
                }
            } while (reader.Read());
        }
        private static IAppointment ImportDestination(XmlTextReader reader, Document doc)
        {
            if (reader.MoveToAttribute("dest_page")) // not null if explicit destination
            {
                // The value is read as space-separated tokens: page number, destination type, then
                // any numbers. For example, "3 XYZ 0 792 0" gives page 3, the type parsed from
                // "XYZ", and parameters {0, 792, 0}.
                string[] destValues = reader.GetAttribute("dest_page")
                    .Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                ExplicitDestinationType destType = ExplicitDestinationNames.ParseDestinationType(destValues[1]);
                double[] parameters = null;
                int pageNumber;
                try
                {
                    pageNumber = Int32.Parse(destValues[0], CultureInfo.InvariantCulture);
                    if (destValues.Length > 2)
                    {
                        parameters = new double[destValues.Length - 2];
                        for (int i = 2; i < destValues.Length; i++)
                        {
                            parameters[i - 2] = double.Parse(destValues[i], CultureInfo.InvariantCulture);
                        }
                    }
                }
                catch (FormatException)
                {
                    // A malformed page number or parameter sends the bookmark to page 1. Only
                    // FormatException is caught here.
                    pageNumber = 1;
                }
                // Page numbers below 1, including 0 and negatives, are clamped to the first page.
                return ExplicitDestination.CreateDestination(
                    doc.Pages[(pageNumber < 1) ? 1 : pageNumber],
                    destType, parameters);
            }
            return null;
        }
        /// <summary>
        /// Flattens the tree in pre-order, so each bookmark is followed by all its descendants
        /// before its next sibling.
        /// </summary>
        private static void AppendChildren(Bookmarks src, Bookmarks children)
        {
            foreach (Bookmark item in children)
            {
                Bookmark newItem = item;
                src.Add(newItem);
                if (item.ChildItems.Count > 0)
                {
                    AppendChildren(src, item.ChildItems);
                }
            }
        }

        /// <overloads>
        /// <summary>
        /// Creates a new bookmarks according to the text context of current pdf 
        /// document.
        /// </summary>
        /// <param name = "color">The color of the new bookmarks.</param>
        /// <param name = "boldFlag">Indicates whether the text of the bookmarks 
        /// will appear in bold.</param>
        /// <param name = "italicFlag">Indicates whether the text of the bookmarks 
        /// will appear in italic.</param>
        /// </overloads>
        public void CreateBookmarks()
        {
            // The default is black text with neither bold nor italic.
            CreateBookmarks(System.Drawing.Color.Black, false, false);
        }

        /// <summary>
        /// Creates a bookmark that leads to specified page.
        /// </summary>
        /// <param name = "bookmarkName">The title of the new bookmark.</param>
        /// <param name = "pageNumber">The number of the page that the new bookmarks will jump to.</param>
        public void CreateBookmarkOfPage(string bookmarkName, int pageNumber)
        {
            AssertDocument();

            OutlineItemCollection item = new OutlineItemCollection(this.Document.Outlines);
            item.Title = bookmarkName;
            Page page = this.Document.Pages[1];
            // Page numbers past the last page fall back to page 1.
            if (pageNumber <= this.Document.Pages.Count)
            {
                page = this.Document.Pages[pageNumber];
            }
            // Using the page height as the top coordinate opens the page at its top edge with the
            // width fitted.
            item.Destination = new FitHExplicitDestination(page, page.Rect.Height);
            //Add this new bookmarks
            this.Document.Outlines.Add(item);
        }

        /// <summary>
        /// Add the bookmarks to current pdf document.
        /// </summary>
        /// <param name = "bookmark">New bookmarks to be added.</param>
        public void CreateBookmarks(Bookmark bookmark)
        {
            AssertDocument();
            this.Document.Outlines.Add(bookmark.GetOutline(this.Document));
        }

        /// <summary>
        /// Creates a new bookmarks according to the text context of current pdf 
        /// document.
        /// </summary>
        /// <param name = "color">The color of the new bookmarks.</param>
        /// <param name = "boldFlag">Indicates whether the text of the bookmarks 
        /// will appear in bold.</param>
        /// <param name = "italicFlag">Indicates whether the text of the bookmarks 
        /// will appear in italic.</param>
        public void CreateBookmarks(System.Drawing.Color color, bool boldFlag, bool italicFlag)
        {
            AssertDocument();
            PdfContentEditor pdfEditor = new PdfContentEditor();
            pdfEditor.BindPdf(this.Document);
            int ind = 1;
            foreach (Page page in this.Document.Pages)
            {
                // Titles run "Page 1", "Page 2" and so on, and each bookmark has a local target at
                // its own page number.
                pdfEditor.CreateBookmarksAction(string.Format("Page {0}", ind), color, boldFlag, italicFlag, null, "local", ind.ToString());
                ind++;
            }
        }

        /// <summary>
        /// Creates a bookmark that leads to specified page.
        /// </summary>
        /// <param name = "bookmarkName">The titles of the new bookmarks.</param>
        /// <param name = "pageNumber">The numbers of the page that the new bookmarks will jump to.</param>
        public void CreateBookmarkOfPage(string[] bookmarkName, int[] pageNumber)
        {
            AssertDocument();
            // Check if both the arrays have same length or not
            if (bookmarkName.Length != pageNumber.Length)
            {
                // Mismatched lengths throw before any bookmark is added.
                throw new ArgumentException("Both the arrays should have same length");
            }

            for (int index = 0; index < bookmarkName.Length; index++)
            {
                CreateBookmarkOfPage(bookmarkName[index], pageNumber[index]);
            }
        }

        /// <summary>
        /// This method is used to delete all of the bookmarks in the pdf document.
        /// </summary>
        public void DeleteBookmarks()
        {
            AssertDocument();
            this.Document.Outlines.Delete();
        }

        /// <summary>
        /// Deletes all of the bookmarks which titles are equal to the specified title.
        /// </summary>
        /// <param name = "title">The specified title.</param>
        public void DeleteBookmarks(string title)
        {
            AssertDocument();
            this.Document.Outlines.Delete(title);
        }

        /// <summary>
        /// Indexing search the title of bookmarks then modify  their title 
        /// to a new one of them. 
        /// </summary>
        /// <param name = "sTitle">The title that the method will search among 
        /// the bookmarks.</param>
        /// <param name = "dTitle">This title will replace the old title only when 
        /// the bookmarks which can be found via the sTitle param's value.</param>
        public void ModifyBookmarks(string sTitle, string dTitle)
        {
            AssertDocument();
            // The outline's first item is read only when there is at least one bookmark.
            if (this.Document.Outlines.Count > 0)
            {
                ChangeBookmarkTitle(this.Document.Outlines.First, sTitle, dTitle);
            }
        }

        /// <summary>
        /// Get all of the bookmarks of the pdf document.
        /// </summary>
        /// <returns>A list of all of the bookmarks.</returns>
        public Bookmarks ExtractBookmarks()
        {
            return ExtractBookmarks(false);
        }

        /// <summary>
        /// Get all of the bookmarks of the pdf document.
        /// </summary>
        /// <param name = "upperLevel">Whether only the top-level bookmarks needed.</param>
        /// <returns>A list of all of the bookmarks.</returns>
        public Bookmarks ExtractBookmarks(bool upperLevel)
        {
            Bookmarks bookmarks = new Bookmarks();
            foreach (OutlineItemCollection item in this.Document.Outlines)
            {
                Bookmark bookmark = Bookmark.CreateBookmark(item);
                bookmarks.Add(bookmark);
                // With upperLevel set, only top-level bookmarks are listed.
                if (!upperLevel && bookmark.ChildItems.Count > 0)
                {
                    AppendChildren(bookmarks, bookmark.ChildItems);
                }
            }
            return bookmarks;
        }

        /// <summary>
        /// Gets all the bookmarks which titles are equal to the specified title.
        /// </summary>
        /// <param name = "title">The specified title.</param>
        /// <returns>A bookmarks object which contains bookmark's information.</returns>
        public Bookmarks ExtractBookmarks(string title)
        {
            Bookmarks bookmarks = new Bookmarks();
            // Searches the flattened list, so matches are found at any depth. Both titles are
            // trimmed and the comparison is case-sensitive.
            foreach (Bookmark item in ExtractBookmarks())
            {
                if (item.Title.Trim() == title.Trim())
                {
                    bookmarks.Add(item);
                }
            }
            return bookmarks;
        }

        /// <summary>
        /// Gets the subbookmarks of the specified bookmarks.
        /// </summary>
        /// <param name = "bookmark">The lexiocal bookmarks which 
        /// the subbookmarks created from.</param>
        /// <returns>Subbookmarks list of the specified bookmarks.</returns>
        public Bookmarks ExtractBookmarks(Bookmark bookmark)
        {
            // The first bookmark with a matching title wins and its direct children are returned.
            // No match gives an empty list.
            foreach (Bookmark item in ExtractBookmarks())
            {
                if (item.Title.Trim() == bookmark.Title.Trim())
                {
                    Bookmarks childs = item.ChildItems;
                    return childs;
                }
            }
            return new Bookmarks();
        }
        /// <exclude />
        [Obsolete("Use PdfBookmarkEditor.ExportBookmarksToHtml instead.")]
        public void ExtractBookmarksToHTML(string pdfFile, string cssFile)
        {
            // The HTML file is placed next to the PDF with the same name and the extension .htm,
            // so book.pdf gives book.htm.
            string htmlFile = Path.Combine(
                    Path.GetDirectoryName(pdfFile),
                    Path.GetFileNameWithoutExtension(pdfFile)) + ".htm";
            ExportBookmarksToHtml(pdfFile, htmlFile);
        }

        /// <summary>
        /// Export the bookmarks of existing Pdf file to an Xml file according to 
        /// the current Pdf document.
        /// </summary>
        /// <param name = "xmlFile">The name of the Xml file to which the bookmarks 
        /// will be exported.</param>
        public void ExportBookmarksToXML(string xmlFile)
        {
            XmlTextWriter writer = new XmlTextWriter(xmlFile, Encoding.GetEncoding("gb2312"));
            writer.Formatting = Formatting.Indented;

            writer.WriteRaw("<!DOCTYPE PDF_ADM_BOOKMARKS SYSTEM \"pdf-adm-bookmarks.dtd\">");
            writer.WriteStartElement("PDF_ADM_BOOKMARKS");
            ExportOutlineItemsToXML(writer, this.Document.Outlines.First);
            writer.WriteEndElement();
            // Close also closes the output file.
            writer.Close();
        }
        /// <summary>
        /// Export the bookmarks of existing Pdf file to an Xml file according to 
        /// the current Pdf document.
        /// </summary>
        /// <param name = "stream">The stream to which the bookmarks 
        /// will be exported.</param>
        public void ExportBookmarksToXML(Stream stream)
        {
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.GetEncoding("gb2312"));
            writer.Formatting = Formatting.Indented;

            writer.WriteRaw("<!DOCTYPE PDF_ADM_BOOKMARKS SYSTEM \"pdf-adm-bookmarks.dtd\">");
            writer.WriteStartElement("PDF_ADM_BOOKMARKS");
            ExportOutlineItemsToXML(writer, this.Document.Outlines.First);
            writer.WriteEndElement();
            // The writer is flushed but not closed, so the caller's stream stays open.
            writer.Flush();
        }

        /// <summary>
        /// Import a bookmarks with an Xml file and incorporate them to current pdf document.
        /// </summary>
        /// <param name = "xmlFile">The name of the Xml file which contains a bookmarks 
        /// information.</param>
        public void ImportBookmarksWithXML(string xmlFile)
        {
            XmlTextReader reader = new XmlTextReader(System.IO.File.OpenRead(xmlFile));
            try
            {
                reader.DtdProcessing = DtdProcessing.Ignore;

                // Import relies on the title text being the very first node after the start tag, so
                // indentation whitespace written by the exporter must not show up as nodes.
                reader.WhitespaceHandling = WhitespaceHandling.None;
                ImportOutlineItems(reader, this.Document, null);
            }
            finally
            {
                reader.Close();
            }
        }
        /// <summary>
        /// Import a bookmarks with an Xml file and incorporate them to current pdf document.
        /// </summary>
        /// <param name = "stream">The stream which contains a bookmarks 
        /// information.</param>
        public void ImportBookmarksWithXML(Stream stream)
        {
            XmlTextReader reader = new XmlTextReader(stream);
            reader.DtdProcessing = DtdProcessing.Ignore;

            reader.WhitespaceHandling = WhitespaceHandling.None;
            ImportOutlineItems(reader, this.Document, null);
            reader.Close();
        }

        /// <summary>
        /// Exports the bookmarks of existing Pdf file to an HTML file.
        /// </summary>
        /// <param name="inPdfFile">A Pdf file path to extract the bookmarks from.</param>
        /// <param name="outHtmlFile">The HTML file path for the output.</param>
        public static void ExportBookmarksToHtml(string inPdfFile, string outHtmlFile)
        {
            // This static method loads its own copy of the PDF from the path instead of using the
            // bound document.
            using Document doc = new Document(inPdfFile);
            Encoding enc = Encoding.UTF8;
            XmlTextWriter writer = new XmlTextWriter(outHtmlFile, enc);
            writer.Formatting = Formatting.Indented;

            writer.WriteDocType("html", null, null, null);
            writer.WriteStartElement("html");
            writer.WriteStartElement("head");
            writer.WriteStartElement("title");
            writer.WriteString(Path.GetFileNameWithoutExtension(outHtmlFile));
            writer.WriteEndElement(); // title
            writer.WriteStartElement("meta");
            writer.WriteAttributeString("charset", enc.WebName);
            writer.WriteEndElement(); // meta
            writer.WriteStartElement("style");
            writer.WriteAttributeString("type", "text/css");
            writer.WriteString("body {background-color: #E8E8E8; color: #000000}");
            writer.WriteEndElement(); // style
            writer.WriteEndElement(); // head
            writer.WriteStartElement("body");
            if (doc.Outlines.Count > 0)
            {
                // Only the file name is passed, so links are relative to the HTML file's folder.
                ExportOutlineItems(writer, doc.Outlines.First, Path.GetFileName(inPdfFile));
            }
            else
            {
                writer.WriteString("No bookmarks");
            }
            writer.WriteEndElement(); // body
            writer.WriteEndElement(); // html
            writer.Close();
        }
    }
}
