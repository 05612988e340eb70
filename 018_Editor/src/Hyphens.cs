/// <summary>
/// Immutable option value holding one of six keywords as a byte from 0 to 5, exposed through the
/// static fields None through Conditional. The constructor is private, so those fields are the only
/// values built here, besides default, which equals None. GetKeyword maps the byte to its text,
/// Serialize and SerializeTo pair that text with the property name, and TryFromKeyword maps text
/// back. Equality and hashing use only the byte.
/// </summary>
internal struct Hyphens : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<Hyphens> {
    public const string Name = "hyphens";
    private readonly byte value;
    private Hyphens(byte value) {
        this.value = value;
    }
    public static readonly Hyphens None = new Hyphens(0);
    public static readonly Hyphens Manual = new Hyphens(1);
    public static readonly Hyphens Auto = new Hyphens(2);
    public static readonly Hyphens Always = new Hyphens(3);
    public static readonly Hyphens Never = new Hyphens(4);
    public static readonly Hyphens Conditional = new Hyphens(5);

    [System.Runtime.CompilerServices.SpecialName]
    public string GetPropertyName() {
        // Resolves the same string id that Serialize and SerializeTo use as the attribute name.
        return StringResolver.bsm(-1069136874);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsSerializable() {
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public ValueKind GetValueKind() {
        return default(ValueKind);
    }
    public bool IsDefault {
        get {
            return value == 0;
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsGlobalKeyword() {
        // True for Always, Never and Conditional (3, 4 and 5); None, Manual and Auto return false.
        return value >= 3 && !(value > 5);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string GetKeyword() {
        switch (value) {
        case 0:
            return StringResolver.bsm(-1069108177);
        case 1:
            return StringResolver.bsm(-1069024623);
        case 2:
            return StringResolver.bsm(-1069072309);
        case 3:
            return StringResolver.bsm(-1069031508);
        case 4:
            return StringResolver.bsm(-1069031580);
        case 5:
            return StringResolver.bsm(-1069031620);
        default:
            throw new System.InvalidOperationException(string.Format(StringResolver.bsm(-1069114007), (object)value));
        }
    }
    public string Serialize(ISerializationOptions options) {
        // The attribute text comes from GetKeyword, so serializing None writes the keyword for
        // byte 0.
        return MarkupWriter.SerializeAttribute(StringResolver.bsm(-1069136874), GetKeyword(), options);
    }
    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer) {
        MarkupWriter.WriteAttribute(StringResolver.bsm(-1069136874), GetKeyword(), options, writer);
    }
    public bool Equals(Hyphens other) {
        return value == other.value;
    }
    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other) {
        // Goes through Equals(object), so only a boxed Hyphens with the same byte compares equal.
        return Equals((object)other);
    }
    public override bool Equals(object obj) {
        if (ValueValidator2.IsNull(obj)) {
            return false;
        }
        return obj is Hyphens && Equals((Hyphens)obj);
    }
    public override int GetHashCode() {
        return value.GetHashCode();
    }
    public static bool operator ==(Hyphens left, Hyphens right) {
        return left.Equals(right);
    }
    public static bool operator !=(Hyphens left, Hyphens right) {
        return !left.Equals(right);
    }
    public static System.Nullable<Hyphens> TryFromKeyword(string keyword) {
        // Comparison ignores case and uses the same ids as GetKeyword cases 0 to 2, so only None,
        // Manual and Auto round-trip; any other text, including null, yields an empty Nullable.
        if (StringResolver.bsm(-1069108177).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new System.Nullable<Hyphens>(None);
        }
        if (StringResolver.bsm(-1069024623).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new System.Nullable<Hyphens>(Manual);
        }
        if (StringResolver.bsm(-1069072309).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new System.Nullable<Hyphens>(Auto);
        }
        return default(System.Nullable<Hyphens>);
    }
}
