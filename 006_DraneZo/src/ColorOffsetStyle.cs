/*
 * Bundles a border style, a tint Color and a CssValue offset into a mutable value type with
 * field-by-field equality. Because it is a struct, calling a Set method on a copy leaves the
 * original unchanged.
 */
using System;
using System.Drawing;

internal struct ColorOffsetStyle : IEquatable<ColorOffsetStyle> {
    public ColorOffsetStyle(Border2 style, Color tint, CssValue offset) {
        this.style = style;
        this.tint = tint;
        this.offset = offset;
    }

    public ColorOffsetStyle(ColorOffsetStyle other) {
        style = other.style;
        tint = other.tint;
        offset = other.offset;
    }

    internal Color GetTint() {
        return tint;
    }

    internal void SetTint(Color value) {
        tint = value;
    }

    internal CssValue GetOffset() {
        return offset;
    }

    internal void SetOffset(CssValue value) {
        offset = value;
    }

    internal Border2 GetStyle() {
        return style;
    }

    internal void SetStyle(Border2 value) {
        style = value;
    }

    /// <summary>
    /// Folds the three field hashes as ((17 * 23 + tint) * 23 + offset) * 23 + style, wrapping on
    /// overflow in the default unchecked context. Equal values hash alike because Equals checks the
    /// same three fields.
    /// </summary>
    public override int GetHashCode() {
        return ((391 + tint.GetHashCode()) * 23 + offset.GetHashCode()) * 23 + style.GetHashCode();
    }

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }

        if (!(obj is ColorOffsetStyle)) {
            return false;
        }

        return Equals((ColorOffsetStyle)obj);
    }

    public bool Equals(ColorOffsetStyle other) {
        return tint.Equals(other.tint) && offset.Equals(other.offset) && style == other.style;
    }

    private Color tint;

    private CssValue offset;

    private Border2 style;
}
