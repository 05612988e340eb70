using System;
using System.Linq;

internal sealed class BracketOpenRule : PageElementHandler
{
    /// <summary>
    /// Accepts an opening bracket preceded by at most three columns of indent, unless the last
    /// node's frame is a TargetWrapper. The cursor is marked, and the mark is released at the end
    /// of the using block.
    /// </summary>
    public override bool CanHandle(IDocumentModel2 document)
    {
        using (TextCursor cursor = document.GetCursor().Mark(false))
        {
            TextBuffer source = cursor.GetSource();
            IndexRange range = ReaderExtensions.ReadWhile(cursor, new Func<char, bool>(CharClass.IsSpace));
            if (TextExtensions3.MeasureIndent(source.Slice(range)) > 3)
            {
                return false;
            }

            if (cursor.PeekChar() != '[')
            {
                return false;
            }

            HostObject last = document.GetNodes().LastOrDefault();
            if (last != null && last.GetFrame() is TargetWrapper)
            {
                return false;
            }

            return true;
        }
    }

    private SlotKey Rewind(TextCursor cursor, int position)
    {
        cursor.Seek(position);
        return SlotKey.KindZero;
    }
}
