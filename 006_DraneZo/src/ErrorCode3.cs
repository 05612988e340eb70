/*
 * Parses an integer index from text and applies it as a blend depth only when the index is zero or
 * more. The default of -10 therefore leaves the context untouched.
 */
using System;

internal sealed class ErrorCode3 : NumberFormatterBase {
    private int index = -10;

    public ErrorCode3() {
    }

    public sealed override string GetKey() {
        return StringDecoder2.GetString(1581197943);
    }

    public int GetIndex() {
        return index;
    }

    public void SetIndex(int index) {
        this.index = index;
    }

    public sealed override int Parse(string text) {
        // Drops the first two characters and the last one: "ab12c" gives Substring(2, 2) = "12".
        // Text shorter than three characters makes the length negative, and Substring throws.
        string digits = text.Substring(2, text.Length - 1 - 2);
        index = int.Parse(digits);

        return 0;
    }

    public sealed override void Accept(IGraphicsContext3 context) {
        if (index <= -1)
            return;

        context.GetBlend().SetDepth(index);
    }

    public override string ToString() {
        string result = NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581197833)
            .Replace(StringDecoder2.GetString(1580711850), this.index.ToString());

        return result;
    }
}
