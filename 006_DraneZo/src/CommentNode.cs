/// <summary>
/// Node that holds a title and an inline flag between two grid positions. Both are set only through
/// the constructor, since the setters are private. It always reports the comment event kind, passes
/// itself to an acceptor's Visit, and builds its text form from the flag and the title.
/// </summary>
internal sealed class CommentNode : TwoOperandNode
{
    private string title;

    private bool inline;

    public CommentNode(string title, bool inline, LayerGrid start, LayerGrid end) : base(start, end)
    {
        this.SetTitle(title);
        this.SetInline(inline);
    }

    internal string GetTitle() => this.title;

    private void SetTitle(string value)
    {
        this.title = value;
    }

    internal bool IsInline() => this.inline;

    private void SetInline(bool value)
    {
        this.inline = value;
    }

    /// <inheritdoc />
    internal override EventKind Build()
    {
        // The kind does not depend on the title or the inline flag, so every instance yields
        // EventKind.Comment.
        return EventKind.Comment;
    }

    /// <inheritdoc />
    public override void Accept(IAcceptor acceptor) => acceptor.Visit(this);

    /// <inheritdoc />
    public override string ToString() => string.Concat(
        StringDecoder2.GetString(1580711842),
        IsInline() ? StringDecoder2.GetString(1581218563) : StringDecoder2.GetString(1580928120),
        StringDecoder2.GetString(1579474881),
        GetTitle(),
        StringDecoder2.GetString(1580709332));
}
