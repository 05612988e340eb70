/// <summary>
/// Visitor with one Visit overload per element type: text and image runs, hyperlinks, footnotes,
/// list items, shading, borders, frame sets and comments.
/// </summary>
internal interface IVisitor4
{
    void Visit(TextRun p0);

    void Visit(ImageRun p0);

    void Visit(Hyperlink2 p0);

    void Visit(Footnote p0);

    void Visit(ListItem p0);

    void Visit(Shading p0);

    void Visit(Border p0);

    void Visit(FrameSet p0);

    void Visit(Comment p0);
}
