/*
 * Represents a CSS dimension token: a numeric value plus its unit text, reported as
 * CssTokenKind.DimensionToken and printed by joining value source and unit, so 12 with unit "px"
 * prints "12px".
 */
using System;

internal sealed class DimensionToken : CssValue {
    private readonly string unit;

    public DimensionToken(NumericValue value, string unit, TextSpan span) : base(value, span) {
        this.unit = unit;
    }

    public string GetUnit() {
        return this.unit;
    }

    public override CssTokenKind Span() {
        return CssTokenKind.DimensionToken;
    }

    public override string ToString() {
        return this.GetValueSource().ToString() + this.unit;
    }
}
