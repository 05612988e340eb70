/*
 * Works on the workbook held by the loader context: Process removes the comments from each
 * worksheet, while ExtractComments maps each comment to a SpreadsheetComment, so extraction must
 * run before Process to find anything.
 */
using System.Collections.Generic;
using Aspose.Cells;
using GalnoRas.Metadata.Formats.Document;

internal sealed class WorkbookCommentExtractor : StateBase
{
    private readonly SpreadsheetCommentMapper _commentMapper;

    public WorkbookCommentExtractor(WorkbookLoader loader) : base(loader)
    {
        _commentMapper = new SpreadsheetCommentMapper();
    }

    public override void Process()
    {
        var workbook = GetContext().GetDocument();
        foreach (Worksheet worksheet in workbook.Worksheets)
        {
            worksheet.ClearComments();
        }
    }

    public SpreadsheetComment[] ExtractComments()
    {
        var comments = new List<SpreadsheetComment>();

        foreach (Worksheet worksheet in GetContext().GetDocument().Worksheets)
        {
            foreach (Comment comment in worksheet.Comments)
            {
                try
                {
                    // A comment that fails to map is skipped, and the remaining comments are still
                    // collected.
                    comments.Add(_commentMapper.MapComment(comment, worksheet));
                }
                catch { }
            }
        }
        // When there are no comments, the result is null rather than an empty array.
        return comments.Count > 0 ? comments.ToArray() : null;
    }
}
