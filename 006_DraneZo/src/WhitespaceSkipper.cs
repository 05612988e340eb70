/// <summary>
/// Recognises a line break made of two or more trailing tabs or spaces.
/// </summary>
internal sealed class WhitespaceSkipper : RenderNode
{
    public override bool IsNewLine(ParseContext2 context)
    {
        TextCursor cursor = context.GetCursor();
        bool result = false;
        // IsNewLine only looks ahead: the start position is saved and restored, so the cursor does
        // not move whatever the result.
        int start = cursor.GetPosition();
        char current = cursor.PeekChar();
        if (current == '\t' || current == ' ')
        {
            // A match needs two or more tabs or spaces followed by a newline or carriage return:
            // two spaces then a newline match, but one space then a newline does not.
            if (ReaderExtensions.ReadWhile(cursor, c => c == '\t' || c == ' ').GetLength() >= 2)
            {
                char next = cursor.PeekChar();
                result = next == '\n' || next == '\r';
            }
        }

        if (cursor.GetPosition() != start)
        {
            cursor.Seek(start);
        }

        return result;
    }

    public override StatusKey ScanNewLine(ParseContext2 context)
    {
        IndexRange whitespace = default(IndexRange);
        TextCursor cursor = context.GetCursor();
        char current = cursor.PeekChar();
        if (current == '\t' || current == ' ')
        {
            whitespace = ReaderExtensions.ReadWhile(cursor, c => c == '\t' || c == ' ');
        }

        // NextChar consumes the break character; when a carriage return is followed by a line
        // feed, the cursor also advances past the feed so the pair counts as one break.
        if (cursor.NextChar() == '\r' && cursor.PeekChar() == '\n')
        {
            cursor.Advance();
        }

        int end = cursor.GetPosition();
        // The span starts where the whitespace run ended and covers the line break characters read
        // after it.
        IndexRange span = new IndexRange(whitespace.GetEnd(), end - whitespace.GetEnd());
        context.AddNode((RenderProcessorBase)context.GetFactory().CreateLineBreak(context.GetFactory().CreateWhitespace(context.GetParent(), whitespace), context.GetParent(), span));
        return StatusKey.Matched;
    }
}
