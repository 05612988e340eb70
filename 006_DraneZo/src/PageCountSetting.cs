/*
 * Stores one integer, parsed from a line of text and substituted into a template string by
 * ToString.
 */
using System;

internal sealed class PageCountSetting : NumberFormatterBase {
    private int pageCount;

    public override string GetKey() {
        return StringDecoder2.GetString(1581198610);
    }

    public int GetValue() {
        return pageCount;
    }

    public void SetValue(int value) {
        pageCount = value;
    }

    public override int __nffe9dc188f2578eaab895e81(string line) {
        // With no '=' IndexOf returns -1, so the whole trimmed line is parsed; non-numeric text
        // makes int.Parse throw.
        string valueText = line.Substring(line.IndexOf('=') + 1).Trim();
        pageCount = int.Parse(valueText);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context) {
    }

    public override string ToString() {
        return StringDecoder2.GetString(1581198653).Replace(StringDecoder2.GetString(1580711850), pageCount.ToString());
    }
}
