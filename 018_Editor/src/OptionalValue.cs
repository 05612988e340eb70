/*
 * Wraps a PackedColor with a flag telling whether a color is present, so "no color" stays distinct
 * from every color value. Empty has no color and serializes to an empty string, while Explicit and
 * Of carry a color. GetValue throws unless a color is present. Equality compares the flag and the
 * color together.
 */
using System;

internal struct OptionalValue : IEquatable<OptionalValue> {
    private readonly bool hasValue;

    private readonly PackedColor value;

    private OptionalValue(bool hasValue, PackedColor value) {
        this.hasValue = hasValue;
        this.value = value;
    }

    /// <summary>
    /// Left at its default, so its flag is false.
    /// </summary>
    public static readonly OptionalValue Empty;

    /// <summary>
    /// Differs from Empty only by the flag, so the two compare unequal.
    /// </summary>
    public static readonly OptionalValue Explicit = new OptionalValue(true, default(PackedColor));

    public bool IsEmpty() {
        return !this.hasValue;
    }

    public bool IsFlagged() {
        // An empty value is never flagged, whatever color it stores.
        return this.hasValue && this.value.IsTransparent();
    }

    public PackedColor GetValue() {
        if (!this.hasValue) {
            throw new InvalidOperationException("Value is not set.");
        }

        return this.value;
    }

    public string Serialize() {
        if (this.IsEmpty()) {
            return "";
        }

        return this.value.SerializeDefault();
    }

    public bool Equals(OptionalValue other) {
        return this.hasValue == other.hasValue && this.value == other.value;
    }

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }

        return obj is OptionalValue && this.Equals((OptionalValue)obj);
    }

    public override int GetHashCode() {
        // Multiplication binds before XOR, and a false flag hashes to 0, so Empty's hash is just
        // the color's hash.
        return this.hasValue.GetHashCode() * 397 ^ this.value.GetHashCode();
    }

    public static bool operator ==(OptionalValue left, OptionalValue right) {
        return left.Equals(right);
    }

    public static bool operator !=(OptionalValue left, OptionalValue right) {
        return !left.Equals(right);
    }

    public static OptionalValue Of(PackedColor value) {
        return new OptionalValue(true, value);
    }
}
