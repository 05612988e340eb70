/*
 * Holds a column count in one byte: 0 means unset, 1 to 100 are counts, and 101, 102 and 103 are
 * the auto, none and inherit keywords. The private constructor and FromNumber keep the byte in
 * those ranges. GetValueText maps the byte to attribute text, and Serialize and SerializeTo pass
 * that text to MarkupWriter under the column-count key. Equality and hashing depend on the byte
 * alone.
 */
using System;
using System.Globalization;
using System.IO;

internal struct ColumnCount : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<ColumnCount> {
    public const string Name = "column-count";

    /// <summary>
    /// Encoded state. A default(ColumnCount) holds 0 here and so equals Unset.
    /// </summary>
    private readonly byte value;

    private ColumnCount(byte value) {
        this.value = value;
    }

    public static readonly ColumnCount Unset = new ColumnCount(0);

    public static readonly ColumnCount Auto = new ColumnCount(101);

    public static readonly ColumnCount None = new ColumnCount(102);

    public static readonly ColumnCount Inherit = new ColumnCount(103);

    public string Key() {
        return "column-count";
    }

    public bool IsSerializable() {
        return false;
    }

    public ValueKind GetValueKind() {
        return ValueKind.Both;
    }

    public bool IsDefault {
        get {
            // Only Unset stores 0, and a default-initialised struct also lands here.
            return this.value == 0;
        }
    }

    public bool IsKeyword() {
        // Counts any byte from 101 upward as a keyword, though the shown factories produce only
        // 101 to 103.
        return this.value >= 101;
    }

    public bool IsNumber() {
        return this.value >= 1 && this.value <= 100;
    }

    public byte GetNumber() {
        if (this.IsNumber()) {
            return this.value;
        }

        // Reached for Unset as well as for the three keywords.
        throw new InvalidOperationException("This column count is Auto and does not have a numeric value.");
    }

    /// <summary>
    /// Example: FromNumber(4) gives "4", Auto gives "auto" and Unset gives "0". The invariant
    /// culture keeps the digits free of locale formatting.
    /// </summary>
    public string GetValueText() {
        if (this.IsDefault) {
            return "0";
        }

        if (this.IsNumber()) {
            return this.value.ToString(CultureInfo.InvariantCulture);
        }

        if (this.value == 101) {
            return "auto";
        }

        if (this.value == 102) {
            return "none";
        }

        if (this.value == 103) {
            return "inherit";
        }

        throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Inconsistent state! Value {0} is unknown.", this.value));
    }

    public string Serialize(ISerializationOptions options) {
        return MarkupWriter.SerializeAttribute("column-count", this.GetValueText(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer) {
        MarkupWriter.WriteAttribute("column-count", this.GetValueText(), options, writer);
    }

    public bool Equals(ColumnCount other) {
        return this.value == other.value;
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) {
        // Boxes the argument and defers to Equals(object), so the result is true only when other
        // is a ColumnCount holding the same byte.
        return this.Equals((object)other);
    }

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }

        return obj is ColumnCount && this.Equals((ColumnCount)obj);
    }

    public override int GetHashCode() {
        return this.value.GetHashCode();
    }

    public static bool operator ==(ColumnCount left, ColumnCount right) {
        return left.Equals(right);
    }

    public static bool operator !=(ColumnCount left, ColumnCount right) {
        return !left.Equals(right);
    }

    /// <summary>
    /// Accepts 1 to 100 inclusive. Rejecting 0 and anything from 101 up means a count can never be
    /// mistaken for Unset or a keyword byte.
    /// </summary>
    public static ColumnCount FromNumber(byte count) {
        if (count < 1) {
            throw new ArgumentOutOfRangeException("count", count, "Column count must be greater than 0.");
        }

        if (count > 100) {
            throw new ArgumentOutOfRangeException("count", count, "Column count must not be greater than " + 100.ToString() + ".");
        }

        return new ColumnCount(count);
    }
}
