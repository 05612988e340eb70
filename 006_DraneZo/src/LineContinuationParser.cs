/*
 * Recognises two line-break forms at a text cursor: a backslash directly before CR or LF, and a
 * run of two or more tabs or spaces before CR or LF. IsNewLine only looks ahead and puts the
 * cursor back, while ScanNewLine consumes the marker and the line ending and hands both ranges to
 * the parser.
 */
using System;

internal sealed class LineContinuationParser : RenderNode
{
    /// <summary>
    /// Check if next node is a newline.
    /// </summary>
    /// <param name="parser">Parser object.</param>
    /// <returns>True if next node is a newline, otherwise - false.</returns>
    public override bool IsNewLine(ParseContext2 parser)
    {
        TextCursor inputArray = parser.__n74b1fb1dc4916e6590343cda();
        bool result = false;
        int storedPosition = inputArray.GetPosition();

        if (inputArray.PeekChar() == '\\')
        {
            inputArray.Advance();
            // Reads the char after the backslash; anything but CR or LF means the backslash is not
            // a break.
            char symbol = inputArray.NextChar();

            result = symbol == '\n' || symbol == '\r';
            if (result)
            {
                // Chars matching CharClass.halh are skipped, and the form counts only if the next
                // char is not '\0'.
                ReaderExtensions.ReadWhile(inputArray, new Func<char, bool>(CharClass.halh));
                result = inputArray.PeekChar() != 0;
            }
        }
        else if (inputArray.PeekChar() == '\t' || inputArray.PeekChar() == ' ')
        {
            // A single space before the newline is not enough; the run must be at least two chars
            // long.
            if (ReaderExtensions.ReadWhile(inputArray, static (char c) => c == '\t' || c == ' ').GetLength() >= 2)
            {
                char symbol = inputArray.PeekChar();
                result = symbol == '\n' || symbol == '\r';
            }
        }

        // Restoring the position makes this a pure lookahead, so a later ScanNewLine call sees the
        // marker again.
        if (inputArray.GetPosition() != storedPosition)
        {
            inputArray.Seek(storedPosition);
        }

        return result;
    }

    /// <summary>
    /// Parse next newline.
    /// </summary>
    /// <param name="parser">Parser object.</param>
    /// <returns>Parsed newline.</returns>
    public override StatusKey ScanNewLine(ParseContext2 parser)
    {
        IndexRange parsedValue = default;

        TextCursor inputArray = parser.__n74b1fb1dc4916e6590343cda();
        char symbol = inputArray.PeekChar();

        if (symbol == '\\')
        {
            parsedValue = new IndexRange(inputArray.GetPosition(), 1);
            inputArray.Advance();
        }
        else if (symbol == '\t' || symbol == ' ')
        {
            parsedValue = ReaderExtensions.ReadWhile(inputArray, static (char c) => c == '\t' || c == ' ');
        }

        // CR followed by LF is consumed as one line ending; a lone CR or LF takes one char.
        if (inputArray.NextChar() == '\r' && inputArray.PeekChar() == '\n') {
            inputArray.Advance();
        }

        int index = inputArray.GetPosition();
        // value starts where the marker ends and runs to the cursor, covering just the line
        // ending.
        IndexRange value = new IndexRange(parsedValue.GetEnd(), index - parsedValue.GetEnd());

        parser.__n72e6ed4ee229fc2652542484((RenderProcessorBase)parser.__n39d70d282e2ae6bfd5bfe4bc().fvpw(parser.__n39d70d282e2ae6bfd5bfe4bc().fvpb(parser.__n7b51638aa412af78f1d99484(), parsedValue), parser.__n7b51638aa412af78f1d99484(), value));

        return StatusKey.fpur;
    }
}
