/*
 * Writes a threaded-comments XML part. It writes the declaration, then a root element carrying the
 * ThreadedComments namespace and a second namespace from the export settings. Next comes one child
 * element per comment, in list order, each with its attributes and a text child, and finally the
 * closing tags. Every attribute of an element must be written before its child element, and each
 * element is closed with WriteFullEndElement.
 */
using Aspose.Cells;

internal sealed class ThreadedCommentWriter : PartWriterBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlag]
    private System.Collections.Generic.List<ThreadedComment> comments;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlag]
    private ExportContext7 context;

    internal ThreadedCommentWriter(ExportContext7 context, System.Collections.Generic.List<ThreadedComment> comments)
    {
        this.comments = comments;
        this.context = context;
    }

    internal override void WriteContent(XmlStreamWriter writer)
    {
        writer.WriteDeclaration();
        writer.WriteSimpleElement(StringTable.GetString(-301166866));
        writer.WriteEscapedAttribute(StringTable.GetString(-301380479), SpreadsheetNamespaces.ThreadedComments);
        writer.WriteEscapedAttribute(StringTable.GetString(-301293904), context.Settings.GetNamespace());
        foreach (ThreadedComment comment in comments)
        {
            writer.WriteSimpleElement(StringTable.GetString(-301166889));
            // Row and column go through CellsHelper.CellIndexToName, so zero-based row 0, column 0
            // gives A1.
            writer.WriteEscapedAttribute(StringTable.GetString(-301281865), CellsHelper.CellIndexToName(comment.Row, comment.Column));
            // Catches the default DateTime, whose year is 1, and writes an empty attribute instead
            // of a formatted date.
            if (comment.CreatedTimeValue.Year <= 1)
            {
                writer.WriteEscapedAttribute(StringTable.GetString(-301167047), string.Empty);
            }
            else
            {
                writer.WriteEscapedAttribute(StringTable.GetString(-301167047), comment.CreatedTimeValue.ToString(StringTable.GetString(-301167056)));
            }
            writer.WriteEscapedAttribute(StringTable.GetString(-301167087), comment.PersonId);
            writer.WriteEscapedAttribute(StringTable.GetString(-301379500), comment.CommentId);
            // The parent attribute is written only when ParentId is non-empty.
            if (!string.IsNullOrEmpty(comment.ParentId))
            {
                writer.WriteEscapedAttribute(StringTable.GetString(-301167102), comment.ParentId);
            }
            WriteTextElement(comment.NotesText, writer);
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
    }

    private void WriteTextElement(string text, XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.GetString(-301361690));
        // Null text still produces an empty element. When
        // EnumStringConverter.HasSurroundingWhitespace reports true, an extra namespaced attribute
        // is added before the text.
        if (text != null)
        {
            if (EnumStringConverter.HasSurroundingWhitespace(text))
            {
                writer.WriteAttributeWithNamespace(StringTable.GetString(-301121921), null, StringTable.GetString(-301121937));
            }
            writer.WriteText(text);
        }
        writer.WriteFullEndElement();
    }
}
