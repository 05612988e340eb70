/*
 * Stores four text styles as bits in one byte: Bold 1, Italic 2, Underline 4, Strikethrough 8, and
 * All 15. Equality and hashing use the raw byte. The +, -, * and ! operators map to the union,
 * except, intersect and invert helpers, so Bold + Italic has value 3 and All - Bold has value 14.
 */
using System;

internal partial struct StyleFlags : IEquatable<StyleFlags> {
    private readonly byte value;

    private StyleFlags(byte value) {
        this.value = value;
    }

    internal static readonly StyleFlags None = new StyleFlags(0);

    internal static readonly StyleFlags Bold = new StyleFlags(1);

    internal static readonly StyleFlags Italic = new StyleFlags(2);

    internal static readonly StyleFlags Underline = new StyleFlags(4);

    internal static readonly StyleFlags Strikethrough = new StyleFlags(8);

    internal static readonly StyleFlags All = new StyleFlags(15);

    public bool Equals(StyleFlags other) {
        return value == other.value;
    }

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }

        return obj is StyleFlags && Equals((StyleFlags)obj);
    }

    public override int GetHashCode() {
        return value.GetHashCode();
    }

    public static bool operator ==(StyleFlags left, StyleFlags right) {
        return left.value == right.value;
    }

    public static bool operator !=(StyleFlags left, StyleFlags right) {
        return !(left.value == right.value);
    }

    /// <summary>
    /// With no flags set, it returns a looked-up text. Otherwise each set style appends its own
    /// looked-up piece, always in the order bold, italic, underline, strikethrough. TrimSuffix then
    /// removes a looked-up suffix from the end using ordinal comparison. Bold plus Underline
    /// therefore joins only the bold and underline pieces.
    /// </summary>
    public override string ToString() {
        if (!HasAny()) {
            return StringTable.Lookup(2080279772);
        }

        string text = string.Empty;
        if (this[StyleFlagIndex.Bold]) {
            text += StringTable.Lookup(2080279790);
        }

        if (this[StyleFlagIndex.Italic]) {
            text += StringTable.Lookup(2080279802);
        }

        if (this[StyleFlagIndex.Underline]) {
            text += StringTable.Lookup(2080280324);
        }

        if (this[StyleFlagIndex.Strikethrough]) {
            text += StringTable.Lookup(2080280343);
        }

        // Covers a value where HasAny is true but none of the four indexed flags is set; it falls
        // back to the same text used for no flags.
        if (text == string.Empty) {
            return StringTable.Lookup(2080279772);
        }

        return StringUtil.TrimSuffix(text, StringTable.Lookup(2080127471), StringComparison.Ordinal);
    }

    public static StyleFlags operator +(StyleFlags left, StyleFlags right) {
        return Union(left, right);
    }

    public static StyleFlags operator -(StyleFlags left, StyleFlags right) {
        return Except(left, right);
    }

    public static StyleFlags operator *(StyleFlags left, StyleFlags right) {
        return Intersect(left, right);
    }

    /// <summary>
    /// Here ! means Invert and returns StyleFlags, not a bool.
    /// </summary>
    public static StyleFlags operator !(StyleFlags flags) {
        return Invert(flags);
    }
}
