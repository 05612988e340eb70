/// <summary>
/// Represents the text alignment property as one byte: 0 to 7 are alignment keywords, and 8 to 10
/// are global keywords. GetValueString maps each of them to a resolved string. Instances come only
/// from the static fields. TryFromKeyword maps the first eight strings back, ignoring case, and
/// returns null for the global keywords. Serialization pairs the resolved property name with that
/// keyword through MarkupWriter.
/// </summary>
internal struct TextAlign : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<TextAlign> {
    public const string Name = "text-align";
    /// <summary>
    /// Byte 0 is Start, so default(TextAlign) equals Start and counts as default.
    /// </summary>
    private readonly byte value;
    private TextAlign(byte keyword) {
        value = keyword;
    }
    public static readonly TextAlign Start = new TextAlign(0);
    public static readonly TextAlign End = new TextAlign(1);
    public static readonly TextAlign Left = new TextAlign(2);
    public static readonly TextAlign Right = new TextAlign(3);
    public static readonly TextAlign Center = new TextAlign(4);
    public static readonly TextAlign Justify = new TextAlign(5);
    public static readonly TextAlign MatchParent = new TextAlign(6);
    public static readonly TextAlign JustifyAll = new TextAlign(7);
    /// <summary>
    /// These three use the same resolved strings as the keyword instances of BorderRightWidth.
    /// </summary>
    public static readonly TextAlign Initial = new TextAlign(8);
    public static readonly TextAlign Inherit = new TextAlign(9);
    public static readonly TextAlign Unset = new TextAlign(10);
    public string GetName() {
        return StringResolver.Resolve(-1069135925);
    }
    public bool IsSerializable() {
        return true;
    }
    public ValueKind GetValueKind() {
        return ValueKind.Keyword;
    }
    /// <summary>
    /// Every value from 0 to 10 has a string; the fields shown produce no other byte, and any other
    /// byte would throw.
    /// </summary>
    public string GetValueString() {
        switch (value) {
        case 0:
            return StringResolver.Resolve(-1069118614);
        case 1:
            return StringResolver.Resolve(-1069118618);
        case 2:
            return StringResolver.Resolve(-1069068612);
        case 3:
            return StringResolver.Resolve(-1069068648);
        case 4:
            return StringResolver.Resolve(-1069048349);
        case 5:
            return StringResolver.Resolve(-1069109796);
        case 6:
            return StringResolver.Resolve(-1069109778);
        case 7:
            return StringResolver.Resolve(-1069109764);
        case 8:
            return StringResolver.Resolve(-1069031508);
        case 9:
            return StringResolver.Resolve(-1069031580);
        case 10:
            return StringResolver.Resolve(-1069031620);
        default:
            throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), value));
        }
    }
    public bool IsDefault {
        get {
            return value == 0;
        }
    }
    public bool IsGlobalKeyword() {
        // True for 8, 9 and 10 only, because the upper bound excludes any larger byte.
        return value >= 8 && !(value > 10);
    }
    public string Serialize(ISerializationOptions options) {
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069135925), GetValueString(), options);
    }
    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer) {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069135925), GetValueString(), options, writer);
    }
    public bool Equals(TextAlign other) {
        return value == other.value;
    }
    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other) {
        return Equals((object)other);
    }
    public override bool Equals(object obj) {
        // ValueValidator2.IsNull decides what counts as null; after that, only a boxed TextAlign
        // can compare equal.
        if (ValueValidator2.IsNull(obj)) {
            return false;
        }
        return obj is TextAlign && Equals((TextAlign)obj);
    }
    public override int GetHashCode() {
        // The hash uses only the byte, which matches Equals.
        return value.GetHashCode();
    }
    public static bool operator ==(TextAlign left, TextAlign right) {
        return left.Equals(right);
    }
    public static bool operator !=(TextAlign left, TextAlign right) {
        return !left.Equals(right);
    }
    /// <summary>
    /// The comparison ignores case, so mixed-case input maps to the same value. Unknown text and
    /// the three global keywords give null. The GetValueString output for values 0 to 7 parses back
    /// to the same value.
    /// </summary>
    public static System.Nullable<TextAlign> TryFromKeyword(string keyword) {
        if (StringResolver.Resolve(-1069118614).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new System.Nullable<TextAlign>(Start);
        }
        if (StringResolver.Resolve(-1069118618).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new System.Nullable<TextAlign>(End);
        }
        if (StringResolver.Resolve(-1069068612).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new System.Nullable<TextAlign>(Left);
        }
        if (StringResolver.Resolve(-1069068648).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new System.Nullable<TextAlign>(Right);
        }
        if (StringResolver.Resolve(-1069048349).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new System.Nullable<TextAlign>(Center);
        }
        if (StringResolver.Resolve(-1069109796).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new System.Nullable<TextAlign>(Justify);
        }
        if (StringResolver.Resolve(-1069109778).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new System.Nullable<TextAlign>(MatchParent);
        }
        if (StringResolver.Resolve(-1069109764).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new System.Nullable<TextAlign>(JustifyAll);
        }
        return default(System.Nullable<TextAlign>);
    }
}
