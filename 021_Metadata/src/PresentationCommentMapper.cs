using Aspose.Slides;

/// <summary>
/// Converts specific information about a presentation comment.
/// </summary>
///
internal sealed class PresentationCommentMapper
{
    /// <summary>
    /// Converts comment information.
    /// </summary>
    ///
    /// <returns>
    /// A <see cref="GalnoRas.Metadata.Formats.Document.PresentationComment"/>.
    /// </returns>
    ///
    ///<param name="comment">A presentation comment.</param>
    ///
    public GalnoRas.Metadata.Formats.Document.PresentationComment ToPresentationComment(IComment comment)
    {
        GalnoRas.Metadata.Formats.Document.PresentationComment data = new GalnoRas.Metadata.Formats.Document.PresentationComment();
        // Author and Slide are dereferenced without checks, so a comment whose author or slide is
        // null makes this throw instead of returning a partial record.
        data.SetAuthor(comment.Author.Name);
        data.SetText(comment.Text);
        data.SetCreatedTime(comment.CreatedTime);
        data.SetSlideNumber(comment.Slide.SlideNumber);
        return data;
    }
}
