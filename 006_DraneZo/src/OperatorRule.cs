/*
 * Recognizes list items opened by a '-', '+' or '*' marker. CanHandle looks ahead on a marked
 * cursor and accepts the line only when the indentation plus the carried indent is at most 3 and
 * the marker is followed by whitespace, end of input, or a TryMatchChar match. BuildStyle consumes
 * the same prefix, records indent, marker and spacing as render items, pushes a list item node and
 * returns a status carrying the item's width.
 */
using System;
using System.Linq;

internal sealed class OperatorRule : ProcessorBase3
{
    public override bool CanHandle(IDocumentModel2 model)
    {
        using (TextCursor cursor = model.GetCursor().Mark(false)) {
            TextBuffer source = cursor.GetSource();
            IndexRange indent = ReaderExtensions.ReadWhile(cursor, new Func<char, bool>(CharClass.IsSpaceOrTab));
            int indentWidth = TextExtensions3.MeasureIndent(source.Slice(indent));
            SlotKey status = model.GetStatus();
            // Example: a carried 1 plus 2 columns of indent gives 3 and passes, while any total of
            // 4 or more is rejected.
            if (indentWidth + status.GetFirst() > 3)
                return false;
            char marker = cursor.NextChar();
            if (marker != '-' && marker != '+' && marker != '*')
                return false;
            if (ReaderExtensions.TryMatchChar(cursor)) {
                HostObject last = Enumerable.LastOrDefault<HostObject>(model.GetNodes());
                TargetWrapper target = last == null ? null : last.GetFrame() as TargetWrapper;
                return last == null || target == null;
            }
            char next = cursor.PeekChar();
            if (next == '\0' || ' ' == next || '\t' == next || '\r' == next || '\n' == next)
                return true;
            return false;
        }
    }

    public override SlotKey BuildStyle(IDocumentModel2 model)
    {
        int width;
        TextCursor cursor = model.GetCursor().Mark();
        TextBuffer source = cursor.GetSource();
        IndexRange range;
        ValueRenderer marker;
        HandlerAdapter item;
        SlotKey status = model.GetStatus();
        width = status.GetFirst();
        IndexRange indent = ReaderExtensions.ReadWhile(cursor, new Func<char, bool>(CharClass.IsSpaceOrTab));
        width += TextExtensions3.MeasureIndent(source.Slice(indent));
        // Reads the whole run of marker characters, so width grows by the run's length, not just
        // by one.
        range = ReaderExtensions.ReadWhileAny(cursor, new char[] { '-', '+', '*' });
        marker = model.GetRenderer().CreateLiteral(source, range);
        width += marker.GetStyle().GetLength();
        item = model.GetRenderer().CreateListItem(model.GetRenderer().CreateMarker(marker));
        if (!indent.IsEmpty())
            item.LeadingItems().Add(model.GetRenderer().CreateWhitespace(source, indent));
        int offset = 0;
        PageElementHandler handler;
        IndexRange space;
        if (!ReaderExtensions.TryMatchChar(cursor)) {
            if (cursor.PeekChar() == ' ') {
                space = ReaderExtensions.ReadOne(cursor);
                marker.TrailingItems().Add(model.GetRenderer().CreateWhitespace(source, space));
                width++;
            }
            range = ReaderExtensions.ReadWhileAny(cursor, new char[] { ' ', '\t' });
            // The spaces and tabs after the single space are measured but not consumed: the cursor
            // goes back to their start, while their length still counts toward width.
            cursor.Seek(range.GetStart());
            width += range.GetLength();
            if (TextExtensions3.MeasureIndent(source.Slice(range)) >= 4) {
                handler = Enumerable.FirstOrDefault<PageElementHandler>(SequenceExtensions3.EnumerateItems(model));
                if (handler != null && handler is TextRunHandler) {
                    // When that run measures at least 4 and the first handler is a TextRunHandler,
                    // its length is taken back out and only one character is counted and consumed:
                    // a tab adds 2 and sets offset 2, a space adds 1. Example: '- ' gives width 2,
                    // a following four-column run of spaces raises it to 6, and this step brings
                    // it to 2 and then 3.
                    width -= range.GetLength();
                    switch (cursor.PeekChar()) {
                        case '\t':
                            offset = 2;
                            width += 2;
                            break;
                        case ' ':
                            width++;
                            break;
                    }
                    range = ReaderExtensions.ReadOne(cursor);
                    marker.TrailingItems().Add(model.GetRenderer().CreateWhitespace(source, range));
                }
            }
        } else {
            width++;
        }
        if (item.Commands().Count == 0)
            item.Commands().Add(model.GetRenderer().CreateLiteral(source, IndexRange.Empty(cursor.GetPosition())));
        HostObject node = model.PushNode(item);
        node.SetProperty(StringDecoder2.GetString(1580483697), width);
        node.SetProperty(StringDecoder2.GetString(1580268391), marker.Render());
        status = SlotKey.KindThree;
        status = status.WithFirst(offset);
        // The returned status keeps offset as its first value and adds width to the model's
        // previous second value.
        return status.WithSecond(model.GetStatus().GetSecond() + width);
    }
}
