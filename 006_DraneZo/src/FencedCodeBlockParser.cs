/// <summary>
/// Recognizes and builds an element from a line of three or more identical '-', '_' or '*'
/// characters. CanHandle works on a cursor opened inside a using block and allows at most three
/// columns of indent before the first marker. BuildStyle rereads the same text and makes a value
/// node spanning the first to the last marker. It keeps the indent, any trailing spaces and the
/// remaining source as trivia, then pushes and completes the node.
/// </summary>
internal sealed class FencedCodeBlockParser : PageElementHandler
{
    public override bool CanHandle(IDocumentModel2 model)
    {
        using (TextCursor cursor = model.GetCursor().Mark(false))
        {
            TextBuffer source = cursor.GetSource();
            IndexRange indent = ReaderExtensions.ReadWhile(cursor, CharClass.IsBlank);
            if (TextExtensions3.MeasureIndent(source.Slice(indent)) > 3)
            {
                return false;
            }

            char marker = cursor.NextChar();
            if (marker != '-' && marker != '_' && marker != '*')
            {
                return false;
            }

            int count = 1;
            char current;
            // Scanning runs to the '\0' end, not only to the line break, so any non-whitespace
            // text after the markers rejects the input; "- - -" counts 3 and passes.
            while ((current = cursor.NextChar()) != '\0')
            {
                if (current == marker)
                {
                    count++;
                }
                else if (current != ' ' && current != '\t' && current != '\r' && current != '\n')
                {
                    return false;
                }
            }

            return count >= 3;
        }
    }

    public override SlotKey BuildStyle(IDocumentModel2 model)
    {
        TextCursor cursor = model.GetCursor().Mark();
        TextBuffer source = cursor.GetSource();
        IndexRange indent = ReaderExtensions.ReadWhile(cursor, CharClass.IsBlank);
        int start = cursor.GetPosition();
        int end = start;
        char marker = cursor.NextChar();
        char current;
        // Peeking leaves the line break unconsumed, and end moves one past each marker seen; for
        // example, "  * * *" gives start 2 and end 7.
        while ((current = cursor.PeekChar()) != '\0')
        {
            if (current == marker)
            {
                end = cursor.GetPosition() + 1;
            }

            if (current == '\r' || current == '\n')
            {
                break;
            }

            cursor.Advance();
        }

        IndexRange markerRange = IndexRange.FromStartEnd(start, end);
        ValueRenderer value = model.GetRenderer().CreateValue(source, markerRange);
        ProxyAdapter node = model.GetRenderer().CreateNode(value);
        IndexRange trailing = IndexRange.FromStartEnd(end, cursor.GetPosition());
        if (!indent.IsEmpty())
        {
            node.LeadingItems().Add(model.GetRenderer().CreateTrivia(source, indent));
        }

        if (!trailing.IsEmpty())
        {
            node.TrailingItems().Add(model.GetRenderer().CreateTrivia(source, trailing));
        }

        // Text from the line break to the end of the source becomes trailing trivia, so none of
        // the source is dropped.
        IndexRange rest = IndexRange.FromStartEnd(cursor.GetPosition(), source.Length());
        if (!rest.IsEmpty())
        {
            node.TrailingItems().Add(model.GetRenderer().CreateTrivia(source, rest));
        }

        model.PushNode(node).Complete();
        return SlotKey.KindFive;
    }
}
