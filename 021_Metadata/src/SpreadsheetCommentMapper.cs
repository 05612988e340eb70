/*
 * Copies an Aspose.Cells comment's author, text and position into a SpreadsheetComment, turning
 * zero-based row, column and sheet index into one-based numbers.
 */
using Aspose.Cells;
using GalnoRas.Metadata.Formats.Document;
using System;

internal sealed class SpreadsheetCommentMapper
{
    public SpreadsheetComment MapComment(Comment comment,Worksheet s)
    {
        SpreadsheetComment cmnt = new SpreadsheetComment();
        cmnt.SetAuthor(comment.Author);
        cmnt.SetColumn(comment.Column + 1);
        cmnt.SetText(comment.Note);
        cmnt.SetRow(comment.Row + 1);
        cmnt.SetSheetNumber(s.Index + 1);
        return cmnt;
    }
}
