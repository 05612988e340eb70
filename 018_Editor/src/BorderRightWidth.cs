/// <summary>
/// Holds a border width either as a ClipValue payload or as one of three global keywords, coded in
/// a byte where 0 means the payload is used and 1 to 3 select a keyword. Keyword instances still
/// store ClipValue.Auto, so equality and hashing can compare both fields the same way in every
/// case. Serialization writes the resolved property name and the GetValueString text through
/// MarkupWriter.
/// </summary>
internal struct BorderRightWidth : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<BorderRightWidth> {
    public const string Name = "border-right-width";
    /// <summary>
    /// 0 selects the ClipValue payload; 1, 2 and 3 map to the three keyword strings in
    /// GetValueString.
    /// </summary>
    private readonly byte globalKeyword;
    private readonly ClipValue value;
    private BorderRightWidth(byte keyword) {
        globalKeyword = keyword;
        // Every keyword instance carries the same fixed payload, so two instances with the same
        // keyword are always equal.
        value = ClipValue.Auto;
    }
    private BorderRightWidth(ClipValue clipValue) {
        globalKeyword = 0;
        value = clipValue;
    }
    /// <summary>
    /// Zero wraps ClipValue.Auto, which makes it the instance IsDefault reports as default.
    /// </summary>
    public static readonly BorderRightWidth Zero = new BorderRightWidth(ClipValue.Auto);
    public static readonly BorderRightWidth Auto = new BorderRightWidth(ClipValue.None);
    public static readonly BorderRightWidth Content = new BorderRightWidth(ClipValue.Initial);
    public static readonly BorderRightWidth Initial = new BorderRightWidth((byte)1);
    public static readonly BorderRightWidth Inherit = new BorderRightWidth((byte)2);
    public static readonly BorderRightWidth Unset = new BorderRightWidth((byte)3);
    public string GetName() {
        return StringResolver.Resolve(-1069136940);
    }
    public bool IsSerializable() {
        return false;
    }
    public ValueKind GetValueKind() {
        return ValueKind.Length;
    }
    public bool IsDefault {
        get {
            // Only a payload for which ClipValue reports IsAuto counts as default; keywords never
            // do.
            if (globalKeyword == 0) {
                return value.IsAuto();
            }
            return false;
        }
    }
    public bool IsGlobalKeyword() {
        return globalKeyword > 0;
    }
    public bool IsLength() {
        return globalKeyword == 0;
    }
    /// <summary>
    /// Throws for the keyword instances, whose stored payload is only the fixed placeholder.
    /// </summary>
    public ClipValue GetPayload() {
        if (!this.IsLength()) {
            throw new System.InvalidOperationException(StringResolver.Resolve(-1069121526));
        }
        return value;
    }
    /// <summary>
    /// True only for payloads that ClipValue reports as lengths; keywords are always false.
    /// </summary>
    public bool IsAbsoluteLength() {
        if (globalKeyword == 0) {
            return value.IsLength();
        }
        return false;
    }
    public GalnoRas.Editor.HtmlCss.Css.DataTypes.Length GetAbsoluteLength() {
        if (IsAbsoluteLength()) {
            return value.GetLength();
        }
        throw new System.InvalidOperationException(StringResolver.Resolve(-1069121487));
    }
    public string GetValueString() {
        // The constructors and fields shown produce only 0 to 3; any other byte would throw.
        switch (globalKeyword) {
        case 0:
            return value.ToCss();
        case 1:
            return StringResolver.Resolve(-1069031508);
        case 2:
            return StringResolver.Resolve(-1069031580);
        case 3:
            return StringResolver.Resolve(-1069031620);
        default:
            throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), globalKeyword));
        }
    }
    public string Serialize(ISerializationOptions options) {
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069136940), GetValueString(), options);
    }
    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer) {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069136940), GetValueString(), options, writer);
    }
    public bool Equals(BorderRightWidth other) {
        // Both fields must match, and the payload is compared with ClipValue equality.
        return globalKeyword == other.globalKeyword && value == other.value;
    }
    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other) {
        return Equals((object)other);
    }
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        return obj is BorderRightWidth && Equals((BorderRightWidth)obj);
    }
    public override int GetHashCode() {
        // Combines the same two fields that Equals compares, so equal instances hash alike.
        return globalKeyword.GetHashCode() * 397 ^ value.GetHashCode();
    }
    public static bool operator ==(BorderRightWidth left, BorderRightWidth right) {
        return left.Equals(right);
    }
    public static bool operator !=(BorderRightWidth left, BorderRightWidth right) {
        return !left.Equals(right);
    }
    public static BorderRightWidth FromValue(ClipValue clipValue) {
        return new BorderRightWidth(clipValue);
    }
    public static BorderRightWidth FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length length) {
        // Negative lengths are refused; non-negative ones are wrapped with ClipValue.FromLength.
        if (length.IsNegative) {
            throw new System.ArgumentOutOfRangeException(StringResolver.Resolve(-1069120733));
        }
        return new BorderRightWidth(ClipValue.FromLength(length));
    }
}
