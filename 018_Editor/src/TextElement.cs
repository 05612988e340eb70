/*
 * Represents a named CSS value holding text, built from a tree node and a non-null string, that
 * reports "INPUT" both as its text form and as its As() result.
 */
using System;

internal sealed class TextElement : NamedCssValue {
    internal TextElement(TreeNode<NodeWrapper> node, string value) : base(node) {
        if (value == null) {
            throw new ArgumentNullException("value");
        }

        this.textValue = value;
    }

    public string GetText2() {
        return this.textValue;
    }

    public void SetText(string value) {
        // The constructor rejects null, while this setter turns null into an empty string.
        this.textValue = value ?? string.Empty;
    }

    public override bool IsValid() {
        // Returns true only for empty text; any non-empty text makes it report false.
        return string.IsNullOrEmpty(this.textValue);
    }

    public override string ToString() {
        return "INPUT";
    }

    public override string As() {
        return "INPUT";
    }
}
