/*
 * Detects and builds ordered-list items in a line-based block parser. CanHandle checks a marked
 * cursor for up to three columns of indent, one to nine digits and a '.' or ')' delimiter,
 * followed by whitespace or the end of the line. BuildStyle reads the same marker again, creates
 * the list item node with indent and delimiter trivia, and stores the measured width and the
 * delimiter text as properties. It then returns a SlotKey carrying that width.
 */
using System.Text;
using System.Linq;

internal sealed class OrderedListBlockParser : ProcessorBase3
{
    public override bool CanHandle(IDocumentModel2 para)
    {
        using (var line = para.GetCursor().Mark(false))
        {
            var lineInfo = line.GetSource();
            var indent = ReaderExtensions.ReadWhile(line, CharClass.IsIndentChar);
            // More than three columns of indent rejects the line, so four columns are left for
            // other block kinds.
            if (TextExtensions3.MeasureIndent(lineInfo.Slice(indent)) > 3)
            {
                return false;
            }

            var digits = ReaderExtensions.ReadWhile(line, c => c >= '0' && c <= '9');
            // Example: "1234567890." has ten digits and is rejected, while "123456789." passes
            // this check.
            if (digits.IsEmpty() || digits.GetLength() > 9)
            {
                return false;
            }

            var delimiter = line.NextChar();
            if (delimiter != '.' && delimiter != ')')
            {
                return false;
            }

            if (ReaderExtensions.TryMatchChar(line))
            {
                var lastBlock = para.GetNodes().LastOrDefault();
                // When TryMatchChar succeeds, the item is accepted unless the last node's frame is
                // a TargetWrapper.
                return lastBlock == null || !(lastBlock.GetFrame() is TargetWrapper);
            }

            var afterNumber = line.PeekChar();
            // Example: "1. x" is accepted because a space follows the delimiter, while "1.x" is
            // rejected.
            return afterNumber == '\0' || afterNumber == ' ' || afterNumber == '\t' || afterNumber == '\r' || afterNumber == '\n';
        }
    }

    public override SlotKey BuildStyle(IDocumentModel2 para)
    {
        var line = para.GetCursor().Mark();
        var lineInfo = line.GetSource();
        var startPosition = line.GetPosition();
        var totalWordsCount = 0;
        var indent = ReaderExtensions.ReadWhile(line, CharClass.IsIndentChar);
        totalWordsCount += TextExtensions3.MeasureIndent(lineInfo.Slice(indent));
        var digits = ReaderExtensions.ReadWhile(line, c => c >= '0' && c <= '9');
        var marker = para.GetRenderer().CreateValue(lineInfo, digits);
        var prevNumberedList = para.PeekNode();
        // When the previous node is a TargetWrapper, only one specific marker text may continue.
        // Any other marker rewinds the cursor and returns KindZero, so the line is not consumed.
        if (prevNumberedList != null && prevNumberedList.GetFrame() is TargetWrapper && marker.Render() != StringDecoder2.GetString(1580726572))
        {
            line.Seek(startPosition);
            return SlotKey.KindZero;
        }

        var delimiterEndIndex = ReaderExtensions.ReadWhile(line, c => c == '.' || c == ')');
        var delimiter = para.GetRenderer().CreateValue(lineInfo, delimiterEndIndex);
        // The width is the indent columns plus the lengths of the digits and the delimiter. For
        // example, "12. " with no indent reaches 3 at this point.
        totalWordsCount += marker.GetStyle().GetLength() + delimiter.GetStyle().GetLength();
        var markerInfo = para.GetRenderer().CreateListItem(para.GetRenderer().CreateMarker(marker, delimiter));
        if (!indent.IsEmpty())
        {
            markerInfo.LeadingItems().Add(para.GetRenderer().CreateTrivia(lineInfo, indent));
        }

        var deltaID = 0;
        if (!ReaderExtensions.TryMatchChar(line))
        {
            // The run of spaces and tabs is counted, but the cursor is moved back to its start so
            // the whitespace stays available to the item's content.
            delimiterEndIndex = ReaderExtensions.ReadWhileAny(line, new char[] { ' ', '\t' });
            line.Seek(delimiterEndIndex.GetStart());
            totalWordsCount += delimiterEndIndex.GetLength();
            // When the whitespace after the marker measures four or more columns and the first
            // item is a TextRunHandler, only one character is counted as marker spacing. The rest
            // is left for the content. For example, "1." followed by five spaces and "code" gives
            // 1 + 1 + 1 = 3.
            if (TextExtensions3.MeasureIndent(lineInfo.Slice(delimiterEndIndex)) >= 4 && SequenceExtensions3.EnumerateItems(para).FirstOrDefault() is TextRunHandler)
            {
                totalWordsCount -= delimiterEndIndex.GetLength();
                switch (line.PeekChar())
                {
                    case '\t':
                        // A tab is counted as two columns, and deltaID records those two columns
                        // in the returned key.
                        deltaID = 2;
                        totalWordsCount += 2;
                        break;
                    case ' ':
                        totalWordsCount++;
                        break;
                }

                delimiterEndIndex = ReaderExtensions.ReadOne(line);
                // The single consumed whitespace character is attached as trailing trivia on the
                // delimiter.
                delimiter.TrailingItems().Add(para.GetRenderer().CreateTrivia(lineInfo, delimiterEndIndex));
            }
        }
        else
        {
            // When TryMatchChar succeeds, one more column is added for the matched character.
            totalWordsCount++;
        }

        if (markerInfo.Commands().Count == 0)
        {
            // When the item has no commands, an empty value at the current position is added, so
            // the item never has an empty command list.
            markerInfo.Commands().Add(para.GetRenderer().CreateValue(lineInfo, IndexRange.Empty(line.GetPosition())));
        }

        var paragraphListItem = para.PushNode(markerInfo);
        paragraphListItem.SetProperty<int>(StringDecoder2.GetString(1580483697), totalWordsCount);
        paragraphListItem.SetProperty<string>(StringDecoder2.GetString(1580268391), delimiter.Render());
        // The second part of the key is the current status's second value plus the measured width.
        return SlotKey.KindThree.WithFirst(deltaID).WithSecond(para.GetStatus().GetSecond() + totalWordsCount);
    }
}
