/// <summary>
/// Wraps an int value and takes its name from the static parallel tables ids and names. Two
/// instances are equal when their values are equal. The hash comes from the "(name)" text, so equal
/// values also hash alike.
/// </summary>
internal sealed class EnumValue : NamedIndex {
    private static string[] names;
    private static PropertyId[] ids;
    public int value;

    /// <summary>
    /// NameOf runs before the base constructor, so an unknown value throws before the object
    /// exists.
    /// </summary>
    public EnumValue(int value) : base(NameOf(value), value) {
        this.value = value;
    }

    public override int GetHashCode() {
        return ToString().GetHashCode();
    }

    public override bool Equals(object other) {
        if (other == null) {
            return false;
        }

        if (other == this) {
            return true;
        }

        if (other is EnumValue) {
            EnumValue item = (EnumValue)other;
            return value == item.value;
        }

        return false;
    }

    public static string NameOf(int value) {
        // Scans the table in order; the first matching id gives its name. A value with no match
        // throws ArgumentException.
        for (int i = 0; i < ids.Length; i++) {
            if ((int)ids[i] == value) {
                return names[i];
            }
        }

        throw new global::System.ArgumentException(StringDecoder2.GetString(1579538312) + value.ToString());
    }

    public override string ToString() {
        global::System.Text.StringBuilder builder = new global::System.Text.StringBuilder();
        builder.Append('(');
        builder.Append(GetName());
        builder.Append(')');
        return builder.ToString();
    }
}
