/*
 * Parses an inline span delimited by runs of backticks. IsNewLine only checks that the next
 * character is a backtick (code 96). ScanNewLine then reads the opening run, searches forward for
 * a closing run of the same length, and parses the text between the two runs as inlines with a
 * fresh copy of the standard profile. If no closing run matches, the cursor is returned to its
 * starting position and an empty status is returned.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
internal sealed class CodeSpanRule : RenderNode
{
    public override bool IsNewLine(ParseContext2 a)
    {
        return 96 == a.__n74b1fb1dc4916e6590343cda().PeekChar();
    }

    public override StatusKey ScanNewLine(ParseContext2 a)
    {
        TextCursor cursor = a.__n74b1fb1dc4916e6590343cda();
        TextBuffer text = a.__n74b1fb1dc4916e6590343cda().GetSource();
        MarkupWriter2 span;
        int num = cursor.GetPosition();
        // When a backtick directly precedes the start, no closing run is accepted, so the scan
        // reaches the end and the cursor is reset.
        bool flag = '`' == cursor.PeekChar(-1);
        IndexRange open = ReaderExtensions.ReadWhileAny(cursor, new[] { '`' });
        while (cursor.PeekChar() != 0)
        {
            ReaderExtensions.ReadWhile(cursor, l => '`' != l);
            IndexRange close = ReaderExtensions.ReadWhileAny(cursor, new[] { '`' });
            // For example, an opening run of two backticks is closed only by a later run of
            // exactly two; runs of one or three are skipped.
            if (open.GetLength() == close.GetLength() && !flag)
            {
                span = a.__n39d70d282e2ae6bfd5bfe4bc().fvos(a.__n39d70d282e2ae6bfd5bfe4bc().fvoh(text, open), a.__n39d70d282e2ae6bfd5bfe4bc().fvoh(text, close));
                IndexRange inner = IndexRange.FromStartLength(open.GetEnd(), close.GetStart() - open.GetEnd());
                TextBuffer subText = text.Slice(inner);
                List<RenderNode> childs = System.Linq.Enumerable.ToList(MarkdownParser.StandardProfile);
                MarkdownParser.ParseInlines(a, childs, subText, span);
                a.__n72e6ed4ee229fc2652542484(span);
                return StatusKey.fpur;
            }
        }

        cursor.Seek(num);
        return StatusKey.Empty;
    }
}
