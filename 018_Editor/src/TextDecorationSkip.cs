internal partial struct TextDecorationSkip : IKeywordValue2, IKeywordValue, System.IEquatable<IKeywordValue2>, System.IEquatable<TextDecorationSkip>
{
    /// <summary>
    /// Property name these keyword values belong to.
    /// </summary>
    public const string Name = "text-decoration-skip";
    /// <summary>
    /// Named values step by 0x20, so the low five bits are always zero in them.
    /// </summary>
    private readonly byte value;
    private TextDecorationSkip(byte value) {
        this.value = value;
    }
    public static readonly TextDecorationSkip None = new TextDecorationSkip(0);
    public static readonly TextDecorationSkip Objects = new TextDecorationSkip(0x20);
    public static readonly TextDecorationSkip Spaces = new TextDecorationSkip(0x40);
    /// <summary>
    /// 0x60 is the bitwise union of Objects (0x20) and Spaces (0x40).
    /// </summary>
    public static readonly TextDecorationSkip Ink = new TextDecorationSkip(0x60);
    public static readonly TextDecorationSkip Edges = new TextDecorationSkip(0x80);

    public bool Equals(TextDecorationSkip other) {
        if (value == other.value) {
            return true;
        }
        // Different bytes still compare equal when both values report IsNone.
        return IsNone() && other.IsNone();
    }

    public override bool Equals(object obj) {
        // A null object can never equal a struct value, so it returns false early.
        if (Guard.IsNull(obj)) {
            return false;
        }
        // Any object that is not a boxed TextDecorationSkip returns false; a boxed one goes
        // through the byte and IsNone comparison.
        return obj is TextDecorationSkip ?
            Equals((TextDecorationSkip)obj) : false;
    }

    public override int GetHashCode() {
        return value.GetHashCode();
    }

    public static bool operator ==(TextDecorationSkip left, TextDecorationSkip right) {
        // Both operators route through Equals, so the IsNone rule holds for == and != as well.
        return left.Equals(right);
    }

    public static bool operator !=(TextDecorationSkip left, TextDecorationSkip right) {
        return !left.Equals(right);
    }
}
