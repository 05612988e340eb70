/*
 * Parses a CSS declaration into twelve text and stroke settings held in a mutable value type with
 * field-wise equality and hashing. The constructor reads each field through NodeOptions helpers,
 * mostly from the declaration alone. Only spacing also needs the NodeOptions, both to resolve its
 * value and to scale it by the parent style. After construction the fields change only through the
 * Set methods, and calling them on a copy leaves the original unchanged.
 */
using System;
using System.Drawing.Text;

internal struct StrokeStyle4 : IEquatable<StrokeStyle4> {
    public StrokeStyle4(NodeOptions options, CssStyleDeclaration declaration) {
        primaryBrush = NodeOptions.ParseDisplayMode(declaration);
        secondaryBrush = NodeOptions.GetDisplayMode(declaration);
        firstRule = NodeOptions.ParseOverflowY(declaration);
        secondRule = NodeOptions.ParseOverflowValue(declaration);
        // Spacing comes from the BaselineShift entry. CssValue.Resolve receives options and a
        // converter that narrows NodeOptions.ParseUnitKind's result to a byte.
        spacing = CssValue.Resolve(declaration.GetValueByKey(ValueKind2.BaselineShift), options,
            value => (byte)NodeOptions.ParseUnitKind(value));
        // When IsInteger(3) holds, spacing becomes 0.35 times the parent style's dxxl(); when
        // IsInteger(2) holds, it becomes -0.21 times that value. With dxxl() at 20, these give 7
        // and -4.2, and an integer value matching neither test keeps its resolved value.
        if (spacing.IsInteger()) {
            if (spacing.IsInteger(3)) {
                spacing = options.parentStyle.dxxl() * 0.35f;
            } else if (spacing.IsInteger(2)) {
                spacing = options.parentStyle.dxxl() * -0.21f;
            }
        }

        weight = NodeOptions.dyna(declaration.GetValueByKey(ValueKind2.FontWeight));
        mode = NodeOptions.ParseAlignment(declaration);
        alignment = NodeOptions.dylw(declaration);
        cap = NodeOptions.dylh(declaration);
        join = NodeOptions.dyly(declaration);
        dash = NodeOptions.dyls(declaration.GetValueByKey(ValueKind2.StrokeDasharray));
        blend = NodeOptions.ParseVerticalAlign(declaration);
    }

    internal Brush2 GetPrimaryBrush() {
        return primaryBrush;
    }

    internal void SetPrimaryBrush(Brush2 value) {
        primaryBrush = value;
    }

    internal Brush2 GetSecondaryBrush() {
        return secondaryBrush;
    }

    internal void SetSecondaryBrush(Brush2 value) {
        secondaryBrush = value;
    }

    internal Blend2 GetBlend() {
        return blend;
    }

    internal void SetBlend(Blend2 value) {
        blend = value;
    }

    internal OverflowMode GetFirstRule() {
        return firstRule;
    }

    internal void SetFirstRule(OverflowMode value) {
        firstRule = value;
    }

    internal OverflowMode GetSecondRule() {
        return secondRule;
    }

    internal void SetSecondRule(OverflowMode value) {
        secondRule = value;
    }

    internal Dash2 GetDash() {
        return dash;
    }

    internal void SetDash(Dash2 value) {
        dash = value;
    }

    internal CssValue GetSpacing() {
        return spacing;
    }

    internal void SetSpacing(CssValue value) {
        spacing = value;
    }

    internal DisplayMode2 GetMode() {
        return mode;
    }

    internal void SetMode(DisplayMode2 value) {
        mode = value;
    }

    internal DisplayKind GetAlignment() {
        return alignment;
    }

    internal void SetAlignment(DisplayKind value) {
        alignment = value;
    }

    internal Weight GetWeight() {
        return weight;
    }

    internal void SetWeight(Weight value) {
        weight = value;
    }

    internal Cap GetCap() {
        return cap;
    }

    internal void SetCap(Cap value) {
        cap = value;
    }

    internal Join GetJoin() {
        return join;
    }

    internal void SetJoin(Join value) {
        join = value;
    }

    /// <summary>
    /// Mixes all twelve fields by repeated multiply-by-397 and XOR, casting each field to byte or
    /// int first. Overflow wraps silently in the default unchecked context.
    /// </summary>
    public override int GetHashCode() {
        return (((((((((((byte)primaryBrush * 397 ^ (byte)secondaryBrush) * 397 ^ (byte)firstRule) * 397 ^
                        (byte)secondRule) * 397 ^ (int)spacing) * 397 ^ (byte)mode) * 397 ^ (byte)alignment) * 397 ^
                   (int)weight) * 397 ^ (byte)cap) * 397 ^ (byte)join) * 397 ^ (byte)dash) * 397 ^ (byte)blend;
    }

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }

        if (!(obj is StrokeStyle4)) {
            return false;
        }

        return Equals((StrokeStyle4)obj);
    }

    /// <summary>
    /// Compares the same twelve fields the hash uses, so equal values always hash alike.
    /// </summary>
    public bool Equals(StrokeStyle4 other) {
        return primaryBrush == other.primaryBrush && secondaryBrush == other.secondaryBrush &&
               firstRule == other.firstRule && secondRule == other.secondRule && spacing == other.spacing &&
               mode == other.mode && alignment == other.alignment && weight == other.weight && cap == other.cap &&
               join == other.join && dash == other.dash && blend == other.blend;
    }

    private Brush2 primaryBrush;

    private Brush2 secondaryBrush;

    private OverflowMode firstRule;

    private OverflowMode secondRule;

    private CssValue spacing;

    private DisplayMode2 mode;

    private DisplayKind alignment;

    private Weight weight;

    private Cap cap;

    private Join join;

    private Dash2 dash;

    private Blend2 blend;
}
