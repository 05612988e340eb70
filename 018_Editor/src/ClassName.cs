/*
 * Holds a non-blank string as a class name, compared and hashed ordinally, so equal text means
 * equal keys in sets and dictionaries; both the constructor and the setter reject null or blank
 * input.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class ClassName : IEquatable<ClassName> {
    private string value;
    internal ClassName(string value) {
        if (StringHelpers.IsBlank(value)) {
            throw new ArgumentException(string.Format("The {0} cannot be null or blank.", "class name"), nameof(value));
        }
        this.value = value;
    }
    public string Value() {
        return value;
    }
    public void Value(string newValue) {
        if (StringHelpers.IsBlank(newValue)) {
            throw new ArgumentException(string.Format("The {0} cannot be null or blank.", "class name"), nameof(newValue));
        }
        value = newValue;
    }
    public bool Equals(ClassName other) {
        if ((object)this == (object)other) {
            return true;
        }
        if (other == null) {
            return false;
        }
        return value.Equals(other.value, StringComparison.Ordinal);
    }
    public override bool Equals(object obj) {
        return Equals(obj as ClassName);
    }
    public override int GetHashCode() {
        return StringComparer.Ordinal.GetHashCode(value);
    }
    public override string ToString() {
        return value;
    }
    /// <summary>
    /// Returns null for an empty list; otherwise it joins each value's text with no separator and
    /// trims the result, so values that are all whitespace make the constructor throw. Example: "
    /// a" and "b " give "ab".
    /// </summary>
    public static ClassName Concatenate(List<ComponentValue> values) {
        if (CollectionHelpers.IsEmpty<ComponentValue>(values)) {
            return null;
        }
        StringBuilder builder = StringBuilderPool.Acquire();
        foreach (ComponentValue item in values) {
            builder.Append(item.ToString());
        }
        return new ClassName(StringBuilderPool.Release(builder).Trim());
    }
}
