/*
 * Edits a document's outline tree and converts it to and from XML and HTML. Outline items form a
 * linked tree: each item's Next is its next sibling and First is its first child, and the private
 * static helpers walk that tree recursively, either renaming titles or writing one element per
 * item to an XmlTextWriter. The create, delete and modify methods call AssertDocument before
 * touching the bound document's outlines. The extract methods flatten the tree into a Bookmarks
 * list in pre-order, and the title-based extract overloads filter that list. The HTML export is
 * static and opens its own Document from a path, while the XML export and import work on the bound
 * document.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo.Annotations;

namespace DraneZo.Facades;

/// <summary>
/// Facade for creating, modifying, extracting, exporting and importing
/// the bookmarks (outlines) of a document.
/// </summary>
public sealed partial class PdfBookmarkEditor : SaveableFacade
{
    /// <summary>
    /// Renames every item in the sibling chain and all their descendants whose trimmed title equals
    /// the trimmed sourceTitle, using an ordinal, case-sensitive comparison. Every match is
    /// renamed, not just the first, and destinationTitle is stored untrimmed.
    /// </summary>
    static void RenameOutlineItems(OutlineItemCollection item, string sourceTitle, string destinationTitle)
    {
        for (; item != null; item = item.Next)
        {
            if (item.Title.Trim().Equals(sourceTitle.Trim()))
            {
                item.Title = destinationTitle;
            }
            if (item.First != null)
            {
                // Descends into the children before moving on to the next sibling, so the whole
                // subtree is covered depth-first.
                RenameOutlineItems(item.First, sourceTitle, destinationTitle);
            }
        }
    }

    /// <summary>
    /// Writes one list element for a sibling chain. Each item gets an entry holding an inner link
    /// element with the title, followed by a nested list for its children. A null chain writes
    /// nothing, so no empty list is emitted.
    /// </summary>
    static void WriteHtmlOutlineItems(XmlTextWriter writer, OutlineItemCollection item, string fileName)
    {
        if (item == null)
        {
            return;
        }
        writer.WriteStartElement(MessageLookup.GetString(1580493855));
        for (; item != null; item = item.Next)
        {
            writer.WriteStartElement(MessageLookup.GetString(1580631168));
            // Indenting is turned off inside the link element so that no layout whitespace is
            // added around the title text.
            writer.Formatting = Formatting.None;
            writer.WriteStartElement(MessageLookup.GetString(1580565531));
            // A direct Destination takes precedence over the Action, and only the first matching
            // action type is used. An item with neither gets a link element with no target
            // attribute.
            if (item.Destination != null)
            {
                WriteHtmlDestination(writer, item.Destination, fileName);
            }
            else if (item.Action is GoToRemoteAction remoteAction)
            {
                // The remote action's file name, when set, replaces the PDF's own name as the link
                // target.
                string target = fileName;
                if (remoteAction.File.Name != null)
                {
                    target = remoteAction.File.Name;
                }
                WriteHtmlDestination(writer, remoteAction.Destination, target);
            }
            else if (item.Action is GoToAction goToAction)
            {
                WriteHtmlDestination(writer, goToAction.Destination, fileName);
            }
            else if (item.Action is GoToURIAction uriAction)
            {
                writer.WriteAttributeString(MessageLookup.GetString(1580670134), uriAction.URI);
            }
            else if (item.Action is LaunchAction launchAction)
            {
                writer.WriteAttributeString(MessageLookup.GetString(1580670134), launchAction.File);
            }
            // The bold and italic fragments are concatenated, and the attribute is written only
            // when at least one of them applies.
            StringBuilder style = new StringBuilder();
            if (item.Bold)
            {
                style.Append(MessageLookup.GetString(1581031782));
            }
            if (item.Italic)
            {
                style.Append(MessageLookup.GetString(1581031689));
            }
            if (style.Length != 0)
            {
                writer.WriteAttributeString(MessageLookup.GetString(1580698838), style.ToString());
            }
            writer.WriteString(item.Title.Trim());
            writer.WriteEndElement();
            if (item.First != null)
            {
                writer.Formatting = Formatting.Indented;
                WriteHtmlOutlineItems(writer, item.First, fileName);
            }
            writer.WriteEndElement();
            // Restores indenting for the next sibling's entry.
            writer.Formatting = Formatting.Indented;
        }
        writer.WriteEndElement();
    }

    /// <summary>
    /// Builds the link target as fileName, a looked-up separator, and then either the page number
    /// or the destination name. For example, fileName "a.pdf" with page 3 yields "a.pdf", the
    /// separator, then "3". Other destination types write no attribute.
    /// </summary>
    static void WriteHtmlDestination(XmlTextWriter writer, IAppointment destination, string fileName)
    {
        if (destination is ExplicitDestination explicitDestination)
        {
            int pageNumber = explicitDestination.Page.Number;
            writer.WriteAttributeString(MessageLookup.GetString(1580670134), fileName + MessageLookup.GetString(1581031699) + pageNumber.ToString());
            return;
        }
        if (destination is NamedDestination namedDestination)
        {
            writer.WriteAttributeString(MessageLookup.GetString(1580670134), fileName + MessageLookup.GetString(1581031718) + namedDestination.Name);
        }
    }

    /// <summary>
    /// Writes one element per item, with children nested inside their parent's element. Every
    /// attribute is written before WriteEscapedTitle, because XmlTextWriter rejects attributes once
    /// element content has started.
    /// </summary>
    static void WriteXmlOutlineItems(XmlTextWriter writer, OutlineItemCollection item)
    {
        for (; item != null; item = item.Next)
        {
            writer.WriteStartElement(MessageLookup.GetString(1580725593));
            // Three distinct style values cover italic only, bold only, and both. A plain item
            // gets no style attribute.
            if (item.Italic && item.Bold)
            {
                writer.WriteAttributeString(MessageLookup.GetString(1580722849), MessageLookup.GetString(1581031728));
            }
            else if (item.Italic && !item.Bold)
            {
                writer.WriteAttributeString(MessageLookup.GetString(1580722849), MessageLookup.GetString(1580697696));
            }
            else if (!item.Italic && item.Bold)
            {
                writer.WriteAttributeString(MessageLookup.GetString(1580722849), MessageLookup.GetString(1580697670));
            }
            // A color with zero alpha, such as an empty Color, writes no color attribute.
            if (item.Color.A != 0)
            {
                Color color = item.Color;
                // Each component is scaled to 0..1; for example R=255, G=128, B=0 gives 1, about
                // 0.502, and 0. The invariant culture keeps the decimal separator a dot whatever
                // the machine's locale.
                string rgb = string.Format(CultureInfo.InvariantCulture, MessageLookup.GetString(1580722333), color.R / 255f, color.G / 255f, color.B / 255f);
                writer.WriteAttributeString(MessageLookup.GetString(1580723133), rgb);
            }
            // A direct destination and a GoTo action write the same type value, so both forms
            // export identically.
            if (item.Destination != null)
            {
                WriteXmlDestination(writer, item.Destination);
                writer.WriteAttributeString(MessageLookup.GetString(1581208669), MessageLookup.GetString(1581203928));
            }
            else if (item.Action is GoToRemoteAction remoteAction)
            {
                writer.WriteAttributeString(MessageLookup.GetString(1581203880), remoteAction.NewWindow.ToString());
                writer.WriteAttributeString(MessageLookup.GetString(1580459718), remoteAction.File.Name);
                WriteXmlDestination(writer, remoteAction.Destination);
                writer.WriteAttributeString(MessageLookup.GetString(1581208669), MessageLookup.GetString(1581203869));
            }
            else if (item.Action is GoToAction goToAction)
            {
                WriteXmlDestination(writer, goToAction.Destination);
                writer.WriteAttributeString(MessageLookup.GetString(1581208669), MessageLookup.GetString(1581203928));
            }
            else if (item.Action is GoToURIAction uriAction)
            {
                writer.WriteAttributeString(MessageLookup.GetString(1580230637), uriAction.URI);
                writer.WriteAttributeString(MessageLookup.GetString(1581208669), MessageLookup.GetString(1580230637));
            }
            else if (item.Action is LaunchAction launchAction)
            {
                writer.WriteAttributeString(MessageLookup.GetString(1580459718), launchAction.File);
                writer.WriteAttributeString(MessageLookup.GetString(1581208669), MessageLookup.GetString(1581205613));
            }
            // The open flag is written only for items that have children.
            bool hasChildren = item.First != null;
            if (hasChildren)
            {
                writer.WriteAttributeString(MessageLookup.GetString(1581208130), item.Open.ToString());
            }
            WriteEscapedTitle(writer, item.Title.Trim());
            if (hasChildren)
            {
                WriteXmlOutlineItems(writer, item.First);
            }
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Control characters below space and any character above 127 are written raw as a looked-up
    /// prefix, the decimal UTF-16 code, and a looked-up suffix. For example, 'é' emits 233 between
    /// them. All other characters go through WriteString, which escapes markup characters.
    /// Characters outside the BMP are handled as two separate surrogate codes.
    /// </summary>
    static void WriteEscapedTitle(XmlTextWriter writer, string title)
    {
        for (int i = 0; i < title.Length; i++)
        {
            char ch = title[i];
            if (ch < ' ' || ch > 127)
            {
                int code = ch;
                writer.WriteRaw(MessageLookup.GetString(1580694281) + code.ToString() + MessageLookup.GetString(1580697006));
            }
            else
            {
                writer.WriteString(ch.ToString());
            }
        }
    }

    /// <summary>
    /// Uses the destination's ToString text as the value, with a different attribute name for
    /// explicit and named destinations. Any other type writes nothing.
    /// </summary>
    static void WriteXmlDestination(XmlTextWriter writer, IAppointment destination)
    {
        if (destination is ExplicitDestination)
        {
            writer.WriteAttributeString(MessageLookup.GetString(1580483708), destination.ToString());
            return;
        }
        if (destination is NamedDestination)
        {
            writer.WriteAttributeString(MessageLookup.GetString(1581208649), destination.ToString());
        }
    }

    /// <summary>
    /// Appends each child and then its descendants in pre-order, so a deep tree ends up in one flat
    /// list.
    /// </summary>
    static void AddChildBookmarks(Bookmarks target, Bookmarks children)
    {
        foreach (Bookmark child in children)
        {
            target.Add(child);
            if (child.ChildItems.Count != 0)
            {
                AddChildBookmarks(target, child.ChildItems);
            }
        }
    }

    public void CreateBookmarks()
    {
        CreateBookmarks(Color.Black, false, false);
    }

    /// <summary>
    /// Appends a new top-level outline item whose destination fits the page width, passing the page
    /// rectangle's height as the vertical position.
    /// </summary>
    public void CreateBookmarkOfPage(string bookmarkName, int pageNumber)
    {
        AssertDocument();
        OutlineItemCollection item = new OutlineItemCollection(this.Document.Outlines);
        item.Title = bookmarkName;
        // Pages are indexed from 1. A pageNumber above the page count falls back to page 1, so 10
        // in a five-page document targets page 1.
        Page page = this.Document.Pages[1];
        if (pageNumber <= this.Document.Pages.Count)
        {
            page = this.Document.Pages[pageNumber];
        }
        item.Destination = new FitHExplicitDestination(page, page.Rect.Height);
        this.Document.Outlines.Add(item);
    }

    public void CreateBookmarks(Bookmark bookmark)
    {
        AssertDocument();
        this.Document.Outlines.Add(bookmark.ToOutlineItem(this.Document));
    }

    /// <summary>
    /// Adds one bookmark per page through a PdfContentEditor bound to this same document. The
    /// counter runs alongside the page enumeration so that titles and targets start at 1, and every
    /// bookmark gets the same color and style.
    /// </summary>
    public void CreateBookmarks(Color color, bool boldFlag, bool italicFlag)
    {
        AssertDocument();
        PdfContentEditor editor = new PdfContentEditor();
        editor.BindPdf(this.Document);
        int pageNumber = 1;
        foreach (Page page in this.Document.Pages)
        {
            editor.CreateBookmarksAction(string.Format(MessageLookup.GetString(1580238827), pageNumber), color, boldFlag, italicFlag, null, MessageLookup.GetString(1581203928), pageNumber.ToString());
            pageNumber++;
        }
    }

    public void CreateBookmarkOfPage(string[] bookmarkName, int[] pageNumber)
    {
        AssertDocument();
        // The lengths are checked before any bookmark is added, so a mismatch leaves the outlines
        // unchanged.
        if (bookmarkName.Length != pageNumber.Length)
        {
            throw new ArgumentException(MessageLookup.GetString(1581031916));
        }
        for (int i = 0; i < bookmarkName.Length; i++)
        {
            CreateBookmarkOfPage(bookmarkName[i], pageNumber[i]);
        }
    }

    public void DeleteBookmarks()
    {
        AssertDocument();
        this.Document.Outlines.Delete();
    }

    public void DeleteBookmarks(string title)
    {
        AssertDocument();
        this.Document.Outlines.Delete(title);
    }

    /// <summary>
    /// Does nothing when there are no outlines; otherwise it renames matches across the whole tree.
    /// </summary>
    public void ModifyBookmarks(string sTitle, string dTitle)
    {
        AssertDocument();
        if (this.Document.Outlines.Count > 0)
        {
            RenameOutlineItems(this.Document.Outlines.First, sTitle, dTitle);
        }
    }

    public Bookmarks ExtractBookmarks()
    {
        return ExtractBookmarks(false);
    }

    /// <summary>
    /// With upperLevel true, only top-level items are returned. Otherwise the tree is flattened in
    /// pre-order: top-level items A(A1(A1a)), B give A, A1, A1a, B. Descendants still appear in
    /// their parents' ChildItems as well as in the flat list.
    /// </summary>
    public Bookmarks ExtractBookmarks(bool upperLevel)
    {
        Bookmarks result = new Bookmarks();
        foreach (OutlineItemCollection item in this.Document.Outlines)
        {
            Bookmark bookmark = Bookmark.FromOutlineItem(item);
            result.Add(bookmark);
            if (upperLevel)
            {
                continue;
            }
            if (bookmark.ChildItems.Count != 0)
            {
                AddChildBookmarks(result, bookmark.ChildItems);
            }
        }
        return result;
    }

    /// <summary>
    /// Filters the fully flattened list by exact trimmed title, case-sensitive, so matches at any
    /// depth are included and several may be returned.
    /// </summary>
    public Bookmarks ExtractBookmarks(string title)
    {
        Bookmarks result = new Bookmarks();
        foreach (Bookmark bookmark in ExtractBookmarks())
        {
            if (bookmark.Title.Trim() == title.Trim())
            {
                result.Add(bookmark);
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the ChildItems of the first pre-order match by trimmed title, or an empty collection
    /// when nothing matches.
    /// </summary>
    public Bookmarks ExtractBookmarks(Bookmark bookmark)
    {
        foreach (Bookmark candidate in ExtractBookmarks())
        {
            if (candidate.Title.Trim() == bookmark.Title.Trim())
            {
                return candidate.ChildItems;
            }
        }
        return new Bookmarks();
    }

    [Obsolete("Use PdfBookmarkEditor.ExportBookmarksToHtml instead.")]
    public void ExtractBookmarksToHTML(string pdfFile, string cssFile)
    {
        // The output path is the PDF's directory and its name without extension, followed by a
        // looked-up suffix.
        string basePath = Path.Combine(Path.GetDirectoryName(pdfFile), Path.GetFileNameWithoutExtension(pdfFile));
        ExportBookmarksToHtml(pdfFile, basePath + MessageLookup.GetString(1581031871));
    }

    /// <summary>
    /// The declaration is written raw before the root element. With no outlines, the helper's loop
    /// gets null and the root is left empty. Close releases the file.
    /// </summary>
    public void ExportBookmarksToXML(string xmlFile)
    {
        XmlTextWriter writer = new XmlTextWriter(xmlFile, Encoding.GetEncoding(MessageLookup.GetString(1580485676))) { Formatting = Formatting.Indented };
        writer.WriteRaw(MessageLookup.GetString(1581031497));
        writer.WriteStartElement(MessageLookup.GetString(1581031544));
        WriteXmlOutlineItems(writer, this.Document.Outlines.First);
        writer.WriteEndElement();
        writer.Close();
    }

    public void ExportBookmarksToXML(Stream stream)
    {
        // Flush is used here, not Close, so the caller's stream stays open after the export.
        XmlTextWriter writer = new XmlTextWriter(stream, Encoding.GetEncoding(MessageLookup.GetString(1580485676))) { Formatting = Formatting.Indented };
        writer.WriteRaw(MessageLookup.GetString(1581031497));
        writer.WriteStartElement(MessageLookup.GetString(1581031544));
        WriteXmlOutlineItems(writer, this.Document.Outlines.First);
        writer.WriteEndElement();
        writer.Flush();
    }

    public void ImportBookmarksWithXML(string xmlFile)
    {
        // A DTD is skipped, not processed, and insignificant whitespace is skipped, so the import
        // sees only element and text nodes.
        using FileStream fileStream = File.OpenRead(xmlFile);
        using XmlTextReader reader = new XmlTextReader(fileStream) { DtdProcessing = DtdProcessing.Ignore, WhitespaceHandling = WhitespaceHandling.None };
        // Reads from the bound document's import helper with a null parent argument.
        ImportOutlineItems(reader, this.Document, null);
        reader.Close();
    }

    public void ImportBookmarksWithXML(Stream stream)
    {
        // Uses the same reader settings as the file overload.
        XmlTextReader reader = new XmlTextReader(stream) { DtdProcessing = DtdProcessing.Ignore, WhitespaceHandling = WhitespaceHandling.None };
        ImportOutlineItems(reader, this.Document, null);
        reader.Close();
    }

    /// <summary>
    /// Opens its own Document from inPdfFile and disposes of it when the method ends. It writes a
    /// head with a title taken from the output file name, a meta element carrying the encoding's
    /// web name, and a style block, followed by the body.
    /// </summary>
    public static void ExportBookmarksToHtml(string inPdfFile, string outHtmlFile)
    {
        using Document document = new Document(inPdfFile);
        Encoding encoding = Encoding.UTF8;
        XmlTextWriter writer = new XmlTextWriter(outHtmlFile, encoding);
        writer.Formatting = Formatting.Indented;
        writer.WriteDocType(MessageLookup.GetString(1580695755), null, null, null);
        writer.WriteStartElement(MessageLookup.GetString(1580695755));
        writer.WriteStartElement(MessageLookup.GetString(1580594623));
        writer.WriteStartElement(MessageLookup.GetString(1580717654));
        writer.WriteString(Path.GetFileNameWithoutExtension(outHtmlFile));
        writer.WriteEndElement();
        writer.WriteStartElement(MessageLookup.GetString(1580670483));
        writer.WriteAttributeString(MessageLookup.GetString(1580725533), encoding.WebName);
        writer.WriteEndElement();
        writer.WriteStartElement(MessageLookup.GetString(1580698838));
        writer.WriteAttributeString(MessageLookup.GetString(1580698809), MessageLookup.GetString(1580698802));
        writer.WriteString(MessageLookup.GetString(1581031433));
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteStartElement(MessageLookup.GetString(1580716514));
        // An empty outline produces a looked-up message instead of a list. Link targets use the
        // PDF's file name without its directory.
        if (document.Outlines.Count != 0)
        {
            WriteHtmlOutlineItems(writer, document.Outlines.First, Path.GetFileName(inPdfFile));
        }
        else
        {
            writer.WriteString(MessageLookup.GetString(1581031461));
        }
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.Close();
    }
}
