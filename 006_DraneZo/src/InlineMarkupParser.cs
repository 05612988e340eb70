/*
 * Recognises lines that open or continue a quote block marked by '>'. CanHandle only peeks.
 * BuildStyle consumes the marker and pushes a new quote block onto the model. GetDefaultStyle adds
 * a later line's marker to the block taken from the host frame. Indentation wider than three
 * columns rules a marker out, and a rejected line seeks the cursor back to where it started.
 */
using System;
using System.Linq;

internal sealed class InlineMarkupParser : PageElementHandler
{
    public override bool CanHandle(IDocumentModel2 a)
    {
        using (TextCursor cursor = a.GetCursor().Mark(false))
        {
            IndexRange indent = ReaderExtensions.ReadWhile(cursor, new Func<char, bool>(CharClass.IsSpaceOrTab));
            // The indent counts together with the status's first value, so with a first value of
            // 2, two spaces already reach 4 and reject.
            if (TextExtensions3.MeasureIndent(cursor.GetSource().Slice(indent)) + a.GetStatus().GetFirst() > 3)
                return false;
            return cursor.NextChar() == '>';
        }
    }

    public override SlotKey BuildStyle(IDocumentModel2 a)
    {
        TextCursor cursor = a.GetCursor().Mark();
        TextBuffer text = cursor.GetSource();
        IndexRange indent = ReaderExtensions.ReadWhile(cursor, new Func<char, bool>(CharClass.IsSpaceOrTab));
        ValueRenderer marker = a.GetRenderer().CreateMarker(text, ReaderExtensions.ReadOne(cursor));
        if (!indent.IsEmpty())
            marker.LeadingItems().Add(a.GetRenderer().CreateTrivia(text, indent));
        char next = cursor.PeekChar();
        int index = 0;
        if (next == ' ' || next == '\t')
        {
            // A tab after the marker is still consumed as one character, but the returned key then
            // carries 2 instead of 0 through WithFirst.
            if (next == '\t')
                index = 2;
            marker.TrailingItems().Add(a.GetRenderer().CreateTrivia(text, IndexRange.FromStartLength(cursor.GetPosition(), 1)));
            cursor.Advance();
        }
        SerializableStructure block = a.GetRenderer().CreateQuoteBlock();
        block.Commands().Add(marker);
        // Scans the run of spaces only to find where it starts, then seeks back so those spaces
        // stay in the block's content.
        IndexRange spaces = ReaderExtensions.ReadWhileAny(cursor, new char[1]{ ' ' });
        cursor.Seek(spaces.GetStart());
        a.PushNode(block);
        return SlotKey.KindThree.WithFirst(index);
    }

    public override SlotKey GetDefaultStyle(HostObject a, IDocumentModel2 b)
    {
        TextCursor cursor = b.GetCursor().Mark();
        TextBuffer text = cursor.GetSource();
        int start = cursor.GetPosition();
        IndexRange indent = ReaderExtensions.ReadWhile(cursor, new Func<char, bool>(CharClass.IsSpaceOrTab));
        if (TextExtensions3.MeasureIndent(cursor.GetSource().Slice(indent)) > 3)
        {
            cursor.Seek(start);
            return SlotKey.KindZero;
        }
        SerializableStructure block = (SerializableStructure) (object) a.GetFrame();
        if (cursor.PeekChar() != '>')
        {
            // When the first handler in the model's sequence is a TypeCheckHandler, the block
            // still gets a marker with an empty range for this line before the line is rejected.
            if (System.Linq.Enumerable.FirstOrDefault<PageElementHandler>(SequenceExtensions3.EnumerateItems(b)) is TypeCheckHandler)
                block.Commands().Add(b.GetRenderer().CreateMarker(text, IndexRange.Empty()));
            cursor.Seek(start);
            return SlotKey.KindZero;
        }
        ValueRenderer marker = b.GetRenderer().CreateMarker(text, ReaderExtensions.ReadOne(cursor));
        if (!indent.IsEmpty())
            marker.LeadingItems().Add(b.GetRenderer().CreateTrivia(text, indent));
        // Unlike BuildStyle, only a space is taken as trailing trivia here; a tab after the marker
        // is left in the content.
        if (cursor.PeekChar() == ' ')
        {
            marker.TrailingItems().Add(b.GetRenderer().CreateTrivia(text, IndexRange.FromStartLength(cursor.GetPosition(), 1)));
            cursor.Advance();
        }
        block.Commands().Add(marker);
        return SlotKey.KindThree;
    }
}
