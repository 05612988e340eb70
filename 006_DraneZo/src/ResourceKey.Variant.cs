internal sealed partial class ResourceKey : System.IEquatable<ResourceKey> {
    private readonly ResourceSource source;
    private readonly ResourceVariant variant;
    /// <summary>
    /// Each HasBit method tests one bit of this value; for example, flags 5 make HasBitOne and
    /// HasBitFour true and the others false.
    /// </summary>
    private readonly ResourceFlags flags;
    internal ResourceKey(ResourceSource source, ResourceVariant variant) {
        this.source = source;
        this.variant = variant;
    }
    public CanonicalName GetCanonicalName() {
        return source.aqvl();
    }
    public bool HasBitOne() {
        return (flags & (ResourceFlags)1) == (ResourceFlags)1;
    }
    public bool HasBitFour() {
        return (flags & (ResourceFlags)4) == (ResourceFlags)4;
    }
    public bool HasBitTwo() {
        return (flags & (ResourceFlags)2) == (ResourceFlags)2;
    }
    public bool HasBitEight() {
        return (flags & (ResourceFlags)8) == (ResourceFlags)8;
    }
    public bool HasBitSixteen() {
        return (flags & (ResourceFlags)16) == (ResourceFlags)16;
    }
    public ResourceVariant GetVariant() {
        return variant;
    }
    internal ResourceSource GetSource() {
        return source;
    }
    /// <summary>
    /// Joins source.aqvm(), a pooled separator and the variant's text; a null variant adds nothing.
    /// </summary>
    private string GetDebugText() {
        string name = source.aqvm();
        string separator = StringPool.gmcn(2122044185);
        string variantText = variant?.ToString();
        return name + separator + variantText;
    }
    /// <summary>
    /// Keys are equal when the canonical names from source.aqvl(), the variants and the flags all
    /// match; the sources themselves need not be the same object.
    /// </summary>
    public bool Equals(ResourceKey other) {
        if (ReferenceEquals(other, null)) {
            return false;
        }
        if (ReferenceEquals(this, other)) {
            return true;
        }
        if (source.aqvl().Equals((object)other.source.aqvl())) {
            if (variant.Equals(other.variant)) {
                return flags == other.flags;
            }
        }
        return false;
    }
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        if (ReferenceEquals(this, obj)) {
            return true;
        }
        // Requires the exact runtime type, so a ResourceKey never equals an object of any other
        // type.
        if (obj.GetType() != GetType()) {
            return false;
        }
        return Equals((ResourceKey)obj);
    }
    public override int GetHashCode() {
        // Example: name hash 1, variant hash 2 and flags 0 give (1*397 ^ 2)*397 ^ 0 = 399*397 =
        // 158403. Overflow wraps in the default unchecked context.
        return (source.aqvl().GetHashCode() * 397 ^ variant.__n1fde1e9b458352d5b98fec76()) * 397 ^ (int)flags;
    }
    public static bool operator ==(ResourceKey left, ResourceKey right) {
        // object.Equals treats two nulls as equal and a single null as unequal before it calls
        // Equals.
        return object.Equals(left, right);
    }
    public static bool operator !=(ResourceKey left, ResourceKey right) {
        return !object.Equals(left, right);
    }
}
