/*
 * Converts comments between the word-processing library model and WordProcessingComment.
 */
using ZenbeMex;
using GalnoRas.Metadata.Formats.Document;
using Comment = ZenbeMex.Comment;

internal sealed class WordCommentConverter
{
    public WordProcessingComment ToMetadata(Comment comment) {
        string text = comment.GetText();
        // Drops the first and last characters, so "[abc]" becomes "abc". Text shorter than two
        // characters makes Substring throw.
        string trimmedText = text.Substring(1, text.Length - 2);
        return new GalnoRas.Metadata.Formats.Document.WordProcessingComment(comment.Id, comment.Author, comment.Initial, trimmedText, comment.DateTime);
    }
    public void ApplyTo(WordProcessingComment source, Comment comment) {
        Comment target = comment;
        // Null initials, author and text are stored as empty strings.
        string initials = source.Initials ?? string.Empty;
        target.Initial = initials;
        comment.Author = source.Author ?? string.Empty;
        comment.DateTime = source.CreatedDate;
        comment.SetText(source.Text ?? string.Empty);
    }

}
