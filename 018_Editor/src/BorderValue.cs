/*
 * Holds a border shorthand value in one of two forms: four per-side styles, widths and colors, or
 * one of three shared keyword instances marked only by a kind byte. The public constructors set
 * kind to 0 and fill every side. They use either the defaults (unknown style, default width,
 * current color) or the sides of separate style, width and color values. The private constructor
 * sets only kind. Equals(BorderValue), Equals(object), == and != all delegate to AreEqual.
 */
using System;

internal sealed partial class BorderValue : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<BorderValue> {
    public const string Name = "border";

    /// <summary>
    /// 0 for instances whose sides were filled by a public constructor; 1, 2 and 3 for the Solid,
    /// Dashed and Dotted instances, whose side fields are never assigned.
    /// </summary>
    private readonly byte kind;

    private KindValue topStyle;

    private KindValue rightStyle;

    private KindValue bottomStyle;

    private KindValue leftStyle;

    private ValueMode topWidth;

    private ValueMode rightWidth;

    private ValueMode bottomWidth;

    private ValueMode leftWidth;

    private CssColor topColor;

    private CssColor rightColor;

    private CssColor bottomColor;

    private CssColor leftColor;

    /// <summary>
    /// No side field is assigned here, so each keeps its type's default value.
    /// </summary>
    private BorderValue(byte kind) {
        this.kind = kind;
    }

    public BorderValue() {
        kind = 0;
        topStyle = KindValue.Unknown;
        rightStyle = KindValue.Unknown;
        bottomStyle = KindValue.Unknown;
        leftStyle = KindValue.Unknown;
        topWidth = ValueMode.Default;
        rightWidth = ValueMode.Default;
        bottomWidth = ValueMode.Default;
        leftWidth = ValueMode.Default;
        topColor = CssColor.CurrentColorInstance;
        rightColor = CssColor.CurrentColorInstance;
        bottomColor = CssColor.CurrentColorInstance;
        leftColor = CssColor.CurrentColorInstance;
    }

    /// <summary>
    /// The checks run in argument order: all three null checks first, then the three inherited
    /// checks. With several bad arguments, the first failing check decides which exception is
    /// thrown. Each side is then converted separately, in the order top, right, bottom, left.
    /// </summary>
    public BorderValue(BorderStyleValue styles, BorderWidthValue widths, BorderColorValue colors) {
        if (styles == null) {
            throw new ArgumentNullException(StringTable.Lookup(2080279018));
        }

        if (widths == null) {
            throw new ArgumentNullException(StringTable.Lookup(2080279025));
        }

        if (colors == null) {
            throw new ArgumentNullException(StringTable.Lookup(2080279036));
        }

        if (styles.IsInherited()) {
            throw new ArgumentException(StringTable.Lookup(2080278539), StringTable.Lookup(2080278581));
        }

        if (widths.IsInherited()) {
            throw new ArgumentException(StringTable.Lookup(2080278592), StringTable.Lookup(2080278642));
        }

        if (colors.IsInherited()) {
            throw new ArgumentException(StringTable.Lookup(2080278649), StringTable.Lookup(2080278699));
        }

        kind = 0;
        topStyle = styles.GetTop().ToKind();
        rightStyle = styles.GetRight().ToKind();
        bottomStyle = styles.GetBottom().ToKind();
        leftStyle = styles.GetLeft().ToKind();
        topWidth = widths.GetTop().ToMode();
        rightWidth = widths.GetRight().ToMode();
        bottomWidth = widths.GetBottom().ToMode();
        leftWidth = widths.GetLeft().ToMode();
        topColor = colors.GetTop().ToColor();
        rightColor = colors.GetRight().ToColor();
        bottomColor = colors.GetBottom().ToColor();
        leftColor = colors.GetLeft().ToColor();
    }

    public static readonly BorderValue Solid = new BorderValue((byte)1);

    public static readonly BorderValue Dashed = new BorderValue((byte)2);

    public static readonly BorderValue Dotted = new BorderValue((byte)3);

    public bool Equals(BorderValue other) {
        return AreEqual(this, other);
    }

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }

        // as yields null for any object that is not a BorderValue, so that object reaches AreEqual
        // as null.
        BorderValue other = obj as BorderValue;
        return AreEqual(this, other);
    }

    public static bool operator ==(BorderValue left, BorderValue right) {
        return AreEqual(left, right);
    }

    public static bool operator !=(BorderValue left, BorderValue right) {
        return !AreEqual(left, right);
    }
}
