/*
 * Content node holding non-blank text, which ToString returns unchanged.
 */
using System;

internal sealed class ValidatedText : ContentNode2 {
    private readonly string text;

    public ValidatedText(DocumentContext context, LayoutNode node, bool flag, string value) : base(context, node, StringTable.Lookup(2080291183), flag) {
        // Null, empty and whitespace-only values throw before any text is stored.
        if (StringUtil.IsNullOrWhiteSpace(value)) {
            throw new ArgumentException(StringTable.Lookup(2080313364), StringTable.Lookup(2080313423));
        }

        text = value;
    }

    public override string ToString() {
        return text;
    }
}
