/*
 * Writes a sheet's comments as a comments XML part: an authors list, then one comment element per
 * cell comment with its rich text split into runs. The constructor builds the author table from
 * the sheet's comment list, and WriteContent must run against the same list, since each comment
 * looks up its author id in that table. WriteContent writes nothing when the workbook's comment
 * state is empty.
 */
using System.Collections;
using Aspose.Cells;

internal sealed class CommentsPartWriter : PartWriterBase
{
	private SheetSaveWriter writer;
	private Hashtable authorIds;
	private ArrayList authors;
	/// <summary>
	/// Author ids are handed out in first-seen order: the first distinct author gets the string
	/// form of 0, the next the string form of 1, and so on. Hashtable returns null for a missing
	/// key, so repeated authors are skipped.
	/// </summary>
	internal CommentsPartWriter(SheetSaveWriter c)
	{
		writer = c;
		authorIds = new Hashtable();
		authors = new ArrayList();
		for (int i = 0; i < writer.Sheet.CommentList.Count; i++)
		{
			Comment o = writer.Sheet.CommentList[i];
			if (authorIds[o.AuthorName] == null)
			{
				authorIds.Add(o.AuthorName, EnumStringConverter.IntToString(authors.Count));
				authors.Add(o.AuthorName);
			}
		}
	}
	internal override void WriteContent(XmlStreamWriter c)
	{
		// An empty comment state yields an empty part with no root element at all.
		if (writer.Book.CommentState.IsEmpty())
		{
			return;
		}
		c.WriteStandalone(true);
		c.WriteSimpleElement("xml");
		c.WriteEscapedAttribute("version", writer.Context.Options.GetVersionText());
		c.WriteEscapedAttribute("encoding", "UTF-8");
		c.WriteEscapedAttribute("standalone", "yes");
		c.WriteEscapedAttribute("xmlns", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
		c.WriteSimpleElement("authors");
		for (int i = 0; i < authors.Count; i++)
		{
			c.WriteSimpleElement("author");
			c.WriteText((string)authors[i]);
			c.WriteFullEndElement();
		}
		// Closes authors; the last two end calls below close commentList and the root element
		// opened above.
		c.WriteFullEndElement();
		c.WriteSimpleElement("commentList");
		for (int i = 0; i < writer.Sheet.CommentList.Count; i++)
		{
			Comment o = writer.Sheet.CommentList[i];
			WriteComment(c, o);
		}
		c.WriteFullEndElement();
		c.WriteFullEndElement();
		c.WriteNewLineIfIndented();
		c.Flush();
	}
	[BoolFlag(true)]
	private void WriteComment(XmlStreamWriter c, Comment e)
	{
		c.WriteSimpleElement("comment");
		string r = CellsHelper.CellIndexToName(e.Row, e.Column);
		c.WriteEscapedAttribute("ref", r);
		// The id string comes from the constructor's table; a comment added after construction
		// would find no entry.
		c.WriteEscapedAttribute("authorId", (string)authorIds[e.AuthorName]);
		// The guid and ID attributes are written only when the comment has a non-empty CommentId.
		if (!string.IsNullOrEmpty(e.CommentId))
		{
			c.WriteEscapedAttribute("guid", "{EF685CC8-D400-493e-9F18-653A5E3BE56A}");
			c.WriteEscapedAttribute("ID", e.CommentId);
		}
		c.WriteSimpleElement("text");
		ArrayList temp;
		Font font;
		Font mux;
		string txt;
		temp = e.GetRichText().GetCharacters(false, false);
		{
			int count = temp.Count;
			// Each font setting covers the span from StartIndex for Length characters of the
			// comment text and becomes one run.
			for (int i = 0; i < count; i++)
			{
				FontSetting fi = (FontSetting)temp[i];
				mux = fi.GetFont();
				font = mux;
				// A setting with no font of its own falls back to its owner's default font.
				if (font == null)
				{
					font = fi.GetOwner().DefaultFont;
				}
				txt = e.GetRichText().Text.Substring(fi.StartIndex, fi.Length);
				WriteRun(c, font, txt);
			}
		}
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}
	[BoolFlag(true)]
	private void WriteRun(XmlStreamWriter c, Font style, string write)
	{
		c.WriteSimpleElement("r");
		// A null font yields a run with no rPr, only text.
		if (style != null)
		{
			c.WriteSimpleElement("rPr");
			StylesPartWriter.WriteFont(style, c, "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
			c.WriteFullEndElement();
		}
		c.WriteSimpleElement("t");
		// Text with whitespace at either end gets the space attribute in the XML namespace.
		if (write != null && EnumStringConverter.HasSurroundingWhitespace(write))
		{
			c.WriteAttributeWithNamespace("space", null, "http://www.w3.org/XML/1998/namespace");
		}
		string writed = write;
		c.WriteText(writed);
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}
}
