/// <summary>
/// Finds a block that opens and closes with a line of exactly three dashes. CanHandle checks for
/// the block without consuming anything: each Reject or Accept puts the cursor back at its start
/// position. BuildStyle then consumes the block. It turns the two fence lines into marker nodes and
/// the lines between them into one content range, and pushes the result as a block node. It does
/// not repeat the TryMatchChar checks that CanHandle makes.
/// </summary>
internal sealed class DashDelimitedParser : PageElementHandler {
    public override bool CanHandle(IDocumentModel2 model) {
        TextCursor cursor = model.GetCursor();
        int start = cursor.GetPosition();
        using (TextCursor line = cursor.Mark()) {
            // The marked cursor must be at position 0 of its source, so the opening fence has to
            // start the line.
            if (line.GetPosition() != 0) {
                return Reject(cursor, start);
            }

            // The dash run must be exactly three long. For example, "--" or "----" rejects the
            // block.
            if (ReaderExtensions.ReadWhileAny(line, new char[] { '-' }).GetLength() != 3) {
                return Reject(cursor, start);
            }

            if (!ReaderExtensions.TryMatchChar(line)) {
                return Reject(cursor, start);
            }

            // Seeks to the end of the line source, so the whole opening line counts as read.
            line.Seek(line.GetSource().Length());
        }

        while (cursor.PeekChar() != 0) {
            using (TextCursor line = cursor.Mark()) {
                IndexRange dashes = ReaderExtensions.ReadWhileAny(line, new char[] { '-' });
                // A three-dash line is taken as the closing fence. It accepts only if TryMatchChar
                // also succeeds; otherwise the probe ends in a reject instead of scanning further.
                if (dashes.GetLength() == 3) {
                    if (ReaderExtensions.TryMatchChar(line)) {
                        return Accept(cursor, start);
                    }

                    return Reject(cursor, start);
                }

                if (dashes.GetLength() != 0) {
                    // A line that starts with two dashes or five dashes is rewound to its start,
                    // so TryMatchChar checks it from the beginning.
                    line.Seek(0);
                }

                // A content line on which TryMatchChar succeeds stops the probe with a reject.
                if (ReaderExtensions.TryMatchChar(line)) {
                    return Reject(cursor, start);
                }

                line.Seek(line.GetSource().Length());
            }
        }

        // Input that runs out before a closing fence is found rejects the block.
        return Reject(cursor, start);
    }

    private bool Accept(TextCursor cursor, int start) {
        cursor.Seek(start);
        return true;
    }

    private bool Reject(TextCursor cursor, int start) {
        cursor.Seek(start);
        return false;
    }

    public override SlotKey BuildStyle(IDocumentModel2 model) {
        TextCursor cursor = model.GetCursor();
        ValueRenderer opening, closing;
        TextBuffer source = model.GetCursor().GetSource();
        int start = cursor.GetPosition();
        using (TextCursor line = cursor.Mark()) {
            IndexRange dashes = ReaderExtensions.ReadWhileAny(line, new char[] { '-' });
            opening = model.GetRenderer().CreateMarker(line.GetSource(), dashes);
            // The text after the dashes, up to the end of the line, is attached to the opening
            // marker.
            opening.TrailingItems().Add(model.GetRenderer().CreateText(line.GetSource(), IndexRange.FromStartLength(dashes.GetEnd(), line.GetSource().Length() - dashes.GetEnd())));
            line.Seek(line.GetSource().Length());
        }

        int contentStart = cursor.GetPosition();
        while (cursor.PeekChar() != 0) {
            using (TextCursor line = cursor.Mark()) {
                IndexRange dashes = ReaderExtensions.ReadWhileAny(line, new char[] { '-' });
                if (dashes.GetLength() == 3) {
                    closing = model.GetRenderer().CreateMarker(line.GetSource(), dashes);
                    closing.TrailingItems().Add(model.GetRenderer().CreateText(line.GetSource(), IndexRange.FromStartLength(dashes.GetEnd(), line.GetSource().Length() - dashes.GetEnd())));
                    // The content ends three characters before the cursor's position, which is the
                    // width of the closing dashes. For example, with the cursor at 40 and content
                    // starting at 10, the range is 10 to 37.
                    int contentEnd = cursor.GetPosition() - 3;
                    IndexRange contentRange = IndexRange.FromStartEnd(contentStart, contentEnd);
                    DictionaryObject block = model.GetRenderer().CreateBlock(opening, model.GetRenderer().CreateContent(source, contentRange), closing);
                    model.PushNode(block).Close();
                    return SlotKey.KindFive;
                }

                line.Seek(line.GetSource().Length());
            }
        }

        // With no closing fence, the cursor goes back to where the block began and KindZero is
        // returned.
        return NoMatch(cursor, start);
    }

    private SlotKey NoMatch(TextCursor cursor, int start) {
        cursor.Seek(start);
        return SlotKey.KindZero;
    }
}
