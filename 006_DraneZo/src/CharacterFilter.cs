/// <summary>
/// Detects a line break by peeking one character; ScanNewLine then consumes the whole run of break
/// characters and sets a token for that range, at the current position, as the context's processor.
/// </summary>
internal sealed class CharacterFilter : RenderNode
{
    public override bool IsNewLine(ParseContext2 context)
    {
        return CharClass.IsLineBreak(context.GetReader().Peek());
    }

    public override StatusKey ScanNewLine(ParseContext2 context)
    {
        IndexRange range = ReaderExtensions.ReadWhile(context.GetReader(), CharClass.IsLineBreak);

        context.SetProcessor((RenderProcessorBase)context.GetFactory().CreateToken(context.GetPosition(), range));

        return StatusKey.Continue;
    }
}
