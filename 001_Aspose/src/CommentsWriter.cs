/*
 * Writes a sheet's comments as records: an entry header, then an author list, then one group per
 * comment, all between records 628 and 629. The constructor collects the distinct authors of
 * writer.Sheet.ciym in first-seen order. WriteComment refers to each author by the position stored
 * then, not by name, so the author section has to come before the comments.
 */
using System;
using System.Collections;
using Aspose.Cells;

internal class CommentsWriter : RecordWriterBase
{
    private SheetSaveWriter writer;
    /// <summary>
    /// authorIndexes maps each author key to its position, and authors[n] is always the author
    /// stored with index n, which is why WriteAuthors can write them in list order.
    /// </summary>
    Hashtable authorIndexes;
    ArrayList authors;

    /// <summary>
    /// Creates an instance of <see cref="CommentsWriter"/> class.
    /// </summary>
    internal CommentsWriter(SheetSaveWriter insertor)
    {
        writer = insertor;
        authorIndexes = new Hashtable();
        authors = new ArrayList();

        for (int i = 0; i < writer.Sheet.ciym.Count; i++)
        {
            Comment comment = writer.Sheet.ciym[i];
            // Hashtable returns null for a missing key, so only the first comment by each author
            // adds an entry; a null ccwk key makes the lookup throw ArgumentNullException.
            if (authorIndexes[comment.ccwk] == null)
            {
                authorIndexes.Add(comment.ccwk, authors.Count);
                authors.Add(comment.ccwk);
            }
        }
    }

    internal override void WriteContent(ArchiveEntryStream stream)
    {
        StreamHelper.CreateEntry(tvg, stream);
        RecordBase begindoaa = new RecordBase(628);
        begindoaa.syi(stream);

        WriteAuthors(stream);

        WriteComments(stream);

        RecordBase endtoaa = new RecordBase(629);
        endtoaa.syi(stream);
    }

    private void WriteAuthors(System.IO.Stream stream)
    {
        RecordBase bgalt = new RecordBase(630);
        bgalt.syi(stream);
        for (int i = 0; i < authors.Count; i++)
        {
            StringRecord7 at = new StringRecord7((string)authors[i]);
            at.syi(stream);
        }
        RecordBase endlt = new RecordBase(631);
        endlt.syi(stream);
    }

    private void WriteComments(System.IO.Stream stream)
    {
        RecordBase bgedcoaa = new RecordBase(633);
        bgedcoaa.syi(stream);

        for (int i = 0; i < writer.Sheet.ciym.Count; i++)
        {
            Comment comment = writer.Sheet.ciym[i];
            WriteComment(comment, stream);
        }

        RecordBase endcoaa = new RecordBase(634);
        endcoaa.syi(stream);
    }

    private void WriteComment(Comment comment, System.IO.Stream stream)
    {
        CommentShapeKey coaa = new CommentShapeKey((int)authorIndexes[comment.Author], comment);
        coaa.syi(stream);

        // The text record is written only when the comment has text, and record 636 closes the
        // group either way.
        if (comment.ccwq().Text != null)
        {
            CommentText stdt = new CommentText();
            stdt.unh(comment.ccwq(), writer.Book);
            stdt.syi(stream);
        }

        RecordBase endsocoaa = new RecordBase(636);
        endsocoaa.syi(stream);
    }
}
