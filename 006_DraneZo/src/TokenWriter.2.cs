/*
 * Appends the current code point to the sink's buffer in percent-encoded form, reporting an error
 * for an invalid code point or a bad percent escape without stopping.
 */
using System.Text;

internal sealed class TokenWriter : TokenWriterBase
{
    public override void AppendToken(TokenSink sink, TokenSource input)
    {
        int current = input.GetCurrent();
        // -1 means there is no input, so nothing is written.
        if (current == -1)
        {
            return;
        }

        // Zero reports an error and is not appended.
        if (current == 0)
        {
            sink.ReportError(StringTable.GetString(-702223711));
            return;
        }

        // 37 is the percent sign; it is allowed here but checked below.
        if (!UrlCodePoints.IsValid(input.GetCurrent()) && input.GetCurrent() != 37)
        {
            sink.ReportError(StringTable.GetString(-702223711));
        }

        // The error is reported when the percent sign is not followed by what HasDigitsAhead(16,
        // false, 2) accepts, yet the character is still appended.
        if (input.GetCurrent() == 37 && !input.HasDigitsAhead(16, false, 2))
        {
            sink.ReportError(StringTable.GetString(-702223711));
        }

        StringBuilder builder = new StringBuilder(sink.GetState().Buffer);
        builder.Append(
            new PercentEncoder().Encode(
                input.GetCurrent(),
                new PercentEncoder.EncodeSet(PercentEncoder.IsInEncodeSet)
            )
        );
        sink.GetState().Buffer = builder.ToString();
    }
}
