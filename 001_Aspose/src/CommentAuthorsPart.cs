/*
 * Writes a collection of threaded-comment authors as one XML part. The part is an XML declaration,
 * then a root element carrying SpreadsheetNamespaces.ThreadedComments and an attribute value taken
 * from the export settings, then one child element per author. Each child holds the author's Name,
 * InternalId, UserId and ProviderId as escaped attributes and is closed with WriteFullEndElement.
 */
using System.Diagnostics;
using Aspose.Cells;

internal sealed class CommentAuthorsPart : PartWriterBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private ThreadedCommentAuthorCollection authors;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private ExportContext7 context;

    internal CommentAuthorsPart(ExportContext7 context, ThreadedCommentAuthorCollection authors)
    {
        this.authors = authors;
        this.context = context;
    }

    internal override void WriteContent(XmlStreamWriter writer)
    {
        writer.WriteDeclaration();
        writer.WriteSimpleElement(StringTable.GetString(-301166942));
        writer.WriteEscapedAttribute(StringTable.GetString(-301380479), SpreadsheetNamespaces.ThreadedComments);
        writer.WriteEscapedAttribute(StringTable.GetString(-301293904), context.Settings.GetAttributeValue());
        // Authors are written in the collection's enumeration order; an empty collection still
        // produces the root element, with no children.
        foreach (ThreadedCommentAuthor author in authors)
        {
            writer.WriteSimpleElement(StringTable.GetString(-301166959));
            writer.WriteEscapedAttribute(StringTable.GetString(-301154591), author.Name);
            writer.WriteEscapedAttribute(StringTable.GetString(-301379500), author.InternalId);
            writer.WriteEscapedAttribute(StringTable.GetString(-301166964), author.UserId);
            writer.WriteEscapedAttribute(StringTable.GetString(-301166849), author.ProviderId);
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
    }
}
